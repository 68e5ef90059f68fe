/*
 * Describes a path segment as either a straight line from p0 to p1 (two-point constructor, powType
 * 2) or a quadratic Bézier from p0 through control point p1 to p2 (three-point constructor,
 * powType 3). GetPointAtTime evaluates a position for t in 0..1, GetDir turns two close samples
 * into a unit direction, and CalLenth stores the arc length in length, which must be recomputed
 * after the points change.
 */
using UnityEngine;
using SLua;

[CustomLuaClass]
public class Bezier
{
    /// <summary>
    /// Number of straight chords used to approximate the curve length; more chords give more
    /// accuracy at linear cost.
    /// </summary>
    const int step = 100;
    public Vector3 p0;
    public Vector3 p1;
    public Vector3 p2;
    public float length;
    public int powType = 1;

    public Bezier(Vector3 v0, Vector3 v1, Vector3 v2)
    {
        p0 = v0;
        p1 = v1;
        p2 = v2;
            powType = 3;
    }

    public Bezier(Vector3 v0, Vector3 v1)
    {
	p0 = v0;
	p1 = v1;
	powType = 2;
    }

    public Vector3 GetDir(float t)
    {
	    if (powType == 2)
		    return (p1 - p0).normalized;
	    var cur_point = GetPointAtTime(Mathf.Min(t, 0.9999f));
	    // Direction comes from a small step forward; at the end of the path the step is taken
	    // backward.
	    float next_t = Mathf.Min(t+0.0001f, 1);
	    return (Vector3.Normalize(GetPointAtTime(next_t) - cur_point));
    }

    // 计算贝塞尔曲线长度
    public void CalLenth()
    {

            if (powType == 2)
            {
                length = Vector3.Distance(p0, p1);
                return;
            }

            var prev_point = Vector3.zero;
	    length = 0;
	    // Sums 100 chords from t=0 to t=1; the i=0 pass only seeds prev_point with p0.
	    for (int i = 0; i <= step; i++)
	    {
		    var t = i * 1f / step;
		    if (t == 0)
		    {
			    prev_point = p0;
		    }
		    else
		    {
			    var cur_point = GetPointAtTime(t);
			    length += Vector3.Distance(cur_point, prev_point);
			    prev_point = cur_point;
		    }
	    }
    }

    public Vector3 GetPointAtTime(float t)
    {
        if (powType == 2)
        {
            return p0 * (1f - t) + p1 * t;
        }

        // Quadratic weights: at t=0.5 they are 0.25, 0.5 and 0.25 for p0, p1 and p2.
        return ((1 - t) * (1 - t) * p0 + 2 * t * (1 - t) * p1 + t * t * p2);
    }

}
