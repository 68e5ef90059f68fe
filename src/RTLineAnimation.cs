/*
 * Same blend as LineAnimation but on anchoredPosition, so the object needs a RectTransform; only
 * the x and y locks apply, and the z of from and to is dropped.
 */
using UnityEngine;

[SLua.CustomLuaClass]
public class RTLineAnimation : LineAnimation
{
    protected override void TweenPlayIntervarl(float value)
    {
        RectTransform rectT = (RectTransform)transform;
        if (isLockAxes.x == 1f)
        {
            from.x = to.x = rectT.anchoredPosition.x;
        }
        if (isLockAxes.y == 1f)
        {
            from.y = to.y = rectT.anchoredPosition.y;
        }

        rectT.anchoredPosition = from * (1.0f - value) + to * value;
    }
}
