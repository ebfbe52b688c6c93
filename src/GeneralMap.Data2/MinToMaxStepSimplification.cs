using System;
using System.Collections.Generic;
using System.Linq;

namespace GeneralMap.Data2
{
    /// <summary>
    /// Simplification that keeps the marked (negative weight) vertices: steps shorter than the
    /// output step are collapsed first, then each stretch between marks is simplified.
    /// </summary>
    public static class MinToMaxStepSimplification
    {
        /// <summary>
        /// For a line cut down to two points: true when they coincide and no other unit of map
        /// has a vertex at that place.
        /// </summary>
        public static bool IsUniquePoint(MapData map, List<WeightedVertex> line)
        {
            return line.Count == 2 && Preprocessing.IsSamePlace(line[0], line[1])
                && !map.VertexList.Any(unit => unit != line && unit.Any(v => Preprocessing.IsSamePlace(v, line[0])));
        }

        public static MapData Process2(MapData map, double algmParam, double outStep, ISimplificationAlgm algm)
        {
            return Process(map, algmParam, outStep, length => algm);
        }

        /// <summary>
        /// As Process2, with Li-Openshaw on stretches at least segment long and Douglas-Peucker
        /// on shorter ones.
        /// </summary>
        public static MapData Process3(MapData map, double algmParam, double outStep, double segment)
        {
            ISimplificationAlgm li = new LiOpenshawAlgm(), douglas = new DouglasPeuckerAlgm();
            return Process(map, algmParam, outStep, length => length >= segment ? li : douglas);
        }

        private static MapData Process(MapData map, double algmParam, double outStep, Func<double, ISimplificationAlgm> algmFor)
        {
            var result = map.Clone();
            foreach (var unit in result.VertexList)
            {
                CollapseSteps(unit, outStep);
                int start = 0;
                while (start < unit.Count - 1)
                {
                    int end = start + 1;
                    while (end < unit.Count - 1 && unit[end].Weight >= 0) end++;
                    double length = 0;
                    for (int i = start; i < end; i++) length += Vertex.Distance(unit[i], unit[i + 1]);
                    algmFor(length).Run(unit, start, ref end, algmParam);
                    start = end;
                }
            }
            return result;
        }

        /// <summary>
        /// From the shortest up, each edge between two marked vertices shorter than outStep
        /// becomes one marked vertex at its midpoint.
        /// </summary>
        private static void CollapseSteps(List<WeightedVertex> unit, double outStep)
        {
            while (true)
            {
                int shortest = -1;
                double min = outStep;
                for (int i = 0; i + 1 < unit.Count; i++)
                {
                    double length = Vertex.Distance(unit[i], unit[i + 1]);
                    if (unit[i].Weight < 0 && unit[i + 1].Weight < 0 && length < min)
                    {
                        min = length;
                        shortest = i;
                    }
                }
                if (shortest < 0) return;
                WeightedVertex a = unit[shortest], b = unit[shortest + 1];
                a.X = (a.X + b.X) / 2;
                a.Y = (a.Y + b.Y) / 2;
                a.Weight = Math.Min(a.Weight, b.Weight);
                unit.RemoveAt(shortest + 1);
            }
        }
    }
}
