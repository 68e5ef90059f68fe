// Stand-in for the Unity engine (UnityEngine.Camera): projection maths, Camera.main, and a plain render each frame
// (EngineHost.RenderCameras): the target (or RenderTexture.screen) gets the background colour, then the OnRenderImage chain.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

    public partial class Camera : Behaviour
    {
        static readonly List<Camera> s_Enabled = new List<Camera>();

        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float depth { get; set; }
        public Color backgroundColor { get; set; } = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0f);
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public RenderTexture targetTexture { get; set; }
        public bool forceIntoRenderTexture { get; set; }
        public int pixelWidth => targetTexture != null ? targetTexture.width : Screen.width;
        public int pixelHeight => targetTexture != null ? targetTexture.height : Screen.height;
        public float aspect => pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f;
        public int renderedFrames { get; private set; }   // host-readable

        public static Camera main
        {
            get { foreach (var c in Live()) if (c.CompareTag("MainCamera")) return c; return null; }
        }
        static List<Camera> Live() { s_Enabled.RemoveAll(c => c == null || !c.isActiveAndEnabled); return s_Enabled; }

        void OnEnable() { if (!s_Enabled.Contains(this)) s_Enabled.Add(this); }
        void OnDisable() { s_Enabled.Remove(this); }

        // camera space: x right, y up, z forward (distance)
        Vector3 ToLocal(Vector3 world) => Quaternion.Inverse(transform.rotation) * (world - transform.position);
        Vector3 ToWorld(Vector3 local) => transform.rotation * local + transform.position;
        Vector2 HalfExtent(float z)
        {
            float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z;
            return new Vector2(h * aspect, h);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var l = ToLocal(position); var e = HalfExtent(l.z);
            return new Vector3(l.x / e.x * 0.5f + 0.5f, l.y / e.y * 0.5f + 0.5f, l.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            var e = HalfExtent(position.z);
            return ToWorld(new Vector3((position.x * 2f - 1f) * e.x, (position.y * 2f - 1f) * e.y, position.z));
        }
        public Vector3 WorldToScreenPoint(Vector3 position) => ViewportToScreenPoint(WorldToViewportPoint(position));
        public Vector3 ScreenToWorldPoint(Vector3 position) => ViewportToWorldPoint(ScreenToViewportPoint(position));
        public Vector3 ViewportToScreenPoint(Vector3 p) => new Vector3(p.x * pixelWidth, p.y * pixelHeight, p.z);
        public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / pixelWidth, p.y / pixelHeight, p.z);

        // fills the target with the background colour, then hands the image through the object's OnRenderImage behaviours
        internal void RenderFrame()
        {
            var target = targetTexture;
            var effects = new List<Behaviour>();
            // Unlike Unity, no renderers or meshes are drawn here, so the image holds only the
            // clear or copied pixels before the effects run. Skybox clears to the background
            // colour, where Unity draws the scene's skybox.
            foreach (var c in gameObject.GetComponents<Behaviour>())
                if (c.isActiveAndEnabled && EngineHost.FindMethod(c.GetType(), "OnRenderImage", 2) != null) effects.Add(c);
            var dest = target != null ? target : RenderTexture.screen;
            RenderTexture src = effects.Count == 0 ? dest : RenderTexture.GetTemporary(dest.width, dest.height);
            if (clearFlags == CameraClearFlags.Skybox || clearFlags == CameraClearFlags.SolidColor) src.Fill(backgroundColor);
            else if (src != dest) Graphics.Blit(dest, src);
            for (int i = 0; i < effects.Count; i++)
            {
                var dst = i == effects.Count - 1 ? target : RenderTexture.GetTemporary(dest.width, dest.height);
                EngineHost.Call(effects[i], "OnRenderImage", src, dst);
                RenderTexture.ReleaseTemporary(src);
                src = dst;
            }
            renderedFrames++;
        }

        // every enabled camera by depth; then OnRenderObject on all behaviours
        internal static void RenderAll()
        {
            var cams = new List<Camera>(Live());
            if (cams.Count == 0) return;
            cams.Sort((a, b) => a.depth != b.depth ? a.depth.CompareTo(b.depth) : s_Enabled.IndexOf(a).CompareTo(s_Enabled.IndexOf(b)));
            foreach (var c in cams) if (c != null && c.isActiveAndEnabled) c.RenderFrame();
            EngineHost.Broadcast("OnRenderObject");
        }

        internal static void ResetAll() { s_Enabled.Clear(); }
    }
}
