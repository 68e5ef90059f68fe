// Text effects: the typewriter, the version label, emoji escapes and text measuring.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TextEffectTests : World
{
    /// <summary>
    /// At 8 characters per second one step of 0.125 reveals one character.
    /// </summary>
    const float Step = 0.125f;

    static TypewriterEffect Typewriter(string text, int charsPerSecond, out TText label)
    {
        var go = new GameObject("label");
        label = go.AddComponent<TText>();
        var effect = go.AddComponent<TypewriterEffect>();
        effect.charsPerSecond = charsPerSecond;
        effect.SetFullText(text);
        return effect;
    }

    [Fact]
    public void TextEffects_TypewriterTypesAtItsRateWithoutCuttingTags()
    {
        // Tags count as no characters, and partial text gets its open tag closed: the third step
        // shows "c" inside the colour tag. onFinish runs once at the end, and the effect goes
        // inactive.
        var effect = Typewriter("ab<color=#f00>cd</color>e", 8, out var label);
        int finished = 0;
        effect.onFinish = () => finished++;
        var seen = new List<string>();
        for (int i = 0; i < 5; i++)
        {
            EngineHost.Step(Step);
            seen.Add(label.text);
        }

        Assert.Equal(new[] { "a", "ab", "ab<color=#f00>c</color>", "ab<color=#f00>cd</color>", "ab<color=#f00>cd</color>e" }, seen);
        Assert.Equal(1, finished);
        Assert.False(effect.isActive);
        // At 100 per second, two steps cover all four visible characters.
        Typewriter("<b>Hi</b><i>yo</i>", 100, out label);
        Frames(2, Step);
        Assert.Equal("<b>Hi</b><i>yo</i>", label.text);
        // "<3" is not a tag, so "<" is typed as a character and three steps show "I <".
        Typewriter("I <3 you", 8, out label);
        Frames(3, Step);
        Assert.Equal("I <", label.text);
        // ResetToBeginning starts again from empty, so one step shows "x".
        Typewriter("xy", 8, out label).ResetToBeginning();
        Frames(1, Step);
        Assert.Equal("x", label.text);
    }

    [Fact]
    public void TextEffects_FinishSpeedsUpOnlyMidRunAndPlainTextTypesTags()
    {
        // At 2 per second a 0.125 step is a quarter of a character; with rich text off, tag
        // characters are typed like any other.
        var effect = Typewriter("<b>cdefghijklmnopqrst", 2, out var label);
        label.supportRichText = false;
        int finished = 0;
        effect.onFinish = () => finished++;
        // Finish before the first step does not complete the text: one step later only "<" shows
        // and onFinish has not run.
        effect.Finish();
        Frames(1, Step);
        Assert.Equal("<", label.text);
        Assert.Equal(0, finished);

        // Finish mid-run speeds typing up. Six steps would give only 1.5 characters at 2 per
        // second, yet all 21 show, and onFinish runs once.
        effect.Finish();
        Assert.Equal(0, finished);
        Frames(6, Step);
        Assert.Equal("<b>cdefghijklmnopqrst", label.text);
        Assert.Equal(1, finished);
        // Finish after the end does not run onFinish again, and ResetToBeginning types from the
        // first character.
        effect.Finish();
        Assert.Equal(1, finished);
        effect.ResetToBeginning();
        Frames(1, Step);
        Assert.Equal("<", label.text);
    }

    [Fact]
    public void TextEffects_VersionLabelAddsTheBuildNumber()
    {
        TText Label()
        {
            var shower = new GameObject("version").AddComponent<ShowVersionText>();
            shower.label = shower.gameObject.AddComponent<TText>();
            Frames(1);
            return shower.label;
        }
        // With no AppConfig the label reads v1.0.1. With version 1.2.345 the last part is appended
        // in parentheses. instance is cleared afterwards so later tests see none.
        AppConfig.instance = null;
        Assert.Equal("v1.0.1", Label().text);
        AppConfig.instance = ScriptableObject.CreateInstance<AppConfig>();
        AppConfig.instance.version = "1.2.345";
        var text = Label().text;
        AppConfig.instance = null;
        Assert.Equal("v1.0.1(345)", text);
    }

    /// <summary>
    /// Each emoji sequence becomes one escape of lowercase hex code points joined by '-'. Skin
    /// tones and ZWJ-joined people stay in one escape; regional indicators pair into one escape per
    /// flag.
    /// </summary>
    [Theory]
    [InlineData("hi \U0001F600!", "hi [e:1f600]!")]
    [InlineData("\U0001F600\U0001F600", "[e:1f600][e:1f600]")]
    [InlineData("\U0001F44D\U0001F3FD ok", "[e:1f44d-1f3fd] ok")]
    [InlineData("\U0001F468\u200D\U0001F469\u200D\U0001F467", "[e:1f468-200d-1f469-200d-1f467]")]
    [InlineData("\U0001F1E8\U0001F1F3\U0001F1EF\U0001F1F5", "[e:1f1e8-1f1f3][e:1f1ef-1f1f5]")]
    [InlineData("plain", "plain")]
    public void TextEffects_EmojiSequencesBecomeOneEscapeEach(string text, string encoded)
    {
        Assert.Equal(encoded, EmojiDecoder.instance.EncodeEmoji(text));
        // ContainsEmoji is true exactly when encoding changed the text.
        Assert.Equal(text != encoded, EmojiDecoder.ContainsEmoji(text));
    }

    [Fact]
    public void TextEffects_RichTextMeasuresWrappedTextAndEmojiAsSquares()
    {
        var text = new GameObject("rich").AddComponent<EmojiRichText>();
        text.fontSize = 20;
        text.rectTransform.sizeDelta = new Vector2(100, 40);

        // The escape becomes a quad tag, and measuring counts it as a square, giving 40 × 20 at
        // font size 20.
        Assert.Equal("a<quad name=1f600 width=1 />b", EmojiDecoder.FinalFormatEmoji("a[e:1f600]b"));
        Assert.Equal(new Vector2(40, 20), text.GetTextSize("a[e:1f600]b", 0, 0));
        // Bold text wrapped at width 50 measures 50 × 60, and 21 plain letters in the 100-wide box
        // are 60 high.
        Assert.Equal(new Vector2(50, 60), text.GetTextSize("<b>abcdefghijkl</b>", 50, 0));
        Assert.Equal(60f, text.GetTextHeight("abcdefghijklmnopqrstu"));
    }
}
