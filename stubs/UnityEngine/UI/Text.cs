// Stand-in for the Unity engine (UnityEngine.UI.Text, UnityEngine.Font and the text enums): plain metrics, the same on
// every machine: a character is fontSize * 0.5 wide, a line fontSize * lineSpacing high; rich-text tags take no room,
// except a <quad> (width 1), a square of fontSize: two character cells.
// Wrapping (HorizontalWrapMode.Wrap) breaks lines by characters at the rect's width. One quad per visible character.
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public enum FontStyle { Normal = 0, Bold = 1, Italic = 2, BoldAndItalic = 3 }
    public enum TextAnchor { UpperLeft = 0, UpperCenter = 1, UpperRight = 2, MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5, LowerLeft = 6, LowerCenter = 7, LowerRight = 8 }
    public enum HorizontalWrapMode { Wrap = 0, Overflow = 1 }
    public enum VerticalWrapMode { Truncate = 0, Overflow = 1 }

    public partial struct TextGenerationSettings
    {
        public Font font;
        public Color color;
        public int fontSize;
        public float lineSpacing;
        public bool richText;
        public float scaleFactor;
        public FontStyle fontStyle;
        public TextAnchor textAnchor;
        public VerticalWrapMode verticalOverflow;
        public HorizontalWrapMode horizontalOverflow;
        public Vector2 generationExtents, pivot;
    }

    // measures with the plain metrics above; wraps at generationExtents.x when horizontalOverflow is Wrap
    public partial class TextGenerator
    {
        static readonly Regex s_Tags = new Regex(@"</?(b|i|size|color|material|quad)(=[^>]*)?( [^>]*)?>", RegexOptions.Compiled);

        public float GetPreferredWidth(string str, TextGenerationSettings s)
        {
            float w = 0f;
            // The settings' font, fontStyle and scaleFactor play no part, so bold text or another
            // font measures the same as plain text, unlike Unity, which measures glyphs.
            foreach (var l in Lines(str, s.richText, s.fontSize * 0.5f, 0f)) w = Mathf.Max(w, l.Length * s.fontSize * 0.5f);
            return w;
        }
        public float GetPreferredHeight(string str, TextGenerationSettings s)
        {
            float wrap = s.horizontalOverflow == HorizontalWrapMode.Wrap ? s.generationExtents.x : 0f;
            return Lines(str, s.richText, s.fontSize * 0.5f, wrap).Count * s.fontSize * s.lineSpacing;
        }

        static readonly Regex s_Quad = new Regex(@"<quad( [^>]*)?>", RegexOptions.Compiled);
        internal static string StripTags(string s, bool richText) => s == null ? "" : richText ? s_Tags.Replace(s_Quad.Replace(s, "\u25A0\u25A0"), "") : s;

        // visible lines (tags removed when rich), broken by characters at width when width > 0
        internal static List<string> Lines(string s, bool richText, float charWidth, float width)
        {
            var res = new List<string>();
            int perLine = width > 0f && charWidth > 0f ? Mathf.Max(1, (int)(width / charWidth + 1e-4f)) : int.MaxValue;
            foreach (var raw in StripTags(s, richText).Replace("\r\n", "\n").Split('\n'))
            {
                if (raw.Length <= perLine) { res.Add(raw); continue; }
                for (int i = 0; i < raw.Length; i += perLine) res.Add(raw.Substring(i, Mathf.Min(perLine, raw.Length - i)));
            }
            return res;
        }
    }

    public partial class Font : Object
    {
        public Font() { }
        public Font(string name) { this.name = name; }
        public Material material { get; set; }
    }
}

namespace UnityEngine.UI
{
    public partial class Text : MaskableGraphic
    {
        [SerializeField] Font m_Font;
        [SerializeField] protected string m_Text = string.Empty;
        [SerializeField] int m_FontSize = 14;
        [SerializeField] FontStyle m_FontStyle;
        [SerializeField] bool m_RichText = true;
        [SerializeField] TextAnchor m_Alignment = TextAnchor.UpperLeft;
        [SerializeField] float m_LineSpacing = 1f;
        [SerializeField] HorizontalWrapMode m_HorizontalOverflow = HorizontalWrapMode.Wrap;
        [SerializeField] VerticalWrapMode m_VerticalOverflow = VerticalWrapMode.Truncate;

        protected Text() { }
        public virtual string text
        {
            get => m_Text;
            set
            {
                value ??= string.Empty;
                if (m_Text == value) return;
                m_Text = value; SetVerticesDirty(); SetLayoutDirty();
            }
        }
        public Font font { get => m_Font; set { if (m_Font == value) return; m_Font = value; SetAllDirty(); } }
        public int fontSize { get => m_FontSize; set { if (m_FontSize == value) return; m_FontSize = value; SetVerticesDirty(); SetLayoutDirty(); } }
        public FontStyle fontStyle { get => m_FontStyle; set { if (m_FontStyle == value) return; m_FontStyle = value; SetVerticesDirty(); SetLayoutDirty(); } }
        public bool supportRichText { get => m_RichText; set { if (m_RichText == value) return; m_RichText = value; SetVerticesDirty(); SetLayoutDirty(); } }
        /// <summary>
        /// Always the canvas scaleFactor. For a font that is not dynamic, Unity's Text uses the
        /// font's own size divided by fontSize instead.
        /// </summary>
        public float pixelsPerUnit => canvas != null ? canvas.scaleFactor : 1f;

        // metrics (see TextGenerator)
        public float characterWidth => m_FontSize * 0.5f;
        public float lineHeight => m_FontSize * m_LineSpacing;
        public TextGenerator cachedTextGeneratorForLayout { get; } = new TextGenerator();
        public TextGenerationSettings GetGenerationSettings(Vector2 extents) => new TextGenerationSettings
        {
            font = font, color = color, fontSize = m_FontSize, lineSpacing = m_LineSpacing, richText = m_RichText, scaleFactor = pixelsPerUnit,
            fontStyle = m_FontStyle, textAnchor = m_Alignment,
            horizontalOverflow = m_HorizontalOverflow, verticalOverflow = m_VerticalOverflow, generationExtents = extents,
            pivot = rectTransform != null ? rectTransform.pivot : new Vector2(0.5f, 0.5f),
        };

        protected override void OnPopulateMesh(VertexHelper toFill)
        {
            // Quads are built even when font is null, whereas Unity's Text builds no mesh without
            // a font.
            toFill.Clear();
            var r = GetPixelAdjustedRect();
            var lines = TextGenerator.Lines(text, m_RichText, characterWidth, m_HorizontalOverflow == HorizontalWrapMode.Wrap ? r.width : 0f);
            int a = (int)m_Alignment;
            float cw = characterWidth, lh = lineHeight, total = lines.Count * lh;
            float top = a < 3 ? r.yMax : a < 6 ? r.center.y + total * 0.5f : r.yMin + total;
            for (int li = 0; li < lines.Count; li++)
            {
                if (m_VerticalOverflow == VerticalWrapMode.Truncate && top - (li + 1) * lh < r.yMin - 1e-3f) break;
                string l = lines[li];
                float w = l.Length * cw;
                float x = a % 3 == 0 ? r.xMin : a % 3 == 1 ? r.center.x - w * 0.5f : r.xMax - w;
                float y = top - (li + 1) * lh;
                for (int i = 0; i < l.Length; i++)
                    if (!char.IsWhiteSpace(l[i])) AddQuad(toFill, new Rect(x + i * cw, y, cw, lh), color, new Vector4(0, 0, 1, 1));
            }
        }
    }
}
