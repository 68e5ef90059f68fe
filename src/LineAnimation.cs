/*
 * Moves the local position linearly from from at value 0 to to at value 1. An axis whose
 * isLockAxes component is 1 copies the current position into both ends and stays put; z is locked
 * by default.
 */
using UnityEngine;

[SLua.CustomLuaClass]
public class LineAnimation : TTweenAnimation
{
    public Vector3 from;
    public Vector3 to;

    public Vector3 isLockAxes = new Vector3(0,0,1);

    protected override void TweenPlayIntervarl(float value)
    {
        if (isLockAxes.x == 1f)
        {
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

        transform.localPosition = from * (1.0f - value) + to * value;
    }
}
