using UnityEngine;
using SLua;

/// <summary>
/// A RichText for texts with emoji escapes (see EmojiDecoder): they are measured as the quads
/// they are shown as.
/// </summary>
[CustomLuaClass]
public class EmojiRichText : RichText
{
    public override Vector2 GetTextSize(string content, float width, float height)
    {
        return base.GetTextSize(EmojiDecoder.FinalFormatEmoji(content), width, height);
    }
}
