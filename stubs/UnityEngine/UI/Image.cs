// Stand-in for the Unity engine (UnityEngine.UI.Image, RawImage): sprite or texture, native size, one quad of mesh.
namespace UnityEngine.UI
{
    public partial class Image : MaskableGraphic
    {
        [SerializeField] Sprite m_Sprite;
        Sprite m_OverrideSprite;

        protected Image() { }
        public Sprite sprite
        {
            get => m_Sprite;
            set { if (m_Sprite == value) return; m_Sprite = value; SetAllDirty(); }
        }
        public Sprite overrideSprite
        {
            get => m_OverrideSprite != null ? m_OverrideSprite : sprite;
            set { if (m_OverrideSprite == value) return; m_OverrideSprite = value; SetAllDirty(); }
        }
        public float pixelsPerUnit => (overrideSprite != null ? overrideSprite.pixelsPerUnit : 100f) / (canvas != null ? canvas.referencePixelsPerUnit : 100f);
        public override void SetNativeSize()
        {
            var s = overrideSprite;
            if (s == null) return;
            var rt = rectTransform;
            rt.anchorMax = rt.anchorMin;
            rt.sizeDelta = new Vector2(s.rect.width / pixelsPerUnit, s.rect.height / pixelsPerUnit);
            SetAllDirty();
        }

        protected override void OnPopulateMesh(VertexHelper toFill)
        {
            var s = overrideSprite;
            if (s == null) { base.OnPopulateMesh(toFill); return; }
            toFill.Clear();
            var t = s.texture; var tr = s.rect;
            var uv = t != null && t.width > 0 && t.height > 0 ? new Vector4(tr.xMin / t.width, tr.yMin / t.height, tr.xMax / t.width, tr.yMax / t.height) : new Vector4(0, 0, 1, 1);
            // Always one quad over the whole rect. Unity's Image can also draw sliced, tiled or
            // filled sprites, keep the aspect ratio and respect sprite padding.
            AddQuad(toFill, GetPixelAdjustedRect(), color, uv);
        }
    }

    public partial class RawImage : MaskableGraphic
    {
        [SerializeField] Texture m_Texture;
        [SerializeField] Rect m_UVRect = new Rect(0f, 0f, 1f, 1f);

        protected RawImage() { }
        public Texture texture
        {
            get => m_Texture;
            set { if (m_Texture == value) return; m_Texture = value; SetVerticesDirty(); SetMaterialDirty(); }
        }
        public Rect uvRect { get => m_UVRect; set { if (m_UVRect == value) return; m_UVRect = value; SetVerticesDirty(); } }
        public override Texture mainTexture
        {
            get
            {
                if (m_Texture != null) return m_Texture;
                return material != null && material.mainTexture != null ? material.mainTexture : Texture2D.whiteTexture;
            }
        }

        public override void SetNativeSize()
        {
            var t = mainTexture;
            if (t == null) return;
            var rt = rectTransform;
            rt.anchorMax = rt.anchorMin;
            // Not rounded, so a uvRect width of 0.5 on a 101-pixel texture gives 50.5 here. Unity
            // rounds each side to a whole number.
            rt.sizeDelta = new Vector2(t.width * uvRect.width, t.height * uvRect.height);
        }

        protected override void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
            var u = m_UVRect;
            AddQuad(vh, GetPixelAdjustedRect(), color, new Vector4(u.xMin, u.yMin, u.xMax, u.yMax));
        }
    }
}
