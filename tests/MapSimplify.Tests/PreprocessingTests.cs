/*
 * Checks the weight marks that preprocessing sets and uses. StraightLineSearch marks the inner
 * points of long straight runs -5, and it marks square corners -90 with -2 at their side ends.
 * RightAngleCorrection makes -90 corners exact, and CheckPointWeights clears some -2 marks.
 */
using System;
using GeneralMap.Data2;
using Xunit;

public class PreprocessingTests
{
    private static readonly IAngleTolerance Tolerance = new RelationSide { Coef = 1, InitAngleTolerance = 15, StepSize = 1000 };

    [Fact]
    public void NoisyStraightLineIsMarkedOnlyWhenStepLong()
    {
        double[] line = { 0, 0, 1, 1000, 100, 1, 2000, -100, 1, 3000, 0, 1 };
        var map = TestMaps.Map(line);
        // The line spans exactly 3000 end to end, so 3000 here marks its two inner points, each
        // 100 off the chord, while 3001 below marks nothing.
        Preprocessing.StraightLineSearch(ref map, 250, 3000, 15, Tolerance);
        Assert.Equal(new[] { 1.0, -5, -5, 1 }, map.VertexList[0].ConvertAll(v => v.Weight));
        // Gives a new map without the -5 points, keeping 2 of 4, while the source map still holds
        // all four.
        var removed = Preprocessing.RemovePointsInStraightLineSgments(map);
        Assert.Equal(2, removed.VertexList[0].Count);
        Assert.Equal(4, map.VertexList[0].Count);

        var shortMap = TestMaps.Map(line);
        Preprocessing.StraightLineSearch(ref shortMap, 250, 3001, 15, Tolerance);
        Assert.All(shortMap.VertexList[0], v => Assert.Equal(1, v.Weight));
    }

    [Fact]
    public void CornerIsRightAngleOnlyWithinTolerance()
    {
        // The 100 and 110 degree corners are 10 and 20 off square, one inside and one outside the
        // 15 degree tolerance; the third unit is a closed 5000 square.
        var map = TestMaps.Map(Corner(100, false), Corner(110, false), new double[] { 0, 0, 1, 5000, 0, 1, 5000, 5000, 1, 0, 5000, 1, 0, 0, 1 });
        Preprocessing.StraightLineSearch(ref map, 250, 3000, 15, Tolerance);
        Assert.Equal(new[] { -2.0, -90, -2 }, map.VertexList[0].ConvertAll(v => v.Weight));
        Assert.Equal(new[] { 1.0, 1, 1 }, map.VertexList[1].ConvertAll(v => v.Weight));
        // A closed unit has its corner at the start too.
        Assert.All(map.VertexList[2], v => Assert.Equal(-90, v.Weight));
    }

    [Fact]
    public void RelationSideInhibitsTheToleranceAtShortSides()
    {
        var tolerance = new RelationSide { Coef = 3, InitAngleTolerance = 15, StepSize = 2000 };
        // Sides of 9000 and 3000, three to one, halve the tolerance to 7.5, while the near-equal
        // sides 6000 and 7000 keep the full 15.
        Assert.Equal(7.5, tolerance.GetTolerance(9000, 3000));
        Assert.Equal(15, tolerance.GetTolerance(6000, 7000));
    }

    [Fact]
    public void CorrectionMakesMarkedCornersExactRightAngles()
    {
        var map = TestMaps.Map(Corner(100, true), Corner(130, true), new double[] { 0, 0, -90, 5000, 0, -2, 5300, 5000, -90, 0, 5000, -2, 0, 0, -90 });
        // The 100 degree corner is within 15 of square and is corrected, which moves its corner
        // vertex; the 130 degree one is 40 off and stays in place.
        var corrected = RightAngleCorrection.Run(map, 15);
        var moved = corrected.VertexList[0];
        Assert.Equal(0, Cos(moved[0], moved[1], moved[2]), 9);
        Assert.Equal(map.VertexList[1][1].X, corrected.VertexList[1][1].X);
        Assert.NotEqual(map.VertexList[0][1].X, moved[1].X);
        var closed = corrected.VertexList[2];
        // The angle at the first vertex is taken between its neighbours across the closing point,
        // and the first and last vertices must stay coincident.
        Assert.Equal(0, Cos(closed[3], closed[0], closed[1]), 9);
        Assert.Equal(0, Cos(closed[1], closed[2], closed[3]), 9);
        Assert.Equal(Tuple.Create(closed[0].X, closed[0].Y), Tuple.Create(closed[4].X, closed[4].Y));
    }

    [Fact]
    public void CheckPointWeightsKeepsMarksOnlyAtSchematicEdges()
    {
        var map = TestMaps.Map(new double[] { 0, 0, -2, 100, 0, -90, 20000, 0, -2 });
        // The -2 at (0, 0), 100 from its neighbour, is reset to 1, while the one at (20000, 0),
        // 19900 from its neighbour and so past 12000, is kept; the -90 is left as it is.
        Preprocessing.CheckPointWeights(ref map, 12000);
        Assert.Equal(new[] { 1.0, -90, -2 }, map.VertexList[0].ConvertAll(v => v.Weight));
    }

    /// <summary>
    /// The cosine of the angle at m; 0 for a right angle.
    /// </summary>
    public static double Cos(Vertex a, Vertex m, Vertex b)
    {
        double ux = a.X - m.X, uy = a.Y - m.Y, vx = b.X - m.X, vy = b.Y - m.Y;
        // The dot product is divided by the product of the side lengths, so a right angle gives 0
        // and a straight line gives -1.
        return (ux * vx + uy * vy) / Math.Sqrt((ux * ux + uy * uy) * (vx * vx + vy * vy));
    }

    /// <summary>
    /// Two 10000 long sides meeting at the origin at the given angle; marked as preprocessing
    /// leaves them, the ends -2 and the corner -90, or else of weight 1.
    /// </summary>
    private static double[] Corner(double degrees, bool marked)
    {
        double radians = degrees * Math.PI / 180;
        // The points run end, corner at the origin, end, with the second end at the given angle
        // from the x axis.
        return new[] { 10000, 0, marked ? -2 : 1, 0, 0, marked ? -90 : 1, 10000 * Math.Cos(radians), 10000 * Math.Sin(radians), marked ? -2 : 1 };
    }
}
