/*
 * A color preset that copies its color type, flat color and gradient colors onto a TText.
 */
using UnityEngine;

/// <summary>
/// 颜色风格
/// </summary>
public class TTextStyleColor : MonoBehaviour
{
	public TTextColorType colorType;
	public Color color=Color.white;
	public Color gradientTopColor = Color.white;
	public Color gradientBottomColor = Color.black;
	public void ApplyStyle(TText t)
    {
        t.colorType = colorType;
        t.color = color;
        t.gradientTopColor = gradientTopColor;
        t.gradientBottomColor = gradientBottomColor;
    }
}
