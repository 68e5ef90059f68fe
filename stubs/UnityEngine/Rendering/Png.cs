// Stand-in for the Unity engine (ImageConversion's PNG codec behind Texture2D.EncodeToPNG / LoadImage): a real PNG
// (8-bit RGB or RGBA, zlib through System.IO.Compression), and a decoder for 8-bit non-interlaced PNGs.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    internal static partial class Crc32
    {
        static readonly uint[] s_Table = MakeTable();
        static uint[] MakeTable()
        {
            var t = new uint[256];
            for (uint n = 0; n < 256; n++)
            {
                uint c = n;
                for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                t[n] = c;
            }
            return t;
        }
        public static uint Compute(byte[] data, int offset, int count, uint crc = 0)
        {
            crc ^= 0xFFFFFFFFu;
            for (int i = offset; i < offset + count; i++) crc = s_Table[(crc ^ data[i]) & 0xFF] ^ (crc >> 8);
            return crc ^ 0xFFFFFFFFu;
        }
    }

    internal static partial class Png
    {
        static readonly byte[] s_Signature = { 137, 80, 78, 71, 13, 10, 26, 10 };

        public static byte[] Encode(Texture2D tex, bool alpha)
        {
            int w = tex.width, h = tex.height, bpp = alpha ? 4 : 3;
            var px = tex.pixels32;
            var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Fastest, true))
            {
                var row = new byte[1 + w * bpp];
                for (int y = h - 1; y >= 0; y--)   // PNG rows go top-down
                {
                    for (int x = 0; x < w; x++)
                    {
                        var c = px[y * w + x]; int o = 1 + x * bpp;
                        row[o] = c.r; row[o + 1] = c.g; row[o + 2] = c.b;
                        if (alpha) row[o + 3] = c.a;
                    }
                    z.Write(row, 0, row.Length);
                }
            }
            var ms = new MemoryStream();
            ms.Write(s_Signature, 0, 8);
            var ihdr = new byte[13];
            WriteBE(ihdr, 0, (uint)w); WriteBE(ihdr, 4, (uint)h);
            ihdr[8] = 8; ihdr[9] = (byte)(alpha ? 6 : 2);
            Chunk(ms, "IHDR", ihdr);
            Chunk(ms, "IDAT", raw.ToArray());
            Chunk(ms, "IEND", Array.Empty<byte>());
            return ms.ToArray();
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var buf = new byte[12 + data.Length];
            WriteBE(buf, 0, (uint)data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, buf, 4);
            Array.Copy(data, 0, buf, 8, data.Length);
            WriteBE(buf, 8 + data.Length, Crc32.Compute(buf, 4, 4 + data.Length));
            s.Write(buf, 0, buf.Length);
        }
        static void WriteBE(byte[] b, int o, uint v) { b[o] = (byte)(v >> 24); b[o + 1] = (byte)(v >> 16); b[o + 2] = (byte)(v >> 8); b[o + 3] = (byte)v; }
        static int ReadBE(byte[] b, int o) => (b[o] << 24) | (b[o + 1] << 16) | (b[o + 2] << 8) | b[o + 3];

        public static bool Decode(byte[] data, Texture2D tex)
        {
            if (data == null || data.Length < 8) return false;
            // Only PNG data is accepted here; Unity's LoadImage also decodes JPG data.
            for (int i = 0; i < 8; i++) if (data[i] != s_Signature[i]) return false;
            int w = 0, h = 0, colorType = 0, depth = 0, interlace = 0;
            var idat = new MemoryStream();
            for (int p = 8; p + 12 <= data.Length;)
            {
                int len = ReadBE(data, p); string type = Encoding.ASCII.GetString(data, p + 4, 4);
                if (type == "IHDR") { w = ReadBE(data, p + 8); h = ReadBE(data, p + 12); depth = data[p + 16]; colorType = data[p + 17]; interlace = data[p + 20]; }
                else if (type == "IDAT") idat.Write(data, p + 8, len);
                else if (type == "IEND") break;
                p += 12 + len;
            }
            int bpp = colorType switch { 0 => 1, 2 => 3, 4 => 2, 6 => 4, _ => 0 };
            // Only 8-bit, non-interlaced greyscale and RGB images, with or without alpha, decode
            // here. Unity also reads paletted PNGs and other bit depths; for those this returns
            // false before the texture is resized, so the texture is left untouched.
            if (w <= 0 || h <= 0 || depth != 8 || bpp == 0 || interlace != 0) return false;
            idat.Position = 0;
            var ms = new MemoryStream();
            using (var z = new ZLibStream(idat, CompressionMode.Decompress)) z.CopyTo(ms);
            var raw = ms.ToArray();
            int stride = w * bpp;
            if (raw.Length < h * (stride + 1)) return false;
            var prev = new byte[stride]; var cur = new byte[stride];
            tex.Resize(w, h);
            var px = tex.pixels32;
            for (int y = 0; y < h; y++)
            {
                int f = raw[y * (stride + 1)];
                Array.Copy(raw, y * (stride + 1) + 1, cur, 0, stride);
                for (int i = 0; i < stride; i++)
                {
                    int a = i >= bpp ? cur[i - bpp] : 0, b = prev[i], c = i >= bpp ? prev[i - bpp] : 0;
                    int pred = f switch { 1 => a, 2 => b, 3 => (a + b) >> 1, 4 => Paeth(a, b, c), _ => 0 };
                    cur[i] = (byte)(cur[i] + pred);
                }
                int row = h - 1 - y;
                for (int x = 0; x < w; x++)
                {
                    int o = x * bpp;
                    px[row * w + x] = colorType switch
                    {
                        0 => new Color32(cur[o], cur[o], cur[o], 255),
                        4 => new Color32(cur[o], cur[o], cur[o], cur[o + 1]),
                        2 => new Color32(cur[o], cur[o + 1], cur[o + 2], 255),
                        _ => new Color32(cur[o], cur[o + 1], cur[o + 2], cur[o + 3]),
                    };
                }
                (prev, cur) = (cur, prev);
            }
            return true;
        }

        static int Paeth(int a, int b, int c)
        {
            int p = a + b - c, pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
            return pa <= pb && pa <= pc ? a : pb <= pc ? b : c;
        }
    }
}
