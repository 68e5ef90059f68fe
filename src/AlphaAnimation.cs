using UnityEngine;

[SLua.CustomLuaClass]
public class AlphaAnimation : TTweenAnimation
{
    public float from = 0;
    public float to = 1;

    /// <summary>
    /// Fades the object's CanvasGroup when it has one, otherwise the alpha of every graphic under it.
    /// </summary>
    protected override void TweenPlayIntervarl(float value)
    {
        AnimationTool.SetObjectAlpha(gameObject, from * (1.0f - value) + to * value);
    }
}
