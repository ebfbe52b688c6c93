using System;

namespace GeneralMap.Data2
{
    [Serializable]
    public class Vertex
    {
        public double X { get; set; }
        public double Y { get; set; }

        public Vertex(double x, double y)
        {
            X = x;
            Y = y;
        }

        public static double Distance(Vertex a, Vertex b)
        {
            return Math.Sqrt((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y));
        }

        /// <summary>
        /// Distance from p to the segment a-b; a point where a and b coincide.
        /// </summary>
        public static double DistanceToSegment(Vertex p, Vertex a, Vertex b)
        {
            double dx = b.X - a.X, dy = b.Y - a.Y;
            double length2 = dx * dx + dy * dy;
            double t = length2 > 0 ? ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / length2 : 0;
            t = Math.Max(0, Math.Min(1, t));
            return Distance(p, new Vertex(a.X + t * dx, a.Y + t * dy));
        }
    }

    /// <summary>
    /// A map vertex with its index within its part, the index of its shape record, its colour
    /// index and its preprocessing weight (1 unmarked, -5 on a straight line, -90 a right-angle
    /// vertex, -2 the far end of a right angle's side).
    /// </summary>
    [Serializable]
    public class WeightedVertex : Vertex
    {
        public int PointIndex { get; set; }
        public int SegmentIndex { get; set; }
        public int VColor { get; set; }
        public double Weight { get; set; }

        public WeightedVertex(double x, double y, int pointIndex, int segmentIndex, int color, double weight)
            : base(x, y)
        {
            PointIndex = pointIndex;
            SegmentIndex = segmentIndex;
            VColor = color;
            Weight = weight;
        }

        public WeightedVertex Clone()
        {
            return (WeightedVertex)MemberwiseClone();
        }
    }
}
