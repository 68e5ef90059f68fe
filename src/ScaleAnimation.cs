/*
 * Sets local scale to the linear blend of from and to; by default it grows from half to full size.
 */
using UnityEngine;

[SLua.CustomLuaClass]
public class ScaleAnimation : TTweenAnimation
{
    public Vector3 from = new Vector3(0.5f, 0.5f, 0.5f);
    public Vector3 to = Vector3.one;

    protected override void TweenPlayIntervarl(float value)
    {

        tv3 = from * (1.0f - value) + to * value;
        transform.localScale = tv3;
    }
}
