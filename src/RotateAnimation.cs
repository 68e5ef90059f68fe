/*
 * Sets local Euler angles to the linear blend of from and to; by default this turns every axis
 * from 0 to 180 degrees.
 */
using UnityEngine;

[SLua.CustomLuaClass]
public class RotateAnimation : TTweenAnimation
{
    public Vector3 from = Vector3.zero;
    public Vector3 to = Vector3.one * 180;

    protected override void TweenPlayIntervarl(float value)
    {
        tv3 = transform.localEulerAngles;
        tv3 = from * (1.0f - value) + to * value;
        transform.localEulerAngles = tv3;
    }
}
