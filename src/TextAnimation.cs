/*
 * Shows each frame as a string from texts in the TText component; the frame count is the list
 * length.
 */
using UnityEngine;
using System.Collections.Generic;
[SLua.CustomLuaClass]
[RequireComponent(typeof(TText))]
public class TextAnimation : FrameAnimation
{
    public TText text;

    public List<string> texts = new List<string>();

    protected override void LoadFrame()
    {
        this.length = texts.Count;
    }

    protected override void PlayIntervarl()
    {
        text.text = texts[currentFrame];
    }
}
