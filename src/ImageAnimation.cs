/*
 * Shows each frame as a sprite from sprites on the Image at its native size; the frame count is
 * the list length.
 */
using UnityEngine;
using UnityEngine.UI;
using TPUIGlobalConst;
using System.Collections.Generic;

[SLua.CustomLuaClass]
[RequireComponent(typeof(Image))]
public class ImageAnimation : FrameAnimation
{
    public Image image;
    public Atlas atlas;

    public string prevName = "";

    public List<Sprite> sprites = new List<Sprite>();

    protected override void LoadFrame()
    {
        this.length = sprites.Count;
    }

    protected override void PlayIntervarl()
    {
        image.sprite = sprites[currentFrame];
        image.SetNativeSize();
        // Sprite.pivot is in pixels, so it is divided by the rect size: pivot (50, 25) in a 100 ×
        // 50 rect becomes (0.5, 0.5).
        Vector2 pivot = image.sprite.pivot;
        pivot.x /= image.sprite.rect.width;
        pivot.y /= image.sprite.rect.height;
        image.rectTransform.pivot = pivot;
    }
}
