using UnityEngine;
using UnityEngine.UI;
using SLua;

/// <summary>
/// A Text that can measure a string with its own font, size, style and spacing.
/// </summary>
[CustomLuaClass]
public class RichText : Text
{
    /// <summary>
    /// The height the string takes when wrapped at this text's width.
    /// </summary>
    public float GetTextHeight(string content)
    {
        return GetTextSize(content, rectTransform.rect.width, 0).y;
    }

    /// <summary>
    /// The size the string takes: its width on one line, at most width, and its height when
    /// wrapped at width. A width or height of 0 sets no limit.
    /// </summary>
    public virtual Vector2 GetTextSize(string content, float width, float height)
    {
        var generator = cachedTextGeneratorForLayout;
        float w = generator.GetPreferredWidth(content, GetGenerationSettings(Vector2.zero)) / pixelsPerUnit;
        float h = generator.GetPreferredHeight(content, GetGenerationSettings(new Vector2(width, height))) / pixelsPerUnit;
        return new Vector2(width > 0 ? Mathf.Min(w, width) : w, h);
    }
}
