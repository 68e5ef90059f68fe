/*
 * Lerps the color of every Graphic in the sprite array from from to to, skipping null entries.
 */
using UnityEngine;
using UnityEngine.UI;
using TPUIGlobalConst;

[SLua.CustomLuaClass]
public class ColorAnimation : TTweenAnimation
{
    private Graphic[] mSprite;

    public Graphic[] sprite
    {
        get
        {
            // Collected once on first use from this object and its active children; call
            // ClearCache after the hierarchy changes to collect them again.
            if (mSprite == null)
            {
                mSprite = this.GetComponentsInChildren<Graphic>();
            }
            return mSprite;
        }
        set
        {
            mSprite = value;
        }
    }

    public void ClearCache()
    {
        mSprite = null;
    }

    public Color from = new Color(1, 1, 1, 1);
    public Color to = new Color(1, 1, 1, 1);

    protected override void TweenPlayIntervarl(float value)
    {
        for (int i = 0; i < sprite.Length; i++)
        {
            if (sprite[i] != null)
            {
                sprite[i].color = Color.Lerp(from, to, value);
            }
        }
    }
}
