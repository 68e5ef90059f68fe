/*
 * A TText used as a preset; ApplyStyle copies its shadow, outline, font and size settings, but not
 * its colors, onto another TText.
 */
using UnityEngine;

/// <summary>
/// 文本风格
/// </summary>
public class TTextStyle : TText
{
	public bool isApplyColor;

	public virtual void ApplyStyle(TText t)
	{
		t.isShadow = isShadow;
		t.shadowDistance = shadowDistance;
		t.shadowColor = shadowColor;
		t.isOutLine = isOutLine;
		t.outLineDistance = outLineDistance;
		t.outLineColor = outLineColor;
		t.font = font;
        t.sdfFont = sdfFont;
        t.fontStyle = fontStyle;
		t.fontSize = fontSize;
    }
}
