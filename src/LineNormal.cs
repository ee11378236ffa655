/*
 * Builds and edits a polyline whose points each store a position, the distance from the previous
 * point and a unit normal in the XZ plane. AddPoint fills in the distance and normal and keeps
 * m_length equal to the sum of those distances. Shift offsets points along their normals, and
 * SpreadPoints resamples the line to roughly even spacing. Constructors and Initialize overloads
 * copy another line, optionally shifting and resampling it; the Initialize ones reuse this
 * instance's list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LineNormal
{
    internal struct LinePointNormal
    {
        /// <summary>
        /// Length of the segment ending at this point; it is 0 for a first point built by AddPoint.
        /// </summary>
        public float DistanceFromPrevious;
        public Vector3 Normal;
        public Vector3 Position;

        public LinePointNormal(LinePointNormal other)
        {
            Position = other.Position;
            Normal = other.Normal;
            DistanceFromPrevious = other.DistanceFromPrevious;
        }

        /// <summary>
        /// Interpolates from p0 to p1 at fraction t, so t = 0.25 between (0,0,0) and (10,0,0) gives
        /// (2.5,0,0). The normal starts at zero for AddPoint to fill. The distance is measured from
        /// lastPos, which then moves here, and it is added to totalDistance, so successive calls
        /// chain.
        /// </summary>
        public LinePointNormal(Vector3 p0, Vector3 p1, ref Vector3 lastPos, float t, ref float totalDistance)
        {
            Position = p0 + t * (p1 - p0);
            Normal = Vector3.zero;

            DistanceFromPrevious = Vector3.Distance(lastPos, Position);
            lastPos = Position;
            totalDistance += DistanceFromPrevious;
        }

        public void SetPosition(Vector3 position)
        {
            Position = position;
        }

        public float Distance(LinePointNormal other)
        {
            return Distance(ref other.Position);
        }

        public float Distance(ref Vector3 v)
        {
            return (Position - v).magnitude;
        }
    }

    /// <summary>
    /// Scratch vector for normals; only x and z are assigned, so y stays 0.
    /// </summary>
    private Vector3 normal;
    private float m_length;
    private readonly List<LinePointNormal> newList = new List<LinePointNormal>(500);
    private readonly List<LinePointNormal> m_linePoints = new List<LinePointNormal>();

    /// <summary>
    /// Empty line
    /// </summary>
    public LineNormal()
    {
        m_linePoints = new List<LinePointNormal>();
        m_length = 0;
    }

    /// <summary>
    /// Duplicate polyline
    /// </summary>
    /// <param name="origin"></param>
    public LineNormal(LineNormal origin)
    {
        m_length = origin.m_length;
        m_linePoints = new List<LinePointNormal>();
        foreach (LinePointNormal point in origin.m_linePoints)
            m_linePoints.Add(new LinePointNormal(point));
    }

    /// <summary>
    /// Spread points
    /// </summary>
    /// <param name="origin"></param>
    public LineNormal(LineNormal origin, float stepDistance)
    {
        m_length = origin.m_length;
        // Origin's points are copied first, so a line too short for two steps keeps them.
        m_linePoints.AddRange(origin.m_linePoints);
        SpreadPoints(stepDistance, origin.m_linePoints);
    }

    /// <summary>
    /// Translate polyline
    /// </summary>
    public LineNormal(LineNormal origin, float shift, float stepDistance)
    {
        m_length = origin.m_length;
        m_linePoints = new List<LinePointNormal>();
        foreach (LinePointNormal point in origin.m_linePoints)
            m_linePoints.Add(new LinePointNormal(point));
        Shift(shift);
        SpreadPoints(stepDistance);
    }

    /// <summary>
    /// Polyline that passes through one point
    /// </summary>
    /// <param name="position"></param>
    public LineNormal(Vector3 position)
    {
        m_linePoints = new List<LinePointNormal>();
        var point = new LinePointNormal();
        point.Position = position;
        AddPoint(point);
    }

    public float Length { get { return m_length; } }

    public int PointCount { get { return m_linePoints == null ? 0 : m_linePoints.Count; } }

    public Vector3 GetPosition(int i)
    {
        return m_linePoints[i].Position;
    }

    internal LinePointNormal GetPoint(int i)
    {
        return m_linePoints[i];
    }

    /// <summary>
    /// (Re)Initialize a copy of a polyline
    /// </summary>
    public void Initialize(LineNormal origin)
    {
        m_length = origin.m_length;
        m_linePoints.Clear();
        for (int i = 0; i < origin.m_linePoints.Count; i++)
            m_linePoints.Add(new LinePointNormal(origin.m_linePoints[i]));
    }

    /// <summary>
    /// (Re)Initialize a polyline
    /// </summary>
    public void Initialize(LineNormal origin, float stepDistance)
    {
        m_length = origin.m_length;
        m_linePoints.Clear();
        m_linePoints.AddRange(origin.m_linePoints);
        SpreadPoints(stepDistance, origin.m_linePoints);
    }

    /// <summary>
    /// (Re)Initialize a polyline
    /// </summary>
    public void Initialize(LineNormal origin, float shift, float stepDistance)
    {
        m_length = origin.m_length;
        m_linePoints.Clear();
        foreach (LinePointNormal point in origin.m_linePoints)
            m_linePoints.Add(new LinePointNormal(point));
        Shift(shift);
        SpreadPoints(stepDistance);
    }

    /// <summary>
    /// (Re)Initialize a polyline that passes through one point
    /// </summary>
    /// <param name="position"></param>
    public void Initialize(Vector3 position)
    {
        m_length = 0;
        m_linePoints.Clear();
        var point = new LinePointNormal();
        point.Position = position;
        AddPoint(point);
    }

    /// <summary>
    /// Add a point in a  polyline
    /// </summary>
    /// <param name="point"></param>
    private void AddPoint(List<LinePointNormal> list, LinePointNormal point)
    {
        // Compute normals
        if (list.Count > 0)
        {
            LinePointNormal prev = list[list.Count - 1];

            // The segment direction turned a quarter turn in XZ, (dz, 0, -dx): a segment from
            // (0,0,0) to (10,0,0) gives (0,0,-1).
            normal.x = point.Position.z - prev.Position.z;
            normal.z = -(point.Position.x - prev.Position.x);
            normal.Normalize();
            point.Normal = normal;

            // The previous point's normal becomes the normalized sum of its own normal and the new
            // segment's normal, which smooths corners. When the two nearly cancel (magnitude at
            // most 0.01, as on a U-turn), the old normal is kept. The last point has only its own
            // segment's normal until another point follows.
            var acc = prev.Normal + normal;
            float mag = acc.magnitude;
            if (mag > 0.010f)
            {
                acc /= mag;
                prev.Normal = acc;
                list[list.Count - 1] = prev;
            }
        }
        list.Add(point);
    }

    /// <summary>
    /// Add a point in a  polyline
    /// </summary>
    /// <param name="position"></param>
    internal void AddPoint(Vector3 position)
    {
        var point = new LinePointNormal();
        point.Position = position;
        AddPoint(point);
    }

    /// <summary>
    /// Add a point in a polyline
    /// </summary>
    /// <param name="point"></param>
    internal void AddPoint(LinePointNormal point)
    {
        // Compute distance
        if (point.DistanceFromPrevious == 0.0f && m_linePoints.Count > 0)
        {
            // Only a zero distance is measured here; a nonzero value set by the caller is kept as
            // given and added to m_length.
            var prev = m_linePoints[m_linePoints.Count - 1].Position;
            var diff = point.Position - prev;
            point.DistanceFromPrevious = diff.magnitude;
        }
        var newPoint = new LinePointNormal(point);

        AddPoint(m_linePoints, newPoint);

        m_length += point.DistanceFromPrevious;
    }

    /// <summary>
    /// Clear polyline
    /// </summary>
    internal void Clear()
    {
        m_linePoints.Clear();
        m_length = 0.0f;
    }

    /// <summary>
    /// Conversion Array
    /// </summary>
    /// <returns></returns>
    public Vector3[] ToArray()
    {
        Vector3[] points = new Vector3[m_linePoints.Count];
        int i = 0;
        foreach (var linePoint in m_linePoints)
        {
            points[i] = linePoint.Position;
            i++;
        }
        return points;
    }

    /// <summary>
    /// Return the barycenter of this line 
    /// </summary>
    /// <returns></returns>
    public Vector3 ComputeCenterOfMass()
    {
        Vector3 barycenter = Vector3.zero;
        foreach (var linePoint in m_linePoints)
            barycenter += linePoint.Position;
        // With no points this divides by zero and every component becomes NaN.
        barycenter /= m_linePoints.Count;
        return barycenter;
    }

    /// <summary>
    /// Set a new center
    /// The computation of the barycenter will give the new center (and also make all points relative to their barycenter)
    /// </summary>
    /// <param name="newCenter"></param>
    public void SetNewCenter(Vector3 newCenter)
    {
        // Moves every point by newCenter minus the current barycenter, so barycenter (1,0,1) and
        // newCenter (0,0,0) shift all points by (-1,0,-1). Distances, normals and Length are
        // unchanged.
        var barycenter = ComputeCenterOfMass();

        for (var curPoint = 0; curPoint < m_linePoints.Count; curPoint++)
        {
            var pointNormal = new LinePointNormal(m_linePoints[curPoint]);
            pointNormal.SetPosition(pointNormal.Position - barycenter + newCenter);
            m_linePoints[curPoint] = pointNormal;
        }
    }

    /// <summary>
    /// Search the nearest point to pos
    /// </summary>
    /// <param name="pos"></param>
    /// <returns></returns>
    internal int FindNearestPoint(Vector3 pos)
    {
        // Squared distances keep the same order without square roots. Returns -1 on an empty line;
        // on ties the earliest index wins.
        float minDistance = float.MaxValue;
        int minPos = -1;
        for (int i = 0; i < m_linePoints.Count; i++)
        {
            float dist = Vector3.SqrMagnitude(pos - m_linePoints[i].Position);
            if (dist < minDistance)
            {
                minDistance = dist;
                minPos = i;
            }
        }
        return minPos;
    }

    /// <summary>
    /// Shift this polyline
    /// </summary>
    /// <param name="shift"></param>
    public void Shift(float shift)
    {
        if (shift != 0.0f)
        {
            m_length = Shift(m_linePoints, shift);
        }
    }

    /// <summary>
    /// Shift points
    /// </summary>
    /// <param name="list">in/out</param>
    /// <param name="shift">in</param>
    private float Shift(List<LinePointNormal> list, float shift)
    {
        LinePointNormal pPrev = new LinePointNormal();
        float l = 0;
        // Each point moves by shift times its normal, and distances are remeasured from the moved
        // previous point and summed into the returned length. Normals are not recomputed.
        for (int curPoint = 0; curPoint < PointCount; curPoint++)
        {
            var tmp = list[curPoint];
            tmp.Position += shift * tmp.Normal;
            if (curPoint > 0)
            {
                tmp.DistanceFromPrevious = tmp.Distance(pPrev);
                l += tmp.DistanceFromPrevious;
            }

            list[curPoint] = tmp;
            pPrev = tmp;
        }
        return l;
    }

    /// <summary>
    /// Spread points
    /// </summary>
    public void SpreadPoints(float stepDistance)
    {
        SpreadPoints(stepDistance, m_linePoints);
    }


    private void ForceRecomputeLength(List<LinePointNormal> sourcePoints)
    {
        m_length = 0;
        foreach (var linePoint in sourcePoints)
        {
            m_length += linePoint.DistanceFromPrevious;
        }
    }

    /// <summary>
    /// Spread points
    /// Approximately the same distance between points
    /// </summary>
    /// <param name="stepDistance">distance between points</param>
    /// <param name="sourcePoints"></param>
    private void SpreadPoints(float stepDistance, List<LinePointNormal> sourcePoints)
    {
        // The step count is Length / stepDistance rounded to the nearest integer, so Length 10
        // gives 4 steps with step 2.5 and 3 steps with step 3.5. Below 2 steps the points are left
        // alone, although m_length has already been recomputed.
        ForceRecomputeLength(sourcePoints);
        int nStep = (int)(0.5f + m_length / stepDistance);

        // Invalid nStep ?
        if (nStep < 2)
            return;

        int nbInitialPoints = sourcePoints.Count;
        if (nbInitialPoints == 0)
            return;

        // Results go to newList first because sourcePoints may be m_linePoints itself, which is
        // still being read.
        newList.Clear();
        float alreadyTaken = 0.0f;

        LinePointNormal newPoint = new LinePointNormal(sourcePoints[0]);
        newList.Add(newPoint);

        // pLastChange and m_length track the resampled points; m_length is rebuilt from zero.
        Vector3 pLastChange = sourcePoints[0].Position;
        int iCurPoint = 1;
        m_length = 0;
        // Produces nStep - 1 interior points, each stepDistance of path length past the one
        // before. On a single segment from (0,0,0) to (10,0,0) with step 2.5, they land at x =
        // 2.5, 5 and 7.5.
        for (int i = 1; i < nStep; i++)
        {
            if (FindNextPoint(sourcePoints, ref iCurPoint, ref alreadyTaken, stepDistance))
            {
                // alreadyTaken is the offset into segment iCurPoint, so dividing it by that
                // segment's length gives the fraction between the segment's two ends.
                newPoint = new LinePointNormal(sourcePoints[iCurPoint - 1].Position, sourcePoints[iCurPoint].Position, ref pLastChange, alreadyTaken / sourcePoints[iCurPoint].DistanceFromPrevious, ref m_length);
                AddPoint(newList, newPoint);
            }
            else
            {
                // When the source runs out, interior sampling stops but the end point is still
                // appended.
                Logger.LogWarning("Could not find next point");
                break;
            }
        }

        // The original last point always ends the line, so the final gap can differ from
        // stepDistance: Length 10 with step 3.5 gives points at 0, 3.5, 7 and 10, leaving a last
        // gap of 3.
        newPoint = new LinePointNormal(sourcePoints[sourcePoints.Count - 1]);
        newPoint.DistanceFromPrevious = Vector3.Distance(pLastChange, newPoint.Position);
        m_length += newPoint.DistanceFromPrevious;
        AddPoint(newList, newPoint);
        m_linePoints.Clear();
        m_linePoints.AddRange(newList);
    }

    /// <summary>
    /// Sums what is left of each segment after alreadyTaken until the total reaches wanted. On
    /// success, iCurPoint is the segment holding the target and alreadyTaken is the target's offset
    /// into it, ready for the next call. For example, segment length 10, alreadyTaken 2.5 and
    /// wanted 2.5 give sum 7.5, diff 5 and a new alreadyTaken of 5. Returns false once the segments
    /// are exhausted.
    /// </summary>
    private static bool FindNextPoint(List<LinePointNormal> linePoints, ref int iCurPoint, ref float alreadyTaken, float wanted)
    {
        float sum = 0.0f;
        while (iCurPoint < linePoints.Count)
        {
            float distance = linePoints[iCurPoint].DistanceFromPrevious - alreadyTaken;
            sum += distance;

            if (sum >= wanted)
            {
                float diff = sum - wanted;
                alreadyTaken += distance - diff;
                return true;
            }

            alreadyTaken = 0;
            iCurPoint++;
        }

        return false;
    }

    internal string DebugText()
    {
        return string.Format("Points = {0} L = {1}", m_linePoints.Count, m_length);
    }

    internal void OnDrawGizmos()
    {
        foreach (var p in m_linePoints)
        {
            // Draws each normal as a 10-unit stick from its point, for inspecting normals in the
            // scene view.
            Gizmos.DrawLine(p.Position, p.Position + p.Normal * 10);
        }
    }
}
