/*
 * Simplifies one stretch of a vertex list in place. Run flags the two ends as kept, Keep
 * recursively flags the point farthest from each chord while it lies beyond param, and Run then
 * swaps the stretch for the flagged points and moves end to the new last index.
 */
using System.Collections.Generic;
using System.Linq;

namespace GeneralMap.Data2
{
    /// <summary>
    /// Douglas-Peucker with tolerance param; on a closed line, distances are measured to the
    /// point where it closes.
    /// </summary>
    public class DouglasPeuckerAlgm : ISimplificationAlgm
    {
        public void Run(List<WeightedVertex> line, int start, ref int end, double param)
        {
            if (end - start < 2) return;
            var keep = new bool[end - start + 1];
            keep[0] = keep[keep.Length - 1] = true;
            // Passing start as offset lets Keep write keep[i - start] for list index i, so the
            // flags stay aligned with the stretch.
            Keep(line, start, start, end, param, keep);
            var kept = line.GetRange(start, keep.Length).Where((v, i) => keep[i]).ToList();
            line.RemoveRange(start, keep.Length);
            line.InsertRange(start, kept);
            end = start + kept.Count - 1;
        }

        private static void Keep(List<WeightedVertex> line, int offset, int first, int last, double param, bool[] keep)
        {
            int farthest = -1;
            // Starting max at param keeps only a point strictly farther than param, and among
            // equally far points only the first one found.
            double max = param;
            for (int i = first + 1; i < last; i++)
            {
                double distance = Vertex.DistanceToSegment(line[i], line[first], line[last]);
                if (distance > max)
                {
                    max = distance;
                    farthest = i;
                }
            }
            if (farthest < 0) return;
            keep[farthest - offset] = true;
            Keep(line, offset, first, farthest, param, keep);
            Keep(line, offset, farthest, last, param, keep);
        }
    }
}
