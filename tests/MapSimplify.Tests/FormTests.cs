/*
 * Drives the main form end to end through reflection. Most tests build a form with
 * FormDriver.Opened, call a private menu or button handler by name, then read private fields such
 * as _state, _outMaps, the labels and the View menu items to check the result. Each test expects
 * the View menu to hold three items more than there are output maps. The tests change
 * Environment.CurrentDirectory and close every other open form, so letting them run in parallel
 * would make them disturb one another; the assembly attribute turns that off.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using GeneralMap.Data2;
using GeneralMap2;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The jobs, run through MainForm's own handlers; no test opens a dialog, and a message box
/// is closed by FormDriver.
/// </summary>
public class FormTests
{
    [Fact]
    public void StartShowsMenusAndPanels()
    {
        using (var form = new MainForm())
        {
            form.Show();
            // The top menu must show exactly these four entries, in this order.
            Assert.Equal(new[] { "File", "Preprocessing", "Process", "View" }, form.MainMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text));
            Assert.True(form.Get<Panel>("pnlParam").Visible && form.Get<Panel>("pnlOutParams").Visible);
        }
    }

    [Fact]
    public void ExitClosesTheWindow()
    {
        var form = new MainForm();
        form.Show();
        form.Handle("ExitToolStripMenuItem_Click");
        // Either outcome passes, because a closed form may be disposed or only hidden.
        Assert.True(form.IsDisposed || !form.Visible);
    }

    [Fact]
    public void OpenReadsEachPartIntoItsOwnUnit()
    {
        var records = TestMaps.Records();
        using (var form = new MainForm())
        {
            var map = (MapData)form.Call("OpenShapefile", TestMaps.WriteShapefile(records));
            // There must be one unit per part across all records, in record order, each unit as
            // long as its part.
            Assert.Equal(records.SelectMany(r => r).Select(part => part.Length), map.VertexList.Select(u => u.Count));
            // The second part of the multi-part record starts a unit and its point index again.
            var secondPart = map.VertexList[2][0];
            // A single tuple checks four things: the X coordinate, a point index that restarts at
            // 0, the record index 1 as SegmentIndex, and the opening weight 1.
            Assert.Equal(Tuple.Create(records[1][1][0].X, 0, 1, 1.0), Tuple.Create(secondPart.X, secondPart.PointIndex, secondPart.SegmentIndex, secondPart.Weight));
        }
    }

    [Fact]
    public void OpenGivesAnEmptyMapForPointsAndThrowsForNoShapefile()
    {
        using (var form = new MainForm())
        {
            // A point shapefile must give a map with no units rather than an error.
            Assert.Empty(((MapData)form.Call("OpenShapefile", TestMaps.WritePointShapefile())).VertexList);
            string text = Path.GetTempFileName();
            File.WriteAllText(text, new string('x', 200));
            // Call rethrows the inner exception, so the reader's own failure on 200 bytes of text
            // is what ThrowsAny sees.
            Assert.ThrowsAny<Exception>(() => form.Call("OpenShapefile", text));
        }
    }

    [Fact]
    public void FitImageShowsTheWholeMapAndTargetScaleSetsTheScale()
    {
        using (var form = FormDriver.Opened())
        {
            var state = form.Get<GraphicsState>("_state");
            var box = form.Get<PictureBox>("pictureBox1");
            // These defaults describe a map box with its top-left corner at (0, 60000) and its
            // bottom-right corner at (95000, 0); Fit image must bring that box into view.
            state.DefscaleX = 95000;
            state.DefscaleY = 60000;
            state.DefCenterY = 60000;
            form.Handle("FitImageToolStripMenuItem_Click");
            var corner = state.GetPoint(new Vertex(95000, 0), box.Height - 1);
            Assert.Equal(new PointF(0, 0), state.GetPoint(new Vertex(0, 60000), box.Height - 1));
            Assert.True(corner.X <= box.Width + 0.01 && corner.Y <= box.Height + 0.01);
            // The top-left corner must land on screen pixel (0, 0), and the bottom-right one must
            // stay inside the box while touching its right or bottom edge, so the limiting axis is
            // filled.
            Assert.True(Math.Abs(corner.X - box.Width) < 0.01 || Math.Abs(corner.Y - box.Height) < 0.01);

            form.Handle("targetScaleToolStripMenuItem_Click");
            // At the default 96 dpi, PixelPerMm is 96 / 25.4 ≈ 3.7795, and 4000 / 3.7795 ≈ 1058.3
            // rounds to 1058.
            Assert.Equal(Math.Round(4000 / state.PixelPerMm), state.Scale);
            form.Get<NumericUpDown>("viewScaleBox").Value = 2000;
            form.Handle("BtnSetViewScaleClick");
            // The label only needs to lie within one PixelPerMm below 2000, not to equal it.
            Assert.InRange(double.Parse(form.Get<Label>("lblScale").Text, CultureInfo.InvariantCulture), 2000 - state.PixelPerMm, 2000);
        }
    }

    [Fact]
    public void WheelZoomsAboutTheMiddleAndDragPans()
    {
        using (var form = FormDriver.Opened())
        {
            var state = form.Get<GraphicsState>("_state");
            var box = form.Get<PictureBox>("pictureBox1");
            double before = state.Scale;
            // This uses the same middle-of-box formula as GraphicsState.Zoom, so the point can be
            // tracked across the zoom.
            var middle = new Vertex(state.CenterX + box.Width / 2.0 * state.Scale, state.CenterY - box.Height / 2.0 * state.Scale);
            // A positive wheel delta at (5, 5) must zoom in, and the map point at the box's middle
            // must stay there even though the cursor is near the corner.
            form.Call("pictureBox1_MouseWheel", box, new MouseEventArgs(MouseButtons.None, 0, 5, 5, 120));
            Assert.True(state.Scale < before);
            Assert.Equal(box.Width / 2.0, state.GetPoint(middle, 0).X, 3);

            // This is the inverse of GetPoint for screen pixel (10, 10). Dragging from (10, 10) to
            // (30, 40) must carry that map point to (30, 40).
            var grabbed = new Vertex(state.CenterX + 10 * state.Scale, state.CenterY - 10 * state.Scale);
            form.Call("pictureBox1_MouseDown", box, new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
            form.Call("pictureBox1_MouseMove", box, new MouseEventArgs(MouseButtons.Left, 0, 30, 40, 0));
            var moved = state.GetPoint(grabbed, 0);
            Assert.Equal(30, moved.X, 3);
            Assert.Equal(40, moved.Y, 3);
        }
    }

    [Fact]
    public void ResizeResizesTheBoxAndViewItemsToggleLayers()
    {
        using (var form = FormDriver.Opened())
        {
            form.Width = 1300;
            // After the form is resized, the picture box must stay 166 pixels narrower than the
            // form.
            Assert.Equal(1300 - 166, form.Get<PictureBox>("pictureBox1").Width);
            form.Handle("BtnPreprocessingClick");
            // Unchecking the first View item must blank the picture, and checking the fourth must
            // make something draw again.
            Assert.True(Draws(form));
            ((ToolStripMenuItem)form.ViewItems()[0]).Checked = false;
            Assert.False(Draws(form));
            ((ToolStripMenuItem)form.ViewItems()[3]).Checked = true;
            Assert.True(Draws(form));
        }
    }

    [Fact]
    public void SavedResultDeserialisesToTheSameMap()
    {
        using (var form = FormDriver.Opened())
        {
            form.Handle("BtnPreprocessingClick");
            var result = form.Get<List<MapData>>("_outMaps").Last();
            var stream = new MemoryStream();
            new BinaryFormatter().Serialize(stream, result);
            stream.Position = 0;
            var saved = (MapData)new BinaryFormatter().Deserialize(stream);
            // The comparison covers X, Y and Weight of every unit, so the preprocessing marks must
            // survive the binary round trip.
            Assert.Equal(Coordinates(result), Coordinates(saved));
            Assert.Equal(result.GetAllMapColors(), saved.GetAllMapColors());
        }
    }

    [Fact]
    public void MarkAnglesMarksLinesAndRightAngles()
    {
        using (var form = FormDriver.Opened())
        {
            form.Handle("MarkAnglesAndLinesMenuItemClick");
            var map = form.Get<MapData>("_inputMap");
            // In the first unit, only these indices may be right-angle vertices, and every other
            // point must be marked as inside a straight line.
            var corners = new[] { 0, 40, 70, 109, 139 };
            var region = map.VertexList[0];
            Assert.All(region.Where((v, i) => corners.Contains(i)), v => Assert.Equal(-90, v.Weight));
            Assert.All(region.Where((v, i) => !corners.Contains(i)), v => Assert.Equal(-5, v.Weight));
            // The first point of the second unit must end up as the far end of a right angle's
            // side.
            Assert.Equal(-2, map.VertexList[1][0].Weight);
        }
    }

    [Fact]
    public void CorrectRightAnglesAddsASquaredLayer()
    {
        using (var form = FormDriver.Opened())
        {
            form.Handle("MarkAnglesAndLinesMenuItemClick");
            form.Handle("rightAngleCorrectionToolStripMenuItem_Click");
            Assert.Equal("After right angle correction", form.ViewItems()[3].Text);
            var region = form.Get<List<MapData>>("_outMaps")[0].VertexList[0];
            Assert.Equal(5, region.Count);
            // Corners are squared one after another, so the last one is exact and moving it
            // leaves the others closer to square than they were (1.3 degrees off).
            Assert.Equal(0, PreprocessingTests.Cos(region[2], region[3], region[4]), 9);
            for (int i = 0; i < 3; i++)
            {
                // For i = 0 the previous point is index 3, because index 4 repeats index 0 in the
                // closed ring. A cosine within ±0.02 means the corner is within about 1.15 degrees
                // of square.
                Assert.InRange(PreprocessingTests.Cos(region[i == 0 ? 3 : i - 1], region[i], region[i + 1]), -0.02, 0.02);
            }
        }
    }

    [Fact]
    public void PreprocessRestartsFromTheInputAndChecksMarks()
    {
        using (var form = FormDriver.Opened())
        {
            // This job runs first to check that a later preprocessing still leaves a single output
            // map and four View items.
            form.Handle("MarkRemoveCorrectToolStripMenuItemClick");
            form.Handle("BtnPreprocessingClick");
            var maps = form.Get<List<MapData>>("_outMaps");
            Assert.Single(maps);
            Assert.Equal(4, form.ViewItems().Count);
            Assert.NotEmpty(form.Get<Label>("lblTime").Text);
            foreach (var unit in maps[0].VertexList)
            {
                Assert.All(unit.Where((v, i) => v.Weight < 0), v =>
                {
                    int i = unit.IndexOf(v);
                    // This restates CheckPointWeights: each negative mark must sit on a vertex
                    // with an edge of at least 12000 on one side.
                    Assert.True((i > 0 && Vertex.Distance(unit[i - 1], v) >= 12000) || (i + 1 < unit.Count && Vertex.Distance(v, unit[i + 1]) >= 12000));
                });
            }
        }
    }

    [Theory]
    [InlineData("rrBtnDouglas", false)]
    [InlineData("rBtnLi", false)]
    [InlineData("rBtnOrthoLi", true)]
    [InlineData("rBtnOrthoDouglas", false)]
    [InlineData("rBtnOrthoLiDouglas", true)]
    public void ProcessAddsSimplerLayers(string algorithm, bool postProcess)
    {
        using (var form = FormDriver.Opened())
        {
            form.Handle("BtnPreprocessingClick");
            form.Get<RadioButton>(algorithm).Checked = true;
            form.Get<CheckBox>("chBoxPostProcess").Checked = postProcess;
            form.Handle("BtnProcessClick");
            var maps = form.Get<List<MapData>>("_outMaps");
            // The preprocessed map comes first, then one simplified map, plus one more when
            // post-processing is checked.
            Assert.Equal(postProcess ? 3 : 2, maps.Count);
            Assert.Equal(3 + maps.Count, form.ViewItems().Count);
            // Every layer after the first must keep fewer vertices than the preprocessed map it
            // came from.
            Assert.All(maps.Skip(1), m => Assert.True(m.GetAllVertices().Count < maps[0].GetAllVertices().Count));
            // lblGhD must parse, in invariant culture, as a positive number.
            Assert.True(double.Parse(form.Get<Label>("lblGhD").Text, CultureInfo.InvariantCulture) > 0);
            // The check is long.Parse itself, which throws unless lblTime holds a whole number.
            long.Parse(form.Get<Label>("lblTime").Text);
        }
    }

    [Fact]
    public void ProcessMenuRunsOrthoWithEachAlgorithm()
    {
        using (var form = FormDriver.Opened())
        {
            // Run before preprocessing, neither handler may add a map; any message box they show
            // is closed by the driver.
            form.HandleClosingMessages("withDouglasPeuckerToolStripMenuItem_Click");
            form.HandleClosingMessages("withLiOpenshawToolStripMenuItem_Click");
            Assert.Empty(form.Get<List<MapData>>("_outMaps"));
            form.Handle("BtnPreprocessingClick");
            form.Handle("withDouglasPeuckerToolStripMenuItem_Click");
            form.Handle("withLiOpenshawToolStripMenuItem_Click");
            var items = form.ViewItems().Cast<ToolStripItem>().Select(i => i.Text).ToList();
            // Each run adds two maps, so 1 + 2 + 2 = 5 maps and eight View items. Items 4 and 6
            // must name the algorithm type used by each run.
            Assert.EndsWith("DouglasPeuckerAlgm", items[4]);
            Assert.EndsWith("LiOpenshawAlgm", items[6]);
            Assert.Equal(5, form.Get<List<MapData>>("_outMaps").Count);
        }
    }

    [Fact]
    public void ExportsWriteTheirFiles()
    {
        string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        string current = Environment.CurrentDirectory;
        // The export handlers write relative file names, so the test points the current directory
        // at an empty folder and looks for the files there.
        Environment.CurrentDirectory = folder;
        try
        {
            using (var form = FormDriver.Opened())
            {
                form.HandleClosingMessages("exportToTextFileToolStripMenuItem_Click");
                // Exporting before anything has been processed must write no file.
                Assert.Empty(Directory.GetFiles(folder));
                form.Handle("BtnPreprocessingClick");
                form.Handle("exportWithWeightsToolStripMenuItem_Click");
                form.Handle("BtnProcessClick");
                form.Handle("exportToTextFileToolStripMenuItem_Click");
                form.Handle("ExportWithWeightsAfterProcessClick");
            }
            var preprocessed = File.ReadAllLines(Path.Combine(folder, "map.shp_1000_2_15_Preproc.txt"));
            // The unit header line must be "0 5": unit index 0 with five points.
            Assert.Equal("0 5", preprocessed[0]);
            // After X and Y, the first vertex must carry weight -90 and flag 1, meaning the edge
            // to its next vertex is at least the segment length.
            Assert.Equal("-90 1", string.Join(" ", preprocessed[1].Split(' ').Skip(2)));
            Assert.Equal(2, File.ReadAllLines(Path.Combine(folder, "map.shp_4000_2.txt"))[1].Split(' ').Length);
            // The plain export must write two columns (X, Y) and the export with weights three (X,
            // Y, Weight).
            Assert.Equal(3, File.ReadAllLines(Path.Combine(folder, "map.shp_4000_2_AfterProcWeights.txt"))[1].Split(' ').Length);
        }
        finally
        {
            // Restoring in finally puts the directory back even when an assertion fails, so later
            // tests are not affected.
            Environment.CurrentDirectory = current;
        }
    }

    private static bool Draws(MainForm form)
    {
        var box = form.Get<PictureBox>("pictureBox1");
        using (var bitmap = new Bitmap(box.Width, box.Height))
        using (var g = Graphics.FromImage(bitmap))
        {
            form.Call("pictureBox1_Paint", box, new PaintEventArgs(g, box.ClientRectangle));
            // The check samples every second pixel in each direction and stops at the first one
            // that is not white.
            for (int x = 0; x < bitmap.Width; x += 2)
            {
                for (int y = 0; y < bitmap.Height; y += 2)
                {
                    if (bitmap.GetPixel(x, y).ToArgb() != Color.White.ToArgb()) return true;
                }
            }
            return false;
        }
    }

    private static IEnumerable<string> Coordinates(MapData map)
    {
        return map.VertexList.Select(u => string.Join(";", u.Select(v => v.X + " " + v.Y + " " + v.Weight)));
    }
}
