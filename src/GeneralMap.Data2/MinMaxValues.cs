using System.Collections.Generic;
using System.Linq;

namespace GeneralMap.Data2
{
    public static class MinMaxValues
    {
        /// <summary>
        /// The bounds of the vertices; an empty list gives 0 for all four.
        /// </summary>
        public static void Compute(List<Vertex> vertices, out double minX, out double maxX, out double maxY, out double minY)
        {
            minX = maxX = maxY = minY = 0;
            if (vertices.Count == 0) return;
            minX = vertices.Min(v => v.X);
            maxX = vertices.Max(v => v.X);
            maxY = vertices.Max(v => v.Y);
            minY = vertices.Min(v => v.Y);
        }
    }
}
