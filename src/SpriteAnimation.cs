/*
 * Shows each frame as a sprite from sprites on the SpriteRenderer; the frame count is the list
 * length, so an empty list makes Play return at once.
 */
using UnityEngine;

using TPUIGlobalConst;
using System.Collections.Generic;

[SLua.CustomLuaClass]
[RequireComponent(typeof(SpriteRenderer))]
public class SpriteAnimation : FrameAnimation
{
    public SpriteRenderer image;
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
    }
}
