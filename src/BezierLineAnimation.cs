/*
 * Moves the local position along a quadratic Bezier curve from from, pulled toward cross, to to.
 */
using UnityEngine;

[SLua.CustomLuaClass]
public class BezierLineAnimation : TTweenAnimation
{
    public Vector3 from;
    public Vector3 cross;
    public Vector3 to;

    protected override void TweenPlayIntervarl(float value)
    {
        transform.localPosition = GetPointAtTime(from, cross, to, value);
    }

    public Vector3 GetPointAtTime(Vector3 p0, Vector3 p1, Vector3 p2, float t)
    {
        // At t = 0.5 this gives 0.25·p0 + 0.5·p1 + 0.25·p2, so the curve bends toward p1 without
        // passing through it.
        return (1f - t) * (1f - t) * p0 + 2f * t * (1f - t) * p1 + t * t * p2;
    }
}
