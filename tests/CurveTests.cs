// Curves: length, point at t and direction of lines, quadratic curves and groups.
using UnityEngine;
using Xunit;

public class CurveTests : World
{
    static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 1e-3f, $"expected {expected}, got {actual}");
    }

    [Fact]
    public void Curves_LengthPointAndDirectionOfLinesCurvesAndGroups()
    {
        // Two points make a line and three make a quadratic curve; length is read only after
        // CalLenth has run.
        var line = new Bezier(Vector3.zero, new Vector3(4, 0, 0));
        var curve = new Bezier(new Vector3(4, 0, 0), new Vector3(9, 5, 0), new Vector3(14, 0, 0));
        line.CalLenth();
        curve.CalLenth();
        Assert.Equal(4f, line.length, 4);
        // The curve's midpoint is 0.25·P0 + 0.5·P1 + 0.25·P2, which gives x = 1 + 4.5 + 3.5 = 9
        // and y = 2.5. Its tangent at t 0.25 is 1.5·(5, 5) + 0.5·(5, -5) = (10, 5), whose
        // direction is (2, 1).
        Assert.Equal(11.478f, curve.length, 2);
        Near(new Vector3(1, 0, 0), line.GetPointAtTime(0.25f));
        Near(new Vector3(9, 2.5f, 0), curve.GetPointAtTime(0.5f));
        Near(new Vector3(2, 1, 0).normalized, curve.GetDir(0.25f));
        Near(new Vector3(1, 0, 0), line.GetDir(1f));

        var group = new BezierGroup();
        group.AddBezier(line);
        group.AddBezier(curve);
        group.CalLenth();
        // The group's length is the sum, 4 + 11.478. Its t runs over that length, so 2/15.478
        // lands 2 units along the line, and (4 + half the curve)/length lands on the symmetric
        // curve's middle.
        Assert.Equal(15.478f, group.length, 2);
        Near(new Vector3(2, 0, 0), group.GetPointAtTime(2f / group.length));
        Near(new Vector3(9, 2.5f, 0), group.GetPointAtTime((4f + curve.length / 2) / group.length));
        Near(new Vector3(1, 0, 0), group.GetDir(0.1f));
        // At t 1 and just before it, the direction is the curve's end tangent 2·(P2 - P1) = (10,
        // -10), normalised.
        Near(new Vector3(1, -1, 0).normalized, group.GetDir(0.9999f));
        Near(new Vector3(1, -1, 0).normalized, group.GetDir(1f));
        Near(new Vector3(1, -1, 0).normalized, curve.GetDir(1f));
        // Running CalLenth a second time leaves the length unchanged.
        group.CalLenth();
        Assert.Equal(15.478f, group.length, 2);
    }

    [Fact]
    public void Curves_GroupDropsEmptyLinesAndEndsOnTheLastPoint()
    {
        var group = new BezierGroup();
        // The line from one to one has zero length and is dropped, leaving parts of 3 and 4. 4/7
        // of the total length is then 1 unit into the second part, (1, 3, 0).
        group.AddBezier(new Bezier(Vector3.one, Vector3.one));
        group.AddBezier(new Bezier(Vector3.zero, new Vector3(0, 3, 0)));
        group.AddBezier(new Bezier(new Vector3(0, 3, 0), new Vector3(4, 3, 0)));
        group.CalLenth();

        Assert.Equal(2, group.beziers.Count);
        Assert.Equal(7f, group.length, 4);
        Near(new Vector3(1, 3, 0), group.GetPointAtTime(4f / 7f));
        Near(new Vector3(4, 3, 0), group.GetPointAtTime(1f));
    }
}
