using System;

namespace GeneralMap.Data2
{
    public static class RightAngleCorrection
    {
        /// <summary>
        /// A new map in which every -90 vertex whose angle is within angle degrees of 90 is moved
        /// to the nearest place that makes it exactly 90: onto the circle whose diameter is the
        /// segment between its neighbours, along the line from that circle's centre.
        /// </summary>
        public static MapData Run(MapData map, double angle)
        {
            var result = map.Clone();
            foreach (var unit in result.VertexList)
            {
                int last = unit.Count - 1;
                // In a closed unit the first and last point are one corner and move together.
                bool closed = last > 1 && Preprocessing.IsSamePlace(unit[0], unit[last]);
                for (int i = 0; i <= (closed ? last - 1 : last); i++)
                {
                    if (unit[i].Weight != -90) continue;
                    int prev = i > 0 ? i - 1 : (closed ? last - 1 : -1);
                    if (prev < 0 || i == last) continue;
                    Vertex a = unit[prev], p = unit[i], b = unit[i + 1];
                    if (Math.Abs(Preprocessing.AngleAt(a, p, b) - 90) > angle) continue;
                    double cx = (a.X + b.X) / 2, cy = (a.Y + b.Y) / 2;
                    double distance = Vertex.Distance(p, new Vertex(cx, cy));
                    if (distance == 0) continue;
                    double ratio = Vertex.Distance(a, b) / 2 / distance;
                    p.X = cx + (p.X - cx) * ratio;
                    p.Y = cy + (p.Y - cy) * ratio;
                    if (closed && i == 0)
                    {
                        unit[last].X = p.X;
                        unit[last].Y = p.Y;
                    }
                }
            }
            return result;
        }
    }
}
