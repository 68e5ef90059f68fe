// Stand-in for the Unity engine (UnityEngine.UI.Graphic, MaskableGraphic, VertexHelper, UIVertex): dirty graphics are
// rebuilt once a frame by EngineHost (RebuildGraphics) through OnPopulateMesh; the result is kept for hosts in
// builtVertices / builtIndices / builtMaterial.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract partial class Graphic : UIBehaviour
    {
        static Material s_DefaultUI;
        internal static readonly List<Graphic> s_Dirty = new List<Graphic>();

        [SerializeField] protected Material m_Material;
        [SerializeField] Color m_Color = Color.white;
        [SerializeField] bool m_RaycastTarget = true;
        bool m_VertsDirty, m_MaterialDirty;
        Canvas m_Canvas;

        public List<UIVertex> builtVertices { get; } = new List<UIVertex>();
        public List<int> builtIndices { get; } = new List<int>();
        public Material builtMaterial { get; private set; }
        public int rebuildCount { get; private set; }

        public static Material defaultGraphicMaterial
        {
            get { if (s_DefaultUI == null) s_DefaultUI = new Material(Shader.Find("UI/Default")) { name = "Default UI Material" }; return s_DefaultUI; }
        }
        public virtual Material defaultMaterial => defaultGraphicMaterial;
        public virtual Material material
        {
            get { return m_Material != null ? m_Material : defaultMaterial; }
            set { if (m_Material == value) return; m_Material = value; SetMaterialDirty(); }
        }
        public virtual Material materialForRendering => material;
        public virtual Texture mainTexture => Texture2D.whiteTexture;
        public virtual Color color
        {
            get { return m_Color; }
            set { if (m_Color == value) return; m_Color = value; SetVerticesDirty(); }
        }
        public virtual bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }
        public RectTransform rectTransform => transform as RectTransform;
        public Canvas canvas
        {
            get { if (m_Canvas == null) m_Canvas = GetComponentInParent<Canvas>(); return m_Canvas; }
        }

        public virtual void SetAllDirty() { SetLayoutDirty(); SetVerticesDirty(); SetMaterialDirty(); }
        /// <summary>
        /// Empty here, so no layout rebuild ever follows; Unity's Graphic marks its RectTransform
        /// for a layout rebuild and calls the dirty-layout callback.
        /// </summary>
        public virtual void SetLayoutDirty() { }
        public virtual void SetVerticesDirty() { m_VertsDirty = true; Enqueue(); }
        public virtual void SetMaterialDirty() { m_MaterialDirty = true; Enqueue(); }
        void Enqueue() { if (!s_Dirty.Contains(this)) s_Dirty.Add(this); }
        public virtual void SetNativeSize() { }
        /// <summary>
        /// Always the plain rect; Unity rounds it to whole pixels when the canvas is pixel perfect
        /// and not in world space.
        /// </summary>
        public Rect GetPixelAdjustedRect() => rectTransform != null ? rectTransform.rect : new Rect();

        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
            AddQuad(vh, GetPixelAdjustedRect(), color, new Vector4(0, 0, 1, 1));
        }

        // a quad over r with uv rect (xMin, yMin, xMax, yMax)
        internal static void AddQuad(VertexHelper vh, Rect r, Color32 c, Vector4 uv)
        {
            int i = vh.currentVertCount;
            vh.AddVert(new Vector3(r.xMin, r.yMin), c, new Vector2(uv.x, uv.y));
            vh.AddVert(new Vector3(r.xMin, r.yMax), c, new Vector2(uv.x, uv.w));
            vh.AddVert(new Vector3(r.xMax, r.yMax), c, new Vector2(uv.z, uv.w));
            vh.AddVert(new Vector3(r.xMax, r.yMin), c, new Vector2(uv.z, uv.y));
            vh.AddTriangle(i, i + 1, i + 2);
            vh.AddTriangle(i + 2, i + 3, i);
        }

        void DoRebuild()
        {
            if (m_VertsDirty)
            {
                var vh = new VertexHelper();
                // No IMeshModifier components, such as Shadow or Outline, change the mesh after
                // this; Unity's Graphic runs them before the mesh is used.
                OnPopulateMesh(vh);
                builtVertices.Clear(); builtIndices.Clear();
                vh.GetVertices(builtVertices, builtIndices);
            }
            if (m_MaterialDirty) builtMaterial = materialForRendering;
            m_VertsDirty = m_MaterialDirty = false;
            rebuildCount++;
        }

        // inactive graphics wait: OnEnable marks them dirty again
        internal static void RebuildDirty()
        {
            var list = s_Dirty.ToArray();
            s_Dirty.Clear();
            foreach (var g in list) if (g != null && g.IsActive()) g.DoRebuild();
        }

        protected override void OnEnable() { base.OnEnable(); m_Canvas = null; SetAllDirty(); }
        protected override void OnTransformParentChanged() { base.OnTransformParentChanged(); m_Canvas = null; SetAllDirty(); }
        protected override void OnRectTransformDimensionsChange() { SetVerticesDirty(); }
    }

    public abstract partial class MaskableGraphic : Graphic { }

    [System.Serializable]
    public partial struct UIVertex
    {
        public Vector3 position;
        public Vector3 normal;
        public Vector4 tangent;
        public Color32 color;
        public Vector4 uv0, uv1;
    }

    public partial class VertexHelper
    {
        readonly List<UIVertex> m_Verts = new List<UIVertex>();
        readonly List<int> m_Indices = new List<int>();

        public int currentVertCount => m_Verts.Count;
        public void Clear() { m_Verts.Clear(); m_Indices.Clear(); }
        public void PopulateUIVertex(ref UIVertex vertex, int i) { vertex = m_Verts[i]; }
        public void SetUIVertex(UIVertex vertex, int i) { m_Verts[i] = vertex; }
        public void AddVert(Vector3 position, Color32 color, Vector4 uv0)
        {
            m_Verts.Add(new UIVertex { position = position, color = color, uv0 = uv0, normal = Vector3.back, tangent = new Vector4(1, 0, 0, -1) });
        }
        public void AddTriangle(int idx0, int idx1, int idx2) { m_Indices.Add(idx0); m_Indices.Add(idx1); m_Indices.Add(idx2); }
        public void AddUIVertexTriangleStream(List<UIVertex> verts)
        {
            if (verts == null) return;
            int start = m_Verts.Count;
            m_Verts.AddRange(verts);
            for (int i = 0; i < verts.Count; i++) m_Indices.Add(start + i);
        }
        // one vertex per index, as Unity gives it
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            if (stream == null) return;
            stream.Clear();
            foreach (var i in m_Indices) stream.Add(m_Verts[i]);
        }
        internal void GetVertices(List<UIVertex> verts, List<int> indices) { verts.AddRange(m_Verts); indices.AddRange(m_Indices); }
    }
}
