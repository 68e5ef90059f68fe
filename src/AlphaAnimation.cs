using UnityEngine;
using UnityEngine.UI;

[SLua.CustomLuaClass]
public class AlphaAnimation : TTweenAnimation
{
    public float from = 0;
    public float to = 1;

    private CanvasGroup group;
    private Graphic[] graphics;

    /// <summary>
    /// Fades the object's CanvasGroup when it has one, otherwise the alpha of every graphic under it
    /// (found once, on first use).
    /// </summary>
    protected override void TweenPlayIntervarl(float value)
    {
        float alpha = from * (1.0f - value) + to * value;
        if (group == null)
        {
            group = GetComponent<CanvasGroup>();
        }
        if (group != null)
        {
            group.alpha = alpha;
            return;
        }
        if (graphics == null)
        {
            graphics = GetComponentsInChildren<Graphic>();
        }
        for (int i = 0; i < graphics.Length; i++)
        {
            if (graphics[i] != null)
            {
                Color c = graphics[i].color;
                c.a = alpha;
                graphics[i].color = c;
            }
        }
    }
}
