using System.Text;
using System.Text.RegularExpressions;
using SLua;

/// <summary>
/// Emoji in a text become plain escapes "[e:1f600]" (one per emoji sequence, its code points in hex
/// joined by '-'), which any store or font keeps; FinalFormatEmoji turns them into quads that the
/// emoji text draws.
/// </summary>
[CustomLuaClass]
public class EmojiDecoder
{
    public static EmojiDecoder instance = new EmojiDecoder();
    static readonly Regex escape = new Regex(@"\[e:([0-9a-f]+(?:-[0-9a-f]+)*)\]");

    public string EncodeEmoji(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return text;
        }
        var sb = new StringBuilder();
        bool inEmoji = false;
        int prev = 0, count = 0;
        for (int i = 0; i < text.Length; i += char.IsSurrogatePair(text, i) ? 2 : 1)
        {
            int cp = CodePoint(text, i);
            // Joiners, a skin tone, the emoji after a zero-width joiner and the second half of a
            // flag stay in the escape of the emoji before them.
            if (inEmoji && (IsJoiner(cp) || (cp >= 0x1F3FB && cp <= 0x1F3FF) || (prev == 0x200D && IsEmoji(cp))
                || (IsRegional(cp) && IsRegional(prev) && count == 1)))
            {
                sb.Append('-').Append(cp.ToString("x"));
                count++;
            }
            else if (IsEmoji(cp))
            {
                sb.Append(inEmoji ? "][e:" : "[e:").Append(cp.ToString("x"));
                inEmoji = true;
                count = 1;
            }
            else
            {
                if (inEmoji)
                {
                    sb.Append(']');
                    inEmoji = false;
                }
                sb.Append(text, i, char.IsSurrogatePair(text, i) ? 2 : 1);
            }
            prev = cp;
        }
        if (inEmoji)
        {
            sb.Append(']');
        }
        return sb.ToString();
    }

    public static bool ContainsEmoji(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return false;
        }
        for (int i = 0; i < text.Length; i += char.IsSurrogatePair(text, i) ? 2 : 1)
        {
            if (IsEmoji(CodePoint(text, i)))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// "[e:1f600]" gives "&lt;quad name=1f600 width=1 /&gt;", a square of the font's size.
    /// </summary>
    public static string FinalFormatEmoji(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return text;
        }
        return escape.Replace(text, "<quad name=$1 width=1 />");
    }

    // A lone surrogate is taken as it is.
    static int CodePoint(string text, int i)
    {
        return char.IsSurrogatePair(text, i) ? char.ConvertToUtf32(text, i) : text[i];
    }

    static bool IsEmoji(int cp)
    {
        return (cp >= 0x1F000 && cp <= 0x1FAFF) || (cp >= 0x2600 && cp <= 0x27BF)
            || (cp >= 0x2300 && cp <= 0x23FF) || (cp >= 0x2B00 && cp <= 0x2BFF);
    }

    static bool IsRegional(int cp)
    {
        return cp >= 0x1F1E6 && cp <= 0x1F1FF;
    }

    // Zero-width joiner, variation selector 16, keycap and tag characters continue a sequence.
    static bool IsJoiner(int cp)
    {
        return cp == 0x200D || cp == 0xFE0F || cp == 0x20E3 || (cp >= 0xE0020 && cp <= 0xE007F);
    }
}
