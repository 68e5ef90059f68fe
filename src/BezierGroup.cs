/*
 * Chains Bezier segments into one path parameterised by overall arc length. CalLenth must run
 * after segments are added so that each segment's length and the total are set. GetPointAtTime
 * then maps a global t to the segment covering that distance and a local t within it.
 */
using System.Collections.Generic;
using UnityEngine;
using SLua;

[CustomLuaClass]
public class BezierGroup
{
    public List<Bezier> beziers = new List<Bezier>();
    public float length;

    public void AddBezier(Bezier bezier)
    {
	    // Zero-length straight segments are dropped so they never take part in the length lookup.
	    if (bezier.powType == 2 && bezier.p0 == bezier.p1)
		    return;
	    beziers.Add(bezier);
    }

    public void CalLenth()
    {
	    length = 0;
	    for (int i = 0; i<beziers.Count; i++)
	    {
		    beziers[i].CalLenth();
		    length += beziers[i].length;
	    }
    }

	public Vector3 GetPointAtTime(float t)
    {
	    var real_t_length = length * t;
	    float sum_len = 0;
	    for (int i = 0; i < beziers.Count; i++)
	    {
		    var bezier = beziers[i];
		    sum_len += bezier.length;
		    if (real_t_length < sum_len && bezier.length != 0)
		    {
			    // Local t is the distance into this segment over its length: with segment lengths
			    // 2 and 3 and t=0.6, the target 3 falls in the second segment at (3-5+3)/3 = 1/3.
			    return beziers[i].GetPointAtTime((real_t_length - sum_len + bezier.length)/bezier.length);
		    }
	    }
	    // Reached for t>=1 or when lengths are still zero; an empty list throws here.
	    return beziers[beziers.Count - 1].GetPointAtTime(1);
    }

    public Vector3 GetDir(float t)
    {
        //  取微小偏移值，这样效率较低
        var cur_point = GetPointAtTime(Mathf.Min(t, 0.9999f));

        float next_t = Mathf.Min(t + 0.0001f, 1);
        var dir = Vector3.Normalize(GetPointAtTime(next_t) - cur_point);
        return dir;
    }

}
