using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GeneralMap.Data2;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO.Esri;
using NetTopologySuite.IO.Esri.Shp.Writers;

/// <summary>
/// Test input: shapefiles written with NetTopologySuite's writer, and maps built in memory.
/// </summary>
internal static class TestMaps
{
    private static readonly GeometryFactory Factory = new GeometryFactory();

    /// <summary>
    /// A closed region with noisy straight sides and two corners 1.3 degrees off square; a
    /// record of two parts, a noisy L and a winding river; a long winding line. Points lie 100 to
    /// 1000 ground units apart (1 mm at 1:1000 is 1000).
    /// </summary>
    public static Coordinate[][][] Records()
    {
        var region = Noisy(new[] { C(0, 0), C(40000, 0), C(40000, 30000), C(700, 30000), C(0, 0) });
        var l = Noisy(new[] { C(50000, 0), C(50000, 20000), C(70000, 20000) });
        return new[] { new[] { region }, new[] { l, Winding(75000, 20000, 10000) }, new[] { Winding(0, 90000, 50000) } };
    }

    public static string WriteShapefile(Coordinate[][][] records)
    {
        return Write((shp, shx) => new ShpPolyLineWriter(shp, shx, ShapeType.PolyLine),
            records.Select(r => Factory.CreateMultiLineString(r.Select(Factory.CreateLineString).ToArray())));
    }

    public static string WritePointShapefile()
    {
        return Write((shp, shx) => new ShpPointWriter(shp, shx, ShapeType.Point), new[] { Factory.CreatePoint(C(1, 2)) });
    }

    /// <summary>
    /// A map of one colour with a unit per array of (x, y, weight).
    /// </summary>
    public static MapData Map(params double[][] units)
    {
        var map = new MapData();
        map.AddMapColor(System.Drawing.Color.Black, "test");
        for (int u = 0; u < units.Length; u++)
        {
            map.VertexList.Add(Enumerable.Range(0, units[u].Length / 3)
                .Select(i => new WeightedVertex(units[u][3 * i], units[u][3 * i + 1], i, u, 0, units[u][3 * i + 2])).ToList());
        }
        return map;
    }

    private static string Write<T>(Func<Stream, Stream, ShpWriter<T>> open, IEnumerable<T> geometries) where T : Geometry
    {
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".shp");
        using (var shp = File.Create(path))
        using (var shx = File.Create(Path.ChangeExtension(path, ".shx")))
        using (var writer = open(shp, shx))
        {
            foreach (var geometry in geometries)
            {
                writer.Write(geometry);
            }
        }
        return path;
    }

    /// <summary>
    /// A line from (x, y) length units east, a point every 100 units, with wide bends and
    /// small windings.
    /// </summary>
    private static Coordinate[] Winding(double x, double length, double y)
    {
        return Enumerable.Range(0, (int)(length / 100) + 1)
            .Select(i => C(x + i * 100, y + 3000 * Math.Sin(i * Math.PI / 100) + 300 * Math.Sin(i * Math.PI / 5))).ToArray();
    }

    /// <summary>
    /// The corners with a point every 1000 units between them, 80 units off the side, to
    /// alternate sides.
    /// </summary>
    private static Coordinate[] Noisy(Coordinate[] corners)
    {
        var points = new List<Coordinate> { corners[0] };
        for (int c = 1; c < corners.Length; c++)
        {
            Coordinate a = corners[c - 1], b = corners[c];
            double length = a.Distance(b);
            int steps = (int)(length / 1000);
            for (int i = 1; i < steps; i++)
            {
                double t = (double)i / steps, offset = i % 2 == 0 ? 80 : -80;
                points.Add(C(a.X + t * (b.X - a.X) - offset * (b.Y - a.Y) / length, a.Y + t * (b.Y - a.Y) + offset * (b.X - a.X) / length));
            }
            points.Add(b);
        }
        return points.ToArray();
    }

    private static Coordinate C(double x, double y)
    {
        return new Coordinate(x, y);
    }
}
