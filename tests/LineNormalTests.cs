/*
 * Tests LineNormal, a polyline whose points each carry a unit normal on the XZ plane and a
 * distance from the previous point, and which tracks its total Length. Straight builds a line
 * along +x with a point every unit, and Xs reduces a line to its x coordinates for compact
 * asserts. The tests cover normals at corners, Shift along the normals, resampling with
 * SpreadPoints, the copy constructors and Initialize overloads that leave their source unchanged,
 * and the center-of-mass and nearest-point lookups.
 */
using UnityEngine;
using Xunit;

public class LineNormalTests
{
    // A straight line from (0,0,0) to (10,0,0) with a point every unit.
    private static LineNormal Straight(int length)
    {
        LineNormal line = new LineNormal(Vector3.zero);
        for (int x = 1; x <= length; x++) line.AddPoint(new Vector3(x, 0, 0));
        return line;
    }

    private static float[] Xs(LineNormal line)
    {
        return System.Array.ConvertAll(line.ToArray(), point => point.x);
    }

    [Fact]
    public void PointsGetUnitNormalsOnTheXZPlaneAveragedAtCorners()
    {
        LineNormal line = new LineNormal(Vector3.zero);
        line.AddPoint(new Vector3(10, 0, 0));
        line.AddPoint(new Vector3(10, 0, 10));
        // Along +x the normal is (0,0,-1); at the corner, the normals of the two segments,
        // (0,0,-1) and (1,0,0), are averaged and normalized to (0.7071, 0, -0.7071).
        Assert.Equal(new Vector3(0, 0, -1), line.GetPoint(0).Normal);
        Assert.Equal(0.7071f, line.GetPoint(1).Normal.x, 3);
        Assert.Equal(-0.7071f, line.GetPoint(1).Normal.z, 3);
        Assert.Equal(new Vector3(1, 0, 0), line.GetPoint(2).Normal);
        // The length is the sum of the two segments, 10 + 10.
        Assert.Equal(20f, line.Length);
    }

    [Fact]
    public void ShiftMovesPointsAlongTheirNormals()
    {
        LineNormal line = Straight(10);
        // Every normal on a straight +x line is (0,0,-1), so shifting by 2 puts every point at z =
        // -2 and leaves the length at 10.
        line.Shift(2);
        Assert.All(line.ToArray(), point => Assert.Equal(-2f, point.z));
        Assert.Equal(10f, line.Length);
    }

    [Fact]
    public void SpreadPointsResamplesAtAnEvenStepKeepingBothEndsAndTheLength()
    {
        LineNormal line = Straight(10);
        // A step of 3 over a length of 10 gives points at 0, 3 and 6, and the end at 10 is kept,
        // so the last gap is 4.
        line.SpreadPoints(3);
        Assert.Equal(new[] { 0f, 3f, 6f, 10f }, Xs(line));
        Assert.Equal(10f, line.Length);
        Assert.Equal(4f, line.GetPoint(3).DistanceFromPrevious);
    }

    [Fact]
    public void CopiesAndInitializeResampleAndShiftWithoutChangingTheOrigin()
    {
        LineNormal origin = Straight(10);
        Assert.Equal(new[] { 0f, 3f, 6f, 10f }, Xs(new LineNormal(origin, 3)));
        Assert.Equal(11, new LineNormal(origin).PointCount);
        // The line is shifted by 2 and then resampled with a step of 5, giving x values 0, 5 and
        // 10 at z = -2.
        LineNormal shifted = new LineNormal(origin, 2, 5);
        Assert.Equal(new[] { 0f, 5f, 10f }, Xs(shifted));
        Assert.Equal(-2f, shifted.GetPosition(1).z);
        LineNormal line = new LineNormal(new Vector3(7, 0, 7));
        line.Initialize(origin, 5);
        Assert.Equal(new[] { 0f, 5f, 10f }, Xs(line));
        // A negative shift moves the points to the other side of the line, to z = 2.
        line.Initialize(origin, -2, 5);
        Assert.Equal(2f, line.GetPosition(2).z);
        line.Initialize(origin);
        Assert.Equal(11, line.PointCount);
        // Initializing from a single position resets the line to one point with zero length.
        line.Initialize(new Vector3(7, 0, 7));
        Assert.Equal(1, line.PointCount);
        Assert.Equal(0f, line.Length);
        Assert.Equal(11, origin.PointCount);
    }

    [Fact]
    public void ALineTooShortForTwoStepsIsCopiedAsItIs()
    {
        // A line of length 1 cannot hold two steps of 3, so it is kept as its two points, at 0 and
        // 1.
        LineNormal origin = Straight(1);
        LineNormal copy = new LineNormal(origin, 3);
        Assert.Equal(new[] { 0f, 1f }, Xs(copy));
        Assert.Equal(1f, copy.Length);
        LineNormal line = new LineNormal();
        line.Initialize(origin, 3);
        Assert.Equal(new[] { 0f, 1f }, Xs(line));
    }

    [Fact]
    public void CenterOfMassNewCenterAndNearestPoint()
    {
        LineNormal square = new LineNormal(Vector3.zero);
        square.AddPoint(new Vector3(2, 0, 0));
        square.AddPoint(new Vector3(2, 0, 2));
        square.AddPoint(new Vector3(0, 0, 2));
        // The center of mass of the 2x2 square's four corners is their average, (1,0,1).
        Assert.Equal(new Vector3(1, 0, 1), square.ComputeCenterOfMass());
        // Moving the center to (5,0,5) translates every point by (4,0,4).
        square.SetNewCenter(new Vector3(5, 0, 5));
        Assert.Equal(new[] { new Vector3(4, 0, 4), new Vector3(6, 0, 4), new Vector3(6, 0, 6), new Vector3(4, 0, 6) }, square.ToArray());
        // (6.2, 0, 3.9) lies closest to (6,0,4), which is at index 1; an empty line returns -1.
        Assert.Equal(1, square.FindNearestPoint(new Vector3(6.2f, 0, 3.9f)));
        Assert.Equal(-1, new LineNormal().FindNearestPoint(Vector3.zero));
    }
}
