using System.Collections.Generic;

namespace GeneralMap.Data2
{
    public interface ISimplificationAlgm
    {
        /// <summary>
        /// Simplifies the points of line from start to end in place, keeping the points at start
        /// and end, and leaves in end the new index of that last point. Fewer than three points
        /// stay as they are.
        /// </summary>
        void Run(List<WeightedVertex> line, int start, ref int end, double param);
    }
}
