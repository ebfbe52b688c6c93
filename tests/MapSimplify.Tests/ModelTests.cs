/*
 * Checks the map model apart from simplification: GraphicsState projection and zoom, MapData deep
 * copies, MinMaxValues bounds and the three text exports, each on maps built from (x, y, weight)
 * triples by TestMaps.Map.
 */
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using GeneralMap.Data2;
using Xunit;

public class ModelTests
{
    [Fact]
    public void ViewPutsNorthUpAndZoomKeepsTheMiddle()
    {
        var state = new GraphicsState { Scale = 10, CenterX = 1000, CenterY = 5000 };
        // At scale 10 the vertex lies 100 east and 200 south of the centre, so it lands at (100 /
        // 10, 200 / 10) = (10, 20); a lower map y gives a higher screen y, which puts north up.
        Assert.Equal(new PointF(10, 20), state.GetPoint(new Vertex(1100, 4800), 99));
        var middle = new Vertex(2000, 4500);
        // The middle vertex sits at ((2000 - 1000) / 10, (5000 - 4500) / 10) = (100, 50), the
        // centre of a 200 by 100 view, so zooming about that point must not move it.
        state.Zoom(-1, 200, 100);
        Assert.True(state.Scale < 10);
        Assert.Equal(new PointF(100, 50), state.GetPoint(middle, 99));
        // A zero step leaves the scale alone, and one step in undoes one step out, back to 10
        // within nine digits.
        state.Zoom(0, 200, 100);
        state.Zoom(1, 200, 100);
        Assert.Equal(10, state.Scale, 9);
    }

    [Fact]
    public void CloneIsIndependentOfItsSource()
    {
        var map = TestMaps.Map(new double[] { 1, 2, -90, 3, 4, 1 });
        var copy = map.Clone();
        copy.VertexList[0][0].X = 100;
        copy.VertexList[0].RemoveAt(1);
        copy.ClearWeights();
        Assert.Equal(new[] { 1.0, 3 }, map.VertexList[0].ConvertAll(v => v.X));
        Assert.Equal(-90, map.VertexList[0][0].Weight);
        Assert.Equal(1, copy.VertexList[0][0].Weight);
        Assert.Equal(map.GetAllMapColors(), copy.GetAllMapColors());
    }

    [Fact]
    public void BoundsAreZeroForNoVertices()
    {
        double minX, maxX, maxY, minY;
        // The outputs come in the order minX, maxX, maxY, minY, so vertices (1, 7) and (-3, 2)
        // give -3, 1, 7, 2.
        MinMaxValues.Compute(TestMaps.Map(new double[] { 1, 7, 1, -3, 2, 1 }).GetAllVertices(), out minX, out maxX, out maxY, out minY);
        Assert.Equal(new[] { -3.0, 1, 7, 2 }, new[] { minX, maxX, maxY, minY });
        MinMaxValues.Compute(new MapData().GetAllVertices(), out minX, out maxX, out maxY, out minY);
        Assert.Equal(new[] { 0.0, 0, 0, 0 }, new[] { minX, maxX, maxY, minY });
    }

    [Fact]
    public void ExportsWriteUnitsAndVerticesWithTheInvariantCulture()
    {
        var map = TestMaps.Map(new double[] { 1.5, 2, -90, 1.5, 20002, 1 }, new double[0]);
        string path = Path.GetTempFileName();
        var culture = Thread.CurrentThread.CurrentCulture;
        // Russian culture writes 1,5 for 1.5, so the expected lines show that the exports ignore
        // the thread culture.
        Thread.CurrentThread.CurrentCulture = new CultureInfo("ru-RU");
        try
        {
            map.ExportToTxtFile(path);
            // Each unit is headed by its index and vertex count, so the empty second unit still
            // shows as "1 0".
            Assert.Equal(new[] { "0 2", "1.5 2", "1.5 20002", "1 0" }, File.ReadAllLines(path));
            map.ExportToTxtFileWithWeight(path);
            Assert.Equal(new[] { "0 2", "1.5 2 -90", "1.5 20002 1", "1 0" }, File.ReadAllLines(path));
            map.ExportToTxtFileAfterPreprocess(path, 20000);
            Assert.Equal(new[] { "0 2", "1.5 2 -90 1", "1.5 20002 1 0", "1 0" }, File.ReadAllLines(path));
        }
        finally
        {
            Thread.CurrentThread.CurrentCulture = culture;
        }
    }
}
