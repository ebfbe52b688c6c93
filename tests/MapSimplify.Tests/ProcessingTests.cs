/*
 * Checks the line simplifiers and the measures around them. DouglasPeuckerAlgm and LiOpenshawAlgm
 * edit a vertex list in place between two indexes and report the new end index through ref.
 * MinToMaxStepSimplification combines them over whole maps, and GenHausdorfDistance compares two
 * maps.
 */
using System.Collections.Generic;
using System.Linq;
using GeneralMap.Data2;
using Xunit;

public class ProcessingTests
{
    [Fact]
    public void DouglasPeuckerKeepsTheFarPointAndDropsNearOnes()
    {
        var line = TestMaps.Map(new double[] { -1000, 0, 1, 0, 0, 1, 1000, 50, 1, 2000, 3000, 1, 3000, 40, 1, 4000, 0, 1 }).VertexList[0];
        int end = 5;
        // Starting at index 1 leaves (-1000, 0) alone. (2000, 3000) is 3000 off the chord and is
        // kept. (1000, 50) and (3000, 40) lie about 804 and 810 from the chords to it, under 1000,
        // so both are dropped and end goes from 5 to 3.
        new DouglasPeuckerAlgm().Run(line, 1, ref end, 1000);
        Assert.Equal(new[] { -1000.0, 0, 2000, 4000 }, line.Select(v => v.X));
        Assert.Equal(3, end);

        // On a closed line the distances are measured to the point where it closes.
        var closed = TestMaps.Map(new double[] { 0, 0, 1, 10, 0, 1, 5000, 5000, 1, 0, 10, 1, 0, 0, 1 }).VertexList[0];
        end = 4;
        // (10, 0) and (0, 10) lie 10 from the closing point, under 100, so only the far point
        // remains between the ends.
        new DouglasPeuckerAlgm().Run(closed, 0, ref end, 100);
        Assert.Equal(new[] { 0.0, 5000, 0 }, closed.Select(v => v.X));
    }

    [Fact]
    public void LiOpenshawReplacesEachStepByItsMidpoint()
    {
        var line = TestMaps.Map(new double[] { 0, 0, 1, 1000, 0, 1, 1000, 5000, 1 }).VertexList[0];
        int end = 2;
        // From (1000, 1732.05), the next 2000 step ends at (1000, 3732.05) with its midpoint at
        // (1000, 2732.05). The last vertex stays, and the vertices are renumbered.
        new LiOpenshawAlgm().Run(line, 0, ref end, 2000);
        // The first step ends on the second edge, 2000 away from (0, 0): at (1000, 1732.05).
        Assert.Equal(new[] { 0.0, 500, 1000, 1000 }, line.Select(v => v.X));
        Assert.Equal(new[] { 0.0, 866.03, 2732.05, 5000 }, line.Select(v => System.Math.Round(v.Y, 2)));
        Assert.Equal(1, line[1].PointIndex);
        Assert.Equal(3, end);
    }

    [Fact]
    public void StepsShorterThanOutStepCollapseAndMarksStay()
    {
        var map = TestMaps.Map(new double[] { 0, 0, -2, 0, 10000, -90, 500, 10000, -90, 5000, 10010, 1, 10000, 10000, -90, 11500, 10000, -2 });
        // The -90 vertices at x 0 and 500 are 500 apart, under 1000, and merge at their midpoint
        // 250, which keeps -90. (5000, 10010), 10 off its neighbours' line, is dropped, and the
        // source map is left unchanged.
        var result = MinToMaxStepSimplification.Process2(map, 100, 1000, new DouglasPeuckerAlgm()).VertexList[0];
        Assert.Equal(new[] { 0.0, 250, 10000, 11500 }, result.Select(v => v.X));
        Assert.Equal(new[] { -2.0, -90, -90, -2 }, result.Select(v => v.Weight));
        Assert.Equal(6, map.VertexList[0].Count);
    }

    [Fact]
    public void Process3UsesLiOnLongStretchesAndDouglasOnShortOnes()
    {
        var points = new List<double>();
        for (int i = 0; i <= 10; i++) points.AddRange(new double[] { i * 1000, i % 2 * 10, i == 10 ? -90 : 1 });
        points.AddRange(new double[] { 10000, 1000, 1, 10000, 2000, 1, 10000, 3000, 1 });
        var map = TestMaps.Map(points.ToArray());
        // The -90 at (10000, 0) splits a 10000 long stretch, where new points appear, from a
        // straight 3000 long one, where only its ends remain.
        var result = MinToMaxStepSimplification.Process3(map, 2000, 500, 5000).VertexList[0];
        var original = new HashSet<string>(map.VertexList[0].Select(v => v.X + " " + v.Y));
        Assert.Contains(result.Where(v => v.X < 10000), v => !original.Contains(v.X + " " + v.Y));
        Assert.Equal(new[] { 0.0, 3000 }, result.Where(v => v.X == 10000).Select(v => v.Y));
    }

    [Fact]
    public void IsUniquePointHoldsForACollapsedLineAlone()
    {
        var map = TestMaps.Map(new double[] { 5, 5, 1, 5, 5, 1 }, new double[] { 0, 0, 1, 9, 9, 1 });
        Assert.True(MinToMaxStepSimplification.IsUniquePoint(map, map.VertexList[0]));
        Assert.False(MinToMaxStepSimplification.IsUniquePoint(map, map.VertexList[1]));
        // A point of another unit at (5, 5) means the collapsed line is no longer unique.
        map.VertexList[1].Add(new WeightedVertex(5, 5, 2, 1, 0, 1));
        Assert.False(MinToMaxStepSimplification.IsUniquePoint(map, map.VertexList[0]));
    }

    [Fact]
    public void GenHausdorfDistanceTakesTheNinetiethPercentile()
    {
        // Units of one point each, d apart for d = 1 to 10: twenty distances, the 18th is 9.
        var a = TestMaps.Map(Enumerable.Range(1, 11).Select(d => new double[] { 0, 0, 1 }).ToArray());
        // The trailing empty array gives b an eleventh, empty unit to match a's eleven.
        var b = TestMaps.Map(Enumerable.Range(1, 10).Select(d => new double[] { d, 0, 1 }).Concat(new[] { new double[0] }).ToArray());
        Assert.Equal(9, GenHausdorfDistance.Get(a, b));
        Assert.Equal(0, GenHausdorfDistance.Get(new MapData(), b));
    }
}
