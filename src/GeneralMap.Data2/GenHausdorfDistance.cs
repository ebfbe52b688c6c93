using System;
using System.Collections.Generic;
using System.Linq;

namespace GeneralMap.Data2
{
    /// <summary>
    /// The generalised Hausdorff distance at rank 90 % between two maps.
    /// </summary>
    public static class GenHausdorfDistance
    {
        /// <summary>
        /// For each unit index with points in both maps, the distance from every vertex of one
        /// to the other's polyline, both ways; the result is the ceil(0.9 n)-th smallest of all
        /// n distances, 0 when there are none.
        /// </summary>
        public static double Get(MapData a, MapData b)
        {
            var distances = new List<double>();
            for (int u = 0; u < Math.Min(a.VertexList.Count, b.VertexList.Count); u++)
            {
                List<WeightedVertex> first = a.VertexList[u], second = b.VertexList[u];
                if (first.Count == 0 || second.Count == 0) continue;
                distances.AddRange(first.Select(v => DistanceToLine(v, second)));
                distances.AddRange(second.Select(v => DistanceToLine(v, first)));
            }
            if (distances.Count == 0) return 0;
            distances.Sort();
            return distances[(9 * distances.Count + 9) / 10 - 1];
        }

        private static double DistanceToLine(Vertex p, List<WeightedVertex> line)
        {
            return Enumerable.Range(0, Math.Max(1, line.Count - 1))
                .Min(i => Vertex.DistanceToSegment(p, line[i], line[Math.Min(i + 1, line.Count - 1)]));
        }
    }
}
