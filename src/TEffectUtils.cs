using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The generated UI materials: one shared GUIMaterialData per distinct combination of alpha
/// texture, mask, grey, main texture, SDF and self mask, counting the objects that use it.
/// </summary>
public class TEffectUtils
{
    const string ShaderName = "UI/TGUIGraphic";

    static Dictionary<string, GUIMaterialData> materials = new Dictionary<string, GUIMaterialData>();

    static Material defaultMaterial;

    /// <summary>
    /// The shared material of graphics that need nothing special.
    /// </summary>
    public static Material DefaultGraphicMaterial
    {
        get
        {
            if (defaultMaterial == null)
            {
                defaultMaterial = new Material(Shader.Find(ShaderName));
                defaultMaterial.name = "TGUIGraphic";
            }
            return defaultMaterial;
        }
    }

    static string Key(Object o)
    {
        return o == null ? "0" : o.GetInstanceID().ToString();
    }

    static void SetKeyword(Material mat, string keyword, bool on)
    {
        if (on)
        {
            mat.EnableKeyword(keyword);
        }
        else
        {
            mat.DisableKeyword(keyword);
        }
    }

    /// <summary>
    /// Returns the shared material for this combination and counts obj as a user; null when there
    /// is nothing special (no alpha texture, mask, grey, SDF or self mask), meaning the default.
    /// gray: 0 or less normal, 1 grey, 2 outline.
    /// </summary>
    public static GUIMaterialData GetGraphicMaterial(GameObject obj, Texture2D alphaTex, TPixelMask mask, int gray, Texture mainTex, bool isSDF, Texture2D selfMask)
    {
        if (alphaTex == null && mask == null && gray <= 0 && !isSDF && selfMask == null)
        {
            return null;
        }
        gray = Mathf.Max(gray, 0);
        string id = string.Format("{0}_{1}_{2}_{3}_{4}_{5}", Key(alphaTex), Key(mask), gray, Key(mainTex), isSDF ? 1 : 0, Key(selfMask));

        GUIMaterialData data;
        // A material destroyed with its world (a scene reset) is made again.
        if (!materials.TryGetValue(id, out data) || data.mat == null)
        {
            var mat = new Material(Shader.Find(ShaderName));
            mat.name = "TGUIGraphic_" + id;
            if (mainTex != null)
            {
                mat.mainTexture = mainTex;
            }
            if (alphaTex != null)
            {
                mat.SetTexture(ShaderNameIDCache.GetID("_AlphaTex"), alphaTex);
            }
            if (selfMask != null)
            {
                mat.SetTexture(ShaderNameIDCache.GetID("_SelfMaskTex"), selfMask);
            }
            SetKeyword(mat, "_ALPHA_TEX", alphaTex != null);
            SetKeyword(mat, "_MASK", mask != null);
            SetKeyword(mat, "_GRAY", gray == 1);
            SetKeyword(mat, "_OUTLINE", gray == 2);
            SetKeyword(mat, "_SDF", isSDF);
            SetKeyword(mat, "_SELF_MASK", selfMask != null);

            data = new GUIMaterialData();
            data.id = id;
            data.mat = mat;
            materials[id] = data;
        }

        if (!data.children.Contains(obj))
        {
            data.children.Add(obj);
        }
        return data;
    }

    /// <summary>
    /// obj stops using data; the material is destroyed with its last user.
    /// </summary>
    public static void ClearMaterial(GameObject obj, GUIMaterialData data)
    {
        if (data == null)
        {
            return;
        }
        data.children.Remove(obj);
        if (data.children.Count > 0)
        {
            return;
        }
        GUIMaterialData cur;
        if (materials.TryGetValue(data.id, out cur) && cur == data)
        {
            materials.Remove(data.id);
        }
        if (data.mat != null)
        {
            Object.Destroy(data.mat);
        }
    }

    /// <summary>
    /// Sets each vertex's second uv to its place in obj's rect (0..1), where the shader samples the
    /// picture mask.
    /// </summary>
    public static void ApplyPicMask(GameObject obj, VertexHelper vh)
    {
        var rt = obj.transform as RectTransform;
        if (rt == null)
        {
            return;
        }
        Rect r = rt.rect;
        if (r.width <= 0 || r.height <= 0)
        {
            return;
        }
        UIVertex v = new UIVertex();
        for (int i = 0; i < vh.currentVertCount; i++)
        {
            vh.PopulateUIVertex(ref v, i);
            v.uv1 = new Vector2((v.position.x - r.xMin) / r.width, (v.position.y - r.yMin) / r.height);
            vh.SetUIVertex(v, i);
        }
    }
}
