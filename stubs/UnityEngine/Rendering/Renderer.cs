// Stand-in for the Unity engine (UnityEngine.Renderer, MeshRenderer, SpriteRenderer, MeshFilter, Mesh, Sprite):
// Renderer.material makes this renderer's own copy on first read; Sprite.Create makes sprites for hosts.
namespace UnityEngine
{
    public partial class Renderer : Component
    {
        [SerializeField] Material m_Material;
        Material m_Instance;

        public int sortingOrder { get; set; }
        public Material sharedMaterial { get => m_Material; set => m_Material = value; }

        // the renderer's own instance: copied from the shared material on first read, as Unity does
        public Material material
        {
            get
            {
                if (m_Material == null || m_Material == m_Instance) return m_Material;
                return m_Material = m_Instance = new Material(m_Material) { name = m_Material.name + " (Instance)" };
            }
            set { m_Material = m_Instance = value; }
        }
    }

    public partial class MeshRenderer : Renderer { }

    public partial class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public partial class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
        public Mesh mesh { get => sharedMesh; set => sharedMesh = value; }
    }

    public partial class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];
    }

    public partial class Sprite : Object
    {
        Sprite() { }
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }          // in pixels from the rect's bottom left
        public float pixelsPerUnit { get; private set; } = 100f;
        // host-settable: Unity sets it from the atlas' alpha split
        public Texture2D associatedAlphaSplitTexture { get; set; }

        // pivot is normalized (0..1) as in Unity; the sprite takes the texture's name
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            if (texture == null) return null;
            return new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit = pixelsPerUnit, name = texture.name };
        }
    }
}
