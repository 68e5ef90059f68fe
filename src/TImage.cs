/*
 * Shows a sprite that is loaded asynchronously by name through Loader. Assigning spriteName
 * releases the asset held for the previous name, then requests the new one while the component
 * stays disabled. curUsing holds the name of the current request, and each callback compares the
 * name it captured against it, so a result that arrives after the name has changed is ignored.
 * SetNativeSize, SetPivot and SetRatioSize calls made while the component is disabled are recorded
 * in flags and replayed by AfterLoad after each later load. OnDestroy releases whatever asset is
 * still held.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
/// <summary>
/// Image
/// </summary>
[SLua.CustomLuaClass]
public class TImage : TXImage
{
    private string _spriteName;

    /// <summary>
    /// Name of the asset currently requested or held, or null when nothing needs releasing.
    /// </summary>
    string curUsing;
    /// <summary>
    /// Set once a name has been assigned; from then on a missing sprite draws nothing instead of
    /// the base graphic.
    /// </summary>
    bool isDynamic = false;
    // Set from StartLoad until the current name's sprite arrives; a failed load leaves it set.
    bool loading = false;
    /// <summary>
    /// These flags are never cleared, so every later load repeats the same adjustment.
    /// </summary>
    bool checkNativeSize = false;
    bool checkPivot = false;
    bool checkRatioSize = false;
    /// <summary>
    /// Box remembered by SetRatioSize for replay after the sprite arrives.
    /// </summary>
    float crsWidth;
    float crsHeight;

    public string spriteName
    {
        set
        {
            // A null name hides the image. Setting the same name again shows it only once its sprite
            // has arrived.
            enabled = value != null && !loading;
            if (value != _spriteName) {
                isDynamic = true;
                _spriteName = value;
                // Releasing before StartLoad matters when the value is null: curUsing becomes
                // null, so a callback still pending for the old name fails its check and is
                // ignored.
                UnLoad();
                if (value != null) {
                    StartLoad();
                }
            }
        }
        get
        {
            return _spriteName;
        }
    }

    public static void ClearCache()
    {
    }

    void UnLoad()
    {       
        // Assets are released only in play mode, and only when a load is still tracked.
        if (Application.isPlaying) {
            if (curUsing != null) {
                Loader.UnLoadAssetWithName(curUsing);
                curUsing = null;
            }
        }
    }

    void StartLoad()
    {
        curUsing = spriteName;
        enabled = false;
        loading = true;
        // Captured copy of the requested name, compared against curUsing in both callbacks.
        var loaded = curUsing;

        Loader.LoadAsset(curUsing, (UnityEngine.Object obj) =>
        {
            // The name changed while this load was in flight, so this result is dropped.
            if (loaded != curUsing)
            {
                return;
            }
            // Unity's null check is true here once the component has been destroyed, so the asset
            // that just arrived is released instead of being shown.
            if (this == null || this.gameObject == null)
            {
                UnLoad();
                return;
            }

            sprite = (Sprite)obj;
            if (sprite != null)
            {
                // Carries the sprite's split alpha texture over, so images with a separate alpha
                // map render correctly.
                alphaTex = sprite.associatedAlphaSplitTexture;
            }
            this.enabled = true;
            loading = false;

            AfterLoad();
        }, () =>
        {
            Debug.Log("!!!!");
            // Only a failure for the current name clears curUsing, so UnLoad will not try to
            // release an asset that never loaded.
            if (loaded == curUsing)
            {
                curUsing = null;
                Debug.LogError("Could not find the sprite " + spriteName);
            }
        }, typeof(Sprite));
    }

    void AfterLoad() {
        if (checkNativeSize) {
            SetNativeSize();
        }
        if (checkPivot) {
            SetPivot();
        }
        if (checkRatioSize) {
            SetRatioSize(crsWidth, crsHeight);
        }
    }

    public override void SetNativeSize()
    {
        // A disabled component means the sprite has not arrived yet, so the request is deferred to
        // AfterLoad.
        if (!enabled) {
            checkNativeSize = true;
            return;
        }
        base.SetNativeSize();
    }

    public void SetPivot() {
        if (!enabled) {
            checkPivot = true;
            return;
        }
        if (sprite != null) {
            // The sprite's pivot is in pixels, and dividing by the rect size normalizes it; pivot
            // (32,16) on a 64x64 sprite gives (0.5,0.25).
            var pivot = sprite.pivot;
            pivot.x /= sprite.rect.width;
            pivot.y /= sprite.rect.height;
            rectTransform.pivot = pivot;
        }
    }

    //按显示比例缩放图片
    public void SetRatioSize(float width, float height) {
        if (!enabled) {
            checkRatioSize = true;
            crsWidth = width;
            crsHeight = height;
            return;
        }
        var spr = sprite;
        var rect = transform as RectTransform;
        if (spr != null)
        {
            float sprWidth = spr.rect.width;
            float sprHeight = spr.rect.height;
            // Uniform fit inside the box: for a 200x100 box and a 400x100 sprite, ratio = min(0.5,
            // 1) = 0.5, giving a size of 200x50.
            float ratio = Mathf.Min(width / sprWidth, height / sprHeight);
            rect.sizeDelta = new Vector2(sprWidth * ratio, sprHeight * ratio);
        }
        else
        {
            // With no sprite, the box size is used as it is.
            rect.sizeDelta = new Vector2(width, height);
        }
    }

    protected override void OnPopulateMesh(VertexHelper toFill)
    {
        // Clears the mesh while a named sprite is missing, so nothing is drawn during loading or
        // after a failed load.
        if (isDynamic && sprite == null) {
            toFill.Clear();
            return;
        }
        base.OnPopulateMesh(toFill);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        UnLoad();
    }
   
}
