using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;

namespace GeneralMap.Data2
{
    /// <summary>
    /// A map: one list of vertices ("unit") per part of a shape record, and the colours its vertices name.
    /// </summary>
    [Serializable]
    public class MapData
    {
        private List<Color> _colors = new List<Color>();

        public List<List<WeightedVertex>> VertexList { get; private set; }

        public MapData()
        {
            VertexList = new List<List<WeightedVertex>>();
        }

        /// <summary>
        /// Adds a colour and returns its index; the name is only a label for the caller.
        /// </summary>
        public int AddMapColor(Color color, string name)
        {
            _colors.Add(color);
            return _colors.Count - 1;
        }

        public List<Color> GetAllMapColors()
        {
            return _colors;
        }

        public List<Vertex> GetAllVertices()
        {
            return VertexList.SelectMany(unit => unit).ToList<Vertex>();
        }

        /// <summary>
        /// Sets every weight back to 1, the weight a vertex gets on Open.
        /// </summary>
        public void ClearWeights()
        {
            foreach (var vertex in VertexList.SelectMany(unit => unit))
            {
                vertex.Weight = 1;
            }
        }

        /// <summary>
        /// A deep copy: new lists and vertices, the same colours.
        /// </summary>
        public MapData Clone()
        {
            var copy = (MapData)MemberwiseClone();
            copy.VertexList = VertexList.Select(unit => unit.Select(v => v.Clone()).ToList()).ToList();
            return copy;
        }

        public void ExportToTxtFile(string path)
        {
            Export(path, (unit, i) => Format(unit[i].X, unit[i].Y));
        }

        public void ExportToTxtFileWithWeight(string path)
        {
            Export(path, (unit, i) => Format(unit[i].X, unit[i].Y, unit[i].Weight));
        }

        /// <summary>
        /// Writes "X Y Weight F", F being 1 where the edge from the vertex to the next one is at
        /// least segment long (an edge of schematic length), else 0.
        /// </summary>
        public void ExportToTxtFileAfterPreprocess(string path, double segment)
        {
            Export(path, (unit, i) => Format(unit[i].X, unit[i].Y, unit[i].Weight,
                i + 1 < unit.Count && Vertex.Distance(unit[i], unit[i + 1]) >= segment ? 1 : 0));
        }

        /// <summary>
        /// For each unit a line with its index and its number of points, then a line per vertex.
        /// </summary>
        private void Export(string path, Func<List<WeightedVertex>, int, string> vertexLine)
        {
            using (var writer = new StreamWriter(path))
            {
                for (int u = 0; u < VertexList.Count; u++)
                {
                    var unit = VertexList[u];
                    writer.WriteLine(Format(u, unit.Count));
                    for (int i = 0; i < unit.Count; i++)
                    {
                        writer.WriteLine(vertexLine(unit, i));
                    }
                }
            }
        }

        private static string Format(params double[] values)
        {
            return string.Join(" ", values.Select(v => v.ToString(CultureInfo.InvariantCulture)));
        }
    }
}
