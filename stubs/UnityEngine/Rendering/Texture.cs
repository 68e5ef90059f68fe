// Stand-in for the Unity engine (UnityEngine.Texture, Texture2D, RenderTexture, Graphics.Blit): textures keep real pixels
// (Color32, bottom row first as in Unity); a camera with no target renders into RenderTexture.screen.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
    public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, Default = 7, DefaultHDR = 9 }

    public partial class Texture : Object
    {
        internal int m_Width, m_Height;
        internal Color32[] m_Pixels;

        protected Texture() { }
        public virtual int width { get => m_Width; set => Resize(value, m_Height); }
        public virtual int height { get => m_Height; set => Resize(m_Width, value); }

        internal void Resize(int w, int h)
        {
            if (w == m_Width && h == m_Height && m_Pixels != null) return;
            m_Width = Math.Max(0, w); m_Height = Math.Max(0, h);
            m_Pixels = new Color32[m_Width * m_Height];
        }
        internal Color32? m_PendingFill;   // a clear colour applied when the pixels are next read
        internal Color32[] pixels32
        {
            get
            {
                if (m_Pixels == null || m_Pixels.Length != m_Width * m_Height) m_Pixels = new Color32[m_Width * m_Height];
                if (m_PendingFill is Color32 c) { m_PendingFill = null; Array.Fill(m_Pixels, c); }
                return m_Pixels;
            }
        }
        /// <summary>
        /// Out-of-range coordinates always clamp to the edge here, so GetPixel clamps too; Unity's
        /// GetPixel wraps them by the texture's wrap mode, which repeats by default.
        /// </summary>
        internal Color32 Sample(int x, int y) => pixels32[Mathf.Clamp(y, 0, m_Height - 1) * m_Width + Mathf.Clamp(x, 0, m_Width - 1)];

        // nearest-neighbour copy of the whole texture into dst (scaled to dst's size)
        internal void CopyTo(Texture dst)
        {
            if (m_Width == 0 || m_Height == 0 || dst.m_Width == 0 || dst.m_Height == 0) return;
            var s = pixels32; dst.m_PendingFill = null; var d = dst.pixels32;
            if (m_Width == dst.m_Width && m_Height == dst.m_Height) { Array.Copy(s, d, s.Length); return; }
            for (int y = 0; y < dst.m_Height; y++)
            {
                int sy = (int)((y + 0.5f) * m_Height / dst.m_Height);
                for (int x = 0; x < dst.m_Width; x++) d[y * dst.m_Width + x] = s[sy * m_Width + (int)((x + 0.5f) * m_Width / dst.m_Width)];
            }
        }
    }

    public partial class Texture2D : Texture
    {
        static Texture2D s_White;
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            format = textureFormat; Resize(width, height);
        }
        public TextureFormat format { get; private set; }
        public int applyCount { get; private set; }   // host-readable: times Apply was called

        public static Texture2D whiteTexture
        {
            get { if (s_White == null) { s_White = new Texture2D(4, 4) { name = "UnityWhite" }; Array.Fill(s_White.pixels32, Color.white); } return s_White; }
        }

        public Color GetPixel(int x, int y) { var c = Sample(x, y); if (format == TextureFormat.RGB24) c.a = 255; return c; }
        public void Apply() => Apply(true, false);
        /// <summary>
        /// This only counts calls: pixel writes are seen at once through the shared pixel array,
        /// while in Unity, rendering sees CPU-side changes only after Apply uploads them.
        /// </summary>
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable = false) { applyCount++; }

        // copies pixels from RenderTexture.active (the screen when null) into this texture at (destX, destY)
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true)
        {
            var src = RenderTexture.active != null ? RenderTexture.active : RenderTexture.screen;
            var d = pixels32; var sp = src.pixels32;
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                {
                    int sx = (int)source.x + x, sy = (int)source.y + y, dx = destX + x, dy = destY + y;
                    if (sx < 0 || sy < 0 || sx >= src.m_Width || sy >= src.m_Height || dx < 0 || dy < 0 || dx >= m_Width || dy >= m_Height) continue;
                    d[dy * m_Width + dx] = sp[sy * src.m_Width + sx];
                }
        }

        public byte[] EncodeToPNG() => Png.Encode(this, format != TextureFormat.RGB24);
        // ImageConversion.LoadImage: decodes a PNG into this texture (resizing it)
        public bool LoadImage(byte[] data) => LoadImage(data, false);
        /// <summary>
        /// markNonReadable is ignored, so the pixels stay readable; Unity frees the CPU copy when
        /// it is true.
        /// </summary>
        public bool LoadImage(byte[] data, bool markNonReadable) => Png.Decode(data, this);
    }

    public partial class RenderTexture : Texture
    {
        static RenderTexture s_Screen;
        static readonly List<RenderTexture> s_FreeTemps = new List<RenderTexture>();

        public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) { }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            Resize(width, height); this.depth = depth; this.format = format;
        }

        public static RenderTexture active { get; set; }
        public int depth { get; set; }
        public RenderTextureFormat format { get; set; }

        // the back buffer, sized to Screen; cameras without a target draw here
        public static RenderTexture screen
        {
            get
            {
                if (s_Screen == null) s_Screen = new RenderTexture(Screen.width, Screen.height, 24) { name = "Screen" };
                else s_Screen.Resize(Screen.width, Screen.height);
                return s_Screen;
            }
        }

        public static RenderTexture GetTemporary(int width, int height, int depthBuffer = 0, RenderTextureFormat format = RenderTextureFormat.Default)
        {
            for (int i = 0; i < s_FreeTemps.Count; i++)
            {
                var t = s_FreeTemps[i];
                if (t.m_Width == width && t.m_Height == height && t.format == format) { s_FreeTemps.RemoveAt(i); return t; }
            }
            return new RenderTexture(width, height, depthBuffer, format) { name = "TempBuffer" };
        }
        public static void ReleaseTemporary(RenderTexture temp) { if (temp != null && !s_FreeTemps.Contains(temp)) s_FreeTemps.Add(temp); }

        // host-readable pixel (x, y from the bottom left)
        public Color GetPixel(int x, int y) => Sample(x, y);
        internal void Fill(Color c) => m_PendingFill = c;
        internal static void ResetAll() { active = null; s_FreeTemps.Clear(); s_Screen = null; }
    }

    public partial class Graphics
    {
        // copies source into dest (the screen when null), scaling by nearest pixel; a material's shader is not run
        public static void Blit(Texture source, RenderTexture dest) => (source ?? RenderTexture.screen).CopyTo(dest ?? RenderTexture.screen);
        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass = -1) => Blit(source, dest);
    }
}
