using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Text with a style id, shadow, outline and gradient drawn into its own mesh. Texts set through
/// it are first passed through getValueFunc.
/// </summary>
public class TText : Text
{
    /// <summary>
    /// Turns a text's key into the shown value; null shows texts as given.
    /// </summary>
    public static Func<string, string> getValueFunc;

    /// <summary>
    /// The TTextStyleManager style id last applied.
    /// </summary>
    public int fontStyleID;

    public Font sdfFont;

    public bool isShadow;
    public Vector2 shadowDistance = new Vector2(1, -1);
    public Color shadowColor = new Color(0, 0, 0, 0.5f);

    public bool isOutLine;
    public Vector2 outLineDistance = new Vector2(1, -1);
    public Color outLineColor = Color.black;

    public TTextColorType colorType;
    public Color gradientTopColor = Color.white;
    public Color gradientBottomColor = Color.black;

    static List<UIVertex> verts = new List<UIVertex>();
    static List<UIVertex> output = new List<UIVertex>();

    public override string text
    {
        get { return base.text; }
        set { base.text = (getValueFunc != null && value != null) ? getValueFunc(value) : value; }
    }

    protected override void OnPopulateMesh(VertexHelper toFill)
    {
        base.OnPopulateMesh(toFill);
        if (colorType != TTextColorType.Gradient && !isShadow && !isOutLine)
        {
            return;
        }
        verts.Clear();
        output.Clear();
        toFill.GetUIVertexStream(verts);
        if (colorType == TTextColorType.Gradient)
        {
            ApplyGradient();
        }
        // Copies are added first so they are drawn behind the letters: shadow, then outline.
        if (isShadow)
        {
            AddCopy(shadowColor, shadowDistance.x, shadowDistance.y);
        }
        if (isOutLine)
        {
            float x = outLineDistance.x, y = outLineDistance.y;
            AddCopy(outLineColor, x, y);
            AddCopy(outLineColor, x, -y);
            AddCopy(outLineColor, -x, y);
            AddCopy(outLineColor, -x, -y);
        }
        output.AddRange(verts);
        toFill.Clear();
        toFill.AddUIVertexTriangleStream(output);
    }

    /// <summary>
    /// Tints each vertex from the bottom colour to the top colour by its height in the text.
    /// </summary>
    void ApplyGradient()
    {
        float min = float.MaxValue, max = float.MinValue;
        for (int i = 0; i < verts.Count; i++)
        {
            min = Mathf.Min(min, verts[i].position.y);
            max = Mathf.Max(max, verts[i].position.y);
        }
        for (int i = 0; i < verts.Count; i++)
        {
            UIVertex v = verts[i];
            float t = max > min ? (v.position.y - min) / (max - min) : 1;
            v.color = Color.Lerp(gradientBottomColor, gradientTopColor, t) * (Color)v.color;
            verts[i] = v;
        }
    }

    /// <summary>
    /// Adds the letters again, moved by (x, y), in colour c with the letters' alpha applied.
    /// </summary>
    void AddCopy(Color c, float x, float y)
    {
        for (int i = 0; i < verts.Count; i++)
        {
            UIVertex v = verts[i];
            v.position += new Vector3(x, y, 0);
            Color vc = c;
            vc.a *= ((Color)verts[i].color).a;
            v.color = vc;
            output.Add(v);
        }
    }
}
