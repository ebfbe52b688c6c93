using System;
using System.Collections.Generic;

namespace GeneralMap.Data2
{
    /// <summary>
    /// Li-Openshaw with the smallest visible size param: walking along the line, each step ends
    /// where the line first gets param away from where the step began, and is replaced by one
    /// vertex at the midpoint of its two ends.
    /// </summary>
    public class LiOpenshawAlgm : ISimplificationAlgm
    {
        public void Run(List<WeightedVertex> line, int start, ref int end, double param)
        {
            if (end - start < 2 || param <= 0) return;
            var result = new List<WeightedVertex> { line[start] };
            // The step began at (bx, by); the walk is at (px, py) on the edge from point k to k + 1.
            double bx = line[start].X, by = line[start].Y, px = bx, py = by;
            int k = start;
            while (k < end)
            {
                // Where the edge leaves the circle of radius param around the step's beginning.
                double dx = line[k + 1].X - px, dy = line[k + 1].Y - py, fx = px - bx, fy = py - by;
                double a = dx * dx + dy * dy, b = 2 * (fx * dx + fy * dy), c = fx * fx + fy * fy - param * param;
                double t = a > 0 ? (-b + Math.Sqrt(b * b - 4 * a * c)) / (2 * a) : 2;
                if (t <= 1)
                {
                    double ex = px + t * dx, ey = py + t * dy;
                    var from = line[k];
                    result.Add(new WeightedVertex((bx + ex) / 2, (by + ey) / 2, from.PointIndex, from.SegmentIndex, from.VColor, 1));
                    bx = px = ex;
                    by = py = ey;
                }
                else
                {
                    k++;
                    px = line[k].X;
                    py = line[k].Y;
                }
            }
            result.Add(line[end]);
            line.RemoveRange(start, end - start + 1);
            line.InsertRange(start, result);
            end = start + result.Count - 1;
        }
    }
}
