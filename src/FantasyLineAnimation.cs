/*
 * Moves the local position along the straight line from from to to and bends it sideways by
 * fantasyCurve, perpendicular to that line in the XY plane. It can also rotate the object to
 * follow the curve. TweenLoadFrame precomputes the size of the bend, and each update adds the
 * curve value times that size to the linear blend.
 */
using UnityEngine;

[SLua.CustomLuaClass]
public class FantasyLineAnimation : TTweenAnimation
{
    public Vector3 from;
    public Vector3 to;

    public AnimationCurve fantasyCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 0));
    public float fantasyCurveRange = 1f;

    public Vector3 isLockAxes = new Vector3(0, 0, 1);

    public bool IsLineDirection;

    private float sinResult;
    private float cosResult;

    protected override void TweenLoadFrame()
    {
        base.TweenLoadFrame();
        // sinResult and cosResult are the line's direction times its length times
        // fantasyCurveRange, taken from from and to as they are at this point.
        float angle = Mathf.Atan2(to.y - from.y, to.x - from.x);
        float Distance = Vector3.Distance(from, to);
        sinResult = Mathf.Sin(angle) * Distance * fantasyCurveRange;
        cosResult = Mathf.Cos(angle) * Distance * fantasyCurveRange;
    }

    protected override void TweenPlayIntervarl(float value)
    {
        if (isLockAxes.x == 1f)
        {
            // A locked axis follows the current position and gets no offset, so that axis is never
            // driven by the tween.
            from.x = to.x = transform.localPosition.x;
        }
        if (isLockAxes.y == 1f)
        {
            from.y = to.y = transform.localPosition.y;
        }
        if (isLockAxes.z == 1f)
        {
            from.z = to.z = transform.localPosition.z;
        }
        Vector3 FantasyOffset = new Vector3(1, 1, 0);
        float fantasyCurveResult = fantasyCurve.Evaluate(value);
        // (-sin, cos) is perpendicular to the line. Example: from (0,0), to (10,0) and range 1
        // give sinResult 0 and cosResult 10, so a curve value of 0.5 moves the midpoint (5,0) to
        // (5,5).
        FantasyOffset.x = isLockAxes.x == 1f ? 0 : -fantasyCurveResult * sinResult;
        FantasyOffset.y = isLockAxes.y == 1f ? 0 : fantasyCurveResult * cosResult;

        transform.localPosition = from * (1.0f - value) + to * value + FantasyOffset;
        if (IsLineDirection)
            CalculateRotation(value, gameObject);
    }

    protected void CalculateRotation(float TimeValue, GameObject Obj)
    {
        float curveValue = fantasyCurve.Evaluate(TimeValue);
        // The slope is a forward difference of the curve over Time.deltaTime, converted to
        // degrees, so it follows the curve's shape rather than the actual movement; when mClock is
        // false the angle is turned by 180.
        float slopeAngle = (Mathf.Atan((fantasyCurve.Evaluate(TimeValue + Time.deltaTime) - curveValue) / Time.deltaTime)) * 180 / Mathf.PI;
        if (mClock)
        {
            Obj.transform.localEulerAngles = new Vector3(0, 0, slopeAngle);
        }
        else
        {
            Obj.transform.localEulerAngles = new Vector3(0, 0, (slopeAngle - 180));
        }
    }
}
