// Part of the Unity engine stand-in: UnityEngine.Texture and Texture2D (size and pixels kept; PNG/JPEG headers read for the size).
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class Texture : Object
    {
        protected int m_Width;
        protected int m_Height;

        public virtual int width { get => m_Width; set => m_Width = value; }
        public virtual int height { get => m_Height; set => m_Height = value; }
        public TextureWrapMode wrapMode { get; set; }
    }

    public class Texture2D : Texture
    {
        private Color[] m_Pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) { }

        // The blank placeholder that Resources.Load gives for absent art (made by reflection).
        private Texture2D() : this(2, 2) { }

        /// <summary>
        /// The mipmap argument is ignored, so only one level of pixels is kept; Unity also
        /// allocates a mip chain when it is true.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            name = "";
            this.format = format;
            Resize(width, height);
        }

        public TextureFormat format { get; private set; }

        public override int width { get => m_Width; set => throw new NotSupportedException("Can't set texture width."); }
        public override int height { get => m_Height; set => throw new NotSupportedException("Can't set texture height."); }

        public bool Resize(int width, int height)
        {
            m_Width = Math.Max(0, width);
            m_Height = Math.Max(0, height);
            m_Pixels = new Color[m_Width * m_Height];
            return true;
        }

        private int Index(int x, int y)
        {
            if (m_Width == 0 || m_Height == 0) return -1;
            x = wrapMode == TextureWrapMode.Clamp ? Mathf.Clamp(x, 0, m_Width - 1) : ((x % m_Width) + m_Width) % m_Width;
            y = wrapMode == TextureWrapMode.Clamp ? Mathf.Clamp(y, 0, m_Height - 1) : ((y % m_Height) + m_Height) % m_Height;
            return y * m_Width + x;
        }

        private Color Stored(Color c) => format == TextureFormat.RGB24 || format == TextureFormat.RGB565 ? new Color(c.r, c.g, c.b, 1f) : c;

        public Color GetPixel(int x, int y) { int i = Index(x, y); return i < 0 ? Color.clear : m_Pixels[i]; }
        public void SetPixel(int x, int y, Color color) { int i = Index(x, y); if (i >= 0) m_Pixels[i] = Stored(color); }

        /// <summary>
        /// Does nothing in this stub, because the pixels are read straight from memory; Unity's
        /// Apply uploads changed pixels to the graphics card.
        /// </summary>
        public void Apply() { }

        // Nothing is rendered, so the screen reads as opaque black.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                {
                    int px = destX + x, py = destY + y;
                    if (px >= 0 && py >= 0 && px < m_Width && py < m_Height) m_Pixels[py * m_Width + px] = Color.black;
                }
        }

        // The size comes from the PNG or JPEG header; the pixels are not decoded and read as opaque grey.
        public bool LoadImage(byte[] data)
        {
            if (data != null && ImageHeader.TryReadSize(data, out int w, out int h))
            {
                Resize(w, h);
                var grey = new Color(0.5f, 0.5f, 0.5f, 1f);
                for (int i = 0; i < m_Pixels.Length; i++) m_Pixels[i] = grey;
                return true;
            }
            Resize(8, 8);
            for (int i = 0; i < m_Pixels.Length; i++) m_Pixels[i] = new Color(1f, 0f, 1f, 1f);
            return false;
        }

        // A real 8-bit RGBA PNG of the pixels (rows stored top first, as PNG wants).
        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            for (int y = m_Height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < m_Width; x++)
                {
                    var c = m_Pixels[y * m_Width + x];
                    raw.WriteByte(ToByte(c.r)); raw.WriteByte(ToByte(c.g)); raw.WriteByte(ToByte(c.b)); raw.WriteByte(ToByte(c.a));
                }
            }
            var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) raw.WriteTo(zs);
            var png = new MemoryStream();
            png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
            var ihdr = new byte[13];
            WriteBE(ihdr, 0, m_Width); WriteBE(ihdr, 4, m_Height);
            ihdr[8] = 8; ihdr[9] = 6;
            ImageHeader.WriteChunk(png, "IHDR", ihdr);
            ImageHeader.WriteChunk(png, "IDAT", z.ToArray());
            ImageHeader.WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static byte ToByte(float f) => (byte)Math.Round(Mathf.Clamp01(f) * 255f);
        private static void WriteBE(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

        internal override Object CloneAsset()
        {
            var copy = (Texture2D)base.CloneAsset();
            copy.m_Pixels = (Color[])m_Pixels.Clone();
            return copy;
        }
    }

    internal static class ImageHeader
    {
        internal static bool TryReadSize(byte[] d, out int width, out int height)
        {
            width = height = 0;
            // PNG: signature, then the IHDR chunk with big-endian width and height.
            if (d.Length >= 24 && d[0] == 0x89 && d[1] == 0x50 && d[2] == 0x4E && d[3] == 0x47 &&
                d[12] == (byte)'I' && d[13] == (byte)'H' && d[14] == (byte)'D' && d[15] == (byte)'R')
            {
                width = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
                height = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
                return width > 0 && height > 0;
            }
            // JPEG: walk the segments to a start-of-frame marker.
            if (d.Length >= 4 && d[0] == 0xFF && d[1] == 0xD8)
            {
                int i = 2;
                while (i + 3 < d.Length)
                {
                    if (d[i] != 0xFF) { i++; continue; }
                    byte marker = d[i + 1];
                    if (marker == 0xFF) { i++; continue; }
                    if (marker == 0xD8 || marker == 0x01 || (marker >= 0xD0 && marker <= 0xD7)) { i += 2; continue; }
                    if (marker == 0xD9 || marker == 0xDA) break;
                    int len = (d[i + 2] << 8) | d[i + 3];
                    bool sof = marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC;
                    if (sof && i + 8 < d.Length)
                    {
                        height = (d[i + 5] << 8) | d[i + 6];
                        width = (d[i + 7] << 8) | d[i + 8];
                        return width > 0 && height > 0;
                    }
                    i += 2 + len;
                }
            }
            return false;
        }

        private static uint[] s_Crc;

        internal static void WriteChunk(Stream s, string type, byte[] data)
        {
            var head = new byte[8];
            head[0] = (byte)(data.Length >> 24); head[1] = (byte)(data.Length >> 16); head[2] = (byte)(data.Length >> 8); head[3] = (byte)data.Length;
            for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
            s.Write(head, 0, 8);
            s.Write(data, 0, data.Length);
            uint crc = Crc(Crc(0xFFFFFFFFu, head, 4, 4), data, 0, data.Length) ^ 0xFFFFFFFFu;
            s.Write(new[] { (byte)(crc >> 24), (byte)(crc >> 16), (byte)(crc >> 8), (byte)crc }, 0, 4);
        }

        private static uint Crc(uint crc, byte[] b, int off, int len)
        {
            if (s_Crc == null)
            {
                var t = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    t[n] = c;
                }
                s_Crc = t;
            }
            for (int i = off; i < off + len; i++) crc = s_Crc[(crc ^ b[i]) & 0xFF] ^ (crc >> 8);
            return crc;
        }
    }
}
