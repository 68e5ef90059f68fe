// Images, masks and grey: sprites by name, TPixelMask's shared materials, grey and outline, puzzle UVs, the guide mask.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ImageMaskTests : World
{
    /// <summary>
    /// Registers a one-sprite atlas under "atlas_"+name, which is the key TImage.spriteName = name
    /// is expected to resolve through.
    /// </summary>
    static Sprite AtlasSprite(string name, int w, int h, Vector2 pivot)
    {
        var atlas = ScriptableObject.CreateInstance<Atlas>();
        atlas.sprites.Add(Sprite.Create(new Texture2D(w, h) { name = name }, new Rect(0, 0, w, h), pivot));
        Resources.Register("atlas_" + name, atlas);
        return atlas.sprites[0];
    }

    static T Ui<T>(Transform parent, float w = 100, float h = 100) where T : Component
    {
        // The RectTransform is added when the object is created so sizeDelta can be set at once;
        // SetParent with false keeps local values.
        var go = new GameObject(typeof(T).Name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        ((RectTransform)go.transform).sizeDelta = new Vector2(w, h);
        return go.AddComponent<T>();
    }

    [Fact]
    public void Images_SpriteLoadsByNameThenDeferredSizeAndPivotRun()
    {
        var hero = AtlasSprite("hero", 100, 50, new Vector2(0.25f, 0.5f));
        var img = Ui<TImage>(null);
        // The same name is set twice, and SetNativeSize and SetPivot are called before the sprite
        // is in place; the image stays disabled until frames run, then takes the sprite's 100x50
        // size and (0.25, 0.5) pivot.
        img.spriteName = "hero";
        img.spriteName = "hero";
        img.SetNativeSize();
        img.SetPivot();
        Assert.False(img.enabled);
        Frames(2);

        Assert.Same(hero, img.sprite);
        Assert.True(img.enabled);
        Assert.Equal(new Vector2(100, 50), img.rectTransform.sizeDelta);
        Assert.Equal(new Vector2(0.25f, 0.5f), img.rectTransform.pivot);
    }

    [Fact]
    public void TImage_RatioFitsBoxMissingAndNullStayHidden()
    {
        AtlasSprite("wide", 200, 100, Vector2.zero);
        var img = Ui<TImage>(null);
        img.spriteName = "wide";
        // For a 200x100 sprite in a 100x100 box the scale is min(100/200, 100/100) = 0.5, which
        // gives 100x50.
        img.SetRatioSize(100, 100);
        Frames(2);
        Assert.Equal(new Vector2(100, 50), img.rectTransform.sizeDelta);

        // A missing name keeps the image hidden, and so does switching to "wide" and then null
        // before any frame runs.
        img.spriteName = "missing";
        Frames(2);
        img.spriteName = "missing";
        Assert.False(img.enabled);
        img.spriteName = "wide";
        img.spriteName = null;
        Frames(2);
        Assert.False(img.enabled);
    }

    [Fact]
    public void PixelMask_ChildrenShareACountedMaterialFedWithRects()
    {
        // A 200x100 mask with a centred pivot spans x from -100 to 100 and y from -50 to 50, which
        // is the (-100, -50, 200, 100) expected in _InnerRect.
        var mask = Ui<TPixelMask>(null, 200, 100);
        mask.texture = new Texture2D(8, 8);
        var a = Ui<TXImage>(mask.transform);
        var b = Ui<TRawImage>(mask.transform);
        var mr = new GameObject("mesh").AddComponent<MeshRenderer>();
        mr.sharedMaterial = new Material(Shader.Find("Unlit")) { mainTexture = mask.texture };
        mr.transform.SetParent(mask.transform);
        mr.gameObject.AddComponent<TRendererMaskGroup>();
        Frames(1);

        // Both children share one material with _MASK enabled, while the mesh renderer gets its
        // own material that keeps the mask texture as its main texture.
        var mat = a.material;
        Assert.Same(mat, b.material);
        Assert.True(mat.IsKeywordEnabled("_MASK"));
        Assert.Same(mask.texture, mat.GetTexture("_ClipTex"));
        Assert.Equal(new Vector4(-100, -50, 200, 100), mat.GetVector("_InnerRect"));
        Assert.NotSame(mat, mr.sharedMaterial);
        Assert.Same(mask.texture, mr.sharedMaterial.mainTexture);

        // Once a is gone the shared material survives and is refreshed, so the zeroed _InnerRect
        // gets its 200 width back; after b is gone nothing uses it and Unity's == null reports it
        // destroyed.
        Object.Destroy(a.gameObject);
        mat.SetVector("_InnerRect", Vector4.zero);
        Frames(2);
        Assert.Equal(200, mat.GetVector("_InnerRect").z);
        Object.Destroy(b.gameObject);
        Frames(2);
        Assert.True(mat == null);
    }

    [Fact]
    public void PixelMask_NestedRectsFadeKeywordGreyReRegistersAndRaycast()
    {
        // inner is 100 wide and centred at x = 80, so it spans 30 to 130; the outer mask ends at
        // 100, which clips it to Rect(30, -50, 70, 100), while _WorldRect holds the outer rect.
        var outer = Ui<TPixelMask>(null, 200, 100);
        var inner = Ui<TPixelMask>(outer.transform);
        inner.fade = new Vector4(0.1f, 0, 0, 0);
        inner.rectTransform.anchoredPosition = new Vector2(80, 0);
        var img = Ui<TXImage>(inner.transform);
        Frames(1);
        var mat = img.material;
        Assert.True(mat.IsKeywordEnabled("_MASK_FADE"));
        Assert.Equal(new Vector4(-100, -50, 200, 100), mat.GetVector("_WorldRect"));
        Assert.Equal(new Rect(30, -50, 70, 100), inner.GetRect());

        // ChangeGray swaps in a new material, freeing the old one, and the new material keeps the
        // fade keyword and the 0.1 fade value alongside _GRAY.
        img.ChangeGray(1);
        Frames(2);
        Assert.True(mat == null);
        Assert.True(img.material.IsKeywordEnabled("_GRAY") && img.material.IsKeywordEnabled("_MASK_FADE"));
        Assert.Equal(0.1f, img.material.GetVector("_Fade").x);

        // 125 lies inside inner's own 30 to 130 span and 135 lies outside it; once the mask is
        // disabled, every point is accepted.
        Assert.True(inner.IsRaycastLocationValid(new Vector2(125, 0), null));
        Assert.False(inner.IsRaycastLocationValid(new Vector2(135, 0), null));
        inner.enabled = false;
        Assert.True(inner.IsRaycastLocationValid(new Vector2(135, 0), null));
    }

    [Fact]
    public void Grey_PanelSwitchesMaterialsAndSelectablesOutlineRestores()
    {
        // The panel is inactive while it is set up; the null entry in images is part of the input
        // and must be tolerated.
        var panel = new GameObject("panel", typeof(RectTransform));
        panel.SetActive(false);
        var gray = panel.AddComponent<UPanelGray>();
        var icon = Ui<TXImage>(panel.transform);
        icon.color = new Color(1, 0, 0, 1);
        var swap = Ui<TXImage>(panel.transform);
        var btn = swap.gameObject.AddComponent<TButton>();
        btn.transition = Selectable.Transition.SpriteSwap;
        gray.images = new List<Graphic> { icon, null, swap };
        gray.selectables = new List<Selectable> { btn };
        gray.isGray = true;
        panel.SetActive(true);
        Frames(1);
        // After activation with isGray set, the plain icon turns grey, the sprite-swap button's
        // graphic keeps the default material, and the button stops being interactable.
        Assert.True(icon.material.IsKeywordEnabled("_GRAY"));
        Assert.Same(TEffectUtils.DefaultGraphicMaterial, swap.material);
        Assert.False(btn.interactable);

        gray.UpdateGraphics();
        // The outline swaps the icon's colour for OutlineColor and enables _OUTLINE; turning it
        // off restores red, the default material and interactability.
        gray.SetOutline(true);
        Assert.Equal(gray.OutlineColor, icon.color);
        Assert.True(icon.material.IsKeywordEnabled("_OUTLINE"));
        gray.SetOutline(false);
        Assert.Equal(new Color(1, 0, 0, 1), icon.color);
        Assert.Same(TEffectUtils.DefaultGraphicMaterial, icon.material);
        Assert.True(btn.interactable);

        var mr = new GameObject("cube").AddComponent<MeshRenderer>();
        var shared = mr.sharedMaterial = new Material(Shader.Find("Unlit"));
        // U3DGray is expected to grey a copy: the renderer gets a new sharedMaterial, and the
        // material it had before stays unchanged.
        mr.gameObject.AddComponent<U3DGray>().SetGray(true);
        Assert.True(mr.sharedMaterial.IsKeywordEnabled("_GRAY"));
        Assert.False(shared.IsKeywordEnabled("_GRAY"));
    }

    [Fact]
    public void Puzzle_PiecesGetSourceAndUvOffsets()
    {
        var comp = Ui<PuzzleComponent>(null, 400, 200);
        comp.o_image = Ui<TImage>(comp.transform, 400, 200);
        comp.o_image.sprite = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero);
        comp.o_image.rectTransform.anchoredPosition = new Vector2(20, 0);
        var a = Ui<PuzzleImage>(comp.transform, 100, 50);
        a.rectTransform.anchoredPosition = new Vector2(100, 50);
        var b = Ui<PuzzleImage>(comp.transform, 200, 100);
        b.gameObject.SetActive(false);
        // Piece a (100x50 at (100, 50)) in the 400x200 area with the source at x = 20 gives
        // (100-20)/400 = 0.2, 50/200 = 0.25 and scale 400/100 = 4, 200/50 = 4; inactive piece b
        // (200x100 at the origin) gives -20/400 = -0.05, 0 and scale 2, 2.
        comp.Fill();

        Assert.Equal(new Vector4(0.2f, 0.25f, 4, 4), a.material.GetVector("_UVOffset"));
        Assert.Equal(new Vector4(-0.05f, 0, 2, 2), b.material.GetVector("_UVOffset"));
        Assert.Same(comp.o_image.sprite.texture, b.material.GetTexture("_PuzzleTex"));
    }

    [Fact]
    public void ScreenMask_ShowOpensHoleAtPointAndButtonFinishes()
    {
        var canvas = new GameObject("canvas", typeof(RectTransform), typeof(Canvas));
        var go = new GameObject("guide", typeof(RectTransform));
        go.transform.SetParent(canvas.transform);
        go.SetActive(false);
        var mask = go.AddComponent<ScreenMask>();
        go.AddComponent<ShaderAnimation>().shaderName = "width";
        mask.maskBtn = Ui<TButton>(go.transform);
        int done = 0;
        // Show activates the guide, clears the colour, moves the button to the point and passes
        // the point to the shader as posX and posY.
        mask.Show(new Vector3(300, 500, 0), 50, true, () => done++);

        Assert.True(go.activeSelf);
        Assert.Equal(Color.clear, mask.color);
        Assert.Equal(new Vector3(300, 500, 0), mask.maskBtn.transform.localPosition);
        Assert.Equal(300, mask.material.GetFloat("posX"));
        Assert.Equal(500, mask.material.GetFloat("posY"));
        // A click on the mask itself, not on the button, flashes the colour to alpha 0.7, and
        // after 60 frames it has faded back to clear.
        mask.OnPointerClick(new PointerEventData(EventSystem.current));
        Assert.Equal(0.7f, mask.color.a, 3);
        Frames(60);
        // The expected width scales the radius by the smaller ratio: 1080/750 = 1.44 and 1920/1344
        // ≈ 1.4286, so 50 becomes about 71.43.
        Assert.Equal(50 * Mathf.Min(1080 / 750f, 1920 / 1344f), mask.material.GetFloat("width"), 3);
        Assert.Equal(Color.clear, mask.color);
        // Clicking the button calls the callback once and hides the guide.
        mask.maskBtn.OnPointerClick(new PointerEventData(EventSystem.current));
        Assert.Equal(1, done);
        Assert.False(go.activeSelf);
        // Shown with false and no callback, the width is already set to 60 × 1.4286 ≈ 85.71 before
        // any frame runs.
        mask.Show(Vector3.zero, 60, false, null);
        Assert.Equal(60 * Mathf.Min(1080 / 750f, 1920 / 1344f), mask.material.GetFloat("width"), 3);
    }
}
