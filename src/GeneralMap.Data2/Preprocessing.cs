using System;
using System.Collections.Generic;

namespace GeneralMap.Data2
{
    /// <summary>
    /// Marks straight lines and right angles in a map's weights: -5 a point inside a straight
    /// line, -90 a right-angle vertex, -2 the far end of a right angle's side.
    /// </summary>
    public static class Preprocessing
    {
        public static void StraightLineSearch(ref MapData map, double lineDeviation, double step, double angle, IAngleTolerance tolerance)
        {
            foreach (var unit in map.VertexList)
            {
                // Line k runs from point ends[k] to ends[k + 1]: from where the last one ended to
                // the farthest point with every point between within lineDeviation of the chord.
                var ends = new List<int> { 0 };
                for (int i = 0; i < unit.Count - 1; i = ends[ends.Count - 1])
                {
                    int j = i + 1;
                    while (j + 1 < unit.Count && IsLine(unit, i, j + 1, lineDeviation)) j++;
                    ends.Add(j);
                }
                int lines = ends.Count - 1;
                var straight = new bool[lines];
                for (int k = 0; k < lines; k++)
                {
                    straight[k] = Vertex.Distance(unit[ends[k]], unit[ends[k + 1]]) >= step;
                    if (!straight[k]) continue;
                    for (int p = ends[k] + 1; p < ends[k + 1]; p++) unit[p].Weight = -5;
                }
                for (int k = 1; k < lines; k++)
                {
                    if (straight[k - 1] && straight[k])
                        MarkCorner(unit, ends[k - 1], ends[k], ends[k + 1], angle, tolerance);
                }
                // A closed unit also has a corner where its last line meets its first.
                int last = unit.Count - 1;
                if (lines > 1 && IsSamePlace(unit[0], unit[last]) && straight[0] && straight[lines - 1]
                    && MarkCorner(unit, ends[lines - 1], 0, ends[1], angle, tolerance))
                {
                    unit[last].Weight = -90;
                }
            }
        }

        /// <summary>
        /// A new map without the points marked -5; the input is unchanged.
        /// </summary>
        public static MapData RemovePointsInStraightLineSgments(MapData map)
        {
            var result = map.Clone();
            foreach (var unit in result.VertexList)
            {
                unit.RemoveAll(v => v.Weight == -5);
            }
            return result;
        }

        /// <summary>
        /// A mark stays only on a vertex with an edge at least segmentLength long.
        /// </summary>
        public static void CheckPointWeights(ref MapData map, double segmentLength)
        {
            foreach (var unit in map.VertexList)
            {
                for (int i = 0; i < unit.Count; i++)
                {
                    if (unit[i].Weight >= 0) continue;
                    bool schematic = (i > 0 && Vertex.Distance(unit[i - 1], unit[i]) >= segmentLength)
                        || (i + 1 < unit.Count && Vertex.Distance(unit[i], unit[i + 1]) >= segmentLength);
                    if (!schematic) unit[i].Weight = 1;
                }
            }
        }

        /// <summary>
        /// The angle in degrees at m between the directions to a and to b.
        /// </summary>
        internal static double AngleAt(Vertex a, Vertex m, Vertex b)
        {
            double ux = a.X - m.X, uy = a.Y - m.Y, vx = b.X - m.X, vy = b.Y - m.Y;
            double cos = (ux * vx + uy * vy) / (Math.Sqrt(ux * ux + uy * uy) * Math.Sqrt(vx * vx + vy * vy));
            return Math.Acos(Math.Max(-1, Math.Min(1, cos))) * 180 / Math.PI;
        }

        internal static bool IsSamePlace(Vertex a, Vertex b)
        {
            return a.X == b.X && a.Y == b.Y;
        }

        private static bool IsLine(List<WeightedVertex> unit, int i, int j, double lineDeviation)
        {
            for (int p = i + 1; p < j; p++)
            {
                if (Vertex.DistanceToSegment(unit[p], unit[i], unit[j]) > lineDeviation) return false;
            }
            return true;
        }

        /// <summary>
        /// Marks m -90 and the far ends a and b -2 (where not -90) when the angle at m is within
        /// the tolerance of 90 degrees, never more than angle.
        /// </summary>
        private static bool MarkCorner(List<WeightedVertex> unit, int a, int m, int b, double angle, IAngleTolerance tolerance)
        {
            double allowed = Math.Min(angle, tolerance.GetTolerance(Vertex.Distance(unit[a], unit[m]), Vertex.Distance(unit[m], unit[b])));
            if (!(Math.Abs(AngleAt(unit[a], unit[m], unit[b]) - 90) <= allowed)) return false;
            unit[m].Weight = -90;
            if (unit[a].Weight != -90) unit[a].Weight = -2;
            if (unit[b].Weight != -90) unit[b].Weight = -2;
            return true;
        }
    }
}
