/*
 * A raw image that draws nothing itself and instead feeds its texture and clipping data into the
 * materials of the graphics beneath it. Controllers register a material with HandleMat and release
 * it with RemoveMat, and materials are shared by id with a count. Every LateUpdate, UpdateRect
 * writes the transform, the world clip rect, the inner rect and the fade values into each
 * registered material. Nested masks intersect their rects through GetRect.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.Assertions;
using SLua;

/// <summary>
/// 基于遮罩属性的TRawImage
/// </summary>
public class TPixelMask : TRawImage, ICanvasRaycastFilter
{
    [TooltipAttribute("上下左右的fade距离,0-1")]
    public Vector4 fade = new Vector4(0,0,0,0);

    public Vector4 fadePower = new Vector4(0, 0, 0, 0);

    /// <summary>
    /// Keyed by GUIMaterialData.id; count is the number of HandleMat calls not yet matched by
    /// RemoveMat.
    /// </summary>
    Dictionary<string, MaterialData> managedMaterials = new Dictionary<string, MaterialData>();

    public bool showMaskGraphic = true;

    bool use3DMask=false;

    class MaterialData
    {
        public Material mat;
        public int count;
    }

    Vector3[] buffer = new Vector3[4];

    protected override void OnPopulateMesh(VertexHelper toFill)
    {
        base.OnPopulateMesh(toFill);
        // The mesh is cleared so the mask adds no geometry; only its texture and rect are used.
        toFill.Clear();
    }

    //use for child
    public Rect GetRect()
    {
        // GetWorldCorners puts bottom-left first and top-right third. With an outer mask the rects
        // intersect, so own x 0 to 100 inside an outer 50 to 200 gives 50 to 100.
        rectTransform.GetWorldCorners(buffer);

        var rect = new Rect(buffer[0].x, buffer[0].y, buffer[2].x - buffer[0].x, buffer[2].y - buffer[0].y);

        if (ctrl.mask != null)
        {
            var parentRect = ctrl.mask.GetRect();

            rect.xMin = Mathf.Max(parentRect.xMin, rect.xMin);
            rect.xMax = Mathf.Min(parentRect.xMax, rect.xMax);
            rect.yMin = Mathf.Max(parentRect.yMin, rect.yMin);
            rect.yMax = Mathf.Min(parentRect.yMax, rect.yMax);
        }

        return rect;
    }

    /// <summary>
    /// 记录材质依赖的遮罩
    /// </summary>
    /// <param name="matData"></param>
    public void HandleMat(GUIMaterialData matData)
    {
        if (matData==null)
        {
            return;
        }

        var mat = matData.mat;
        string key = matData.id;

        // Only the first registration of an id sets up the material; later ones just raise the
        // count.
        if (!managedMaterials.ContainsKey(key))
        {
            mat.SetTexture(ShaderNameIDCache.GetID("_ClipTex"), texture);

            if (use3DMask)
            {
                mat.EnableKeyword("_USE_3DMASK");
                mat.DisableKeyword("_MASK");
                mat.DisableKeyword("_MASK_FADE");
            }
            else if (fade != Vector4.zero)
            {
                mat.EnableKeyword("_MASK_FADE");
                mat.DisableKeyword("_MASK");
                mat.DisableKeyword("_USE_3DMASK");
            }
            else
            {
                mat.DisableKeyword("_USE_3DMASK");
                mat.DisableKeyword("_MASK_FADE");
            }

            var data = new MaterialData();
            data.mat = mat;
            data.count = 1;
            managedMaterials.Add(key, data);
            transform.hasChanged = true; // 触发LateUpdate二次更新，因为costum mat的属性需要对应update值

            return;
        }

        managedMaterials[key].count++;
    }

    public void RemoveMat(GUIMaterialData matData)
    {
        if (matData==null)
        {
            return;
        }

        var key = matData.id;
        if (!managedMaterials.ContainsKey(key))
        {
            return;
        }

        managedMaterials[key].count--;

        // At zero the entry is dropped, so UpdateRect stops writing to that material; unknown ids
        // are ignored.
        if (managedMaterials[key].count == 0)
        {
            managedMaterials.Remove(key);
        }
    }

    void UpdateRect()
    {
        // Without an outer mask this rect is wide enough to clip nothing.
        Rect worldRect = Rect.MinMaxRect(-10000000.0f, -10000000.0f, 10000000.0f, 10000000.0f);
        if (ctrl.mask != null)
        {
            worldRect = ctrl.mask.GetRect();
        }

        var worldRectVector = new Vector4(worldRect.xMin, worldRect.yMin, worldRect.width, worldRect.height);

        var rect = rectTransform.rect;

        var innerRectVector = new Vector4(rect.xMin, rect.yMin, rect.width, rect.height);

        foreach (var item in managedMaterials)
        {
            // A destroyed material compares equal to null and is skipped.
            if (item.Value.mat != null)
            {
                item.Value.mat.SetMatrix("_clipMatrix", transform.worldToLocalMatrix);
                item.Value.mat.SetVector(ShaderNameIDCache.GetID("_WorldRect"), worldRectVector);
                item.Value.mat.SetVector(ShaderNameIDCache.GetID("_InnerRect"), innerRectVector);
                item.Value.mat.SetVector(ShaderNameIDCache.GetID("_Fade"), fade);
                item.Value.mat.SetVector(ShaderNameIDCache.GetID("_FadePower"), fadePower);
            }
        }
    }

    void LateUpdate()
    {
        UpdateRect();
    }

    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        // A mask that is inactive or disabled returns true and blocks no raycasts; an active one
        // accepts only screen points inside its rect.
        if (!isActiveAndEnabled)
        {
            return true;
        }

        return RectTransformUtility.RectangleContainsScreenPoint(rectTransform, sp, eventCamera);
    }
}
