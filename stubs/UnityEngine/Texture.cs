// Stand-in for Unity (UnityEngine): not the engine. Only the members the game calls. Holds pixels; draws nothing.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        Color[] pixels;
        internal Texture2D() : this(0, 0) { }
        public Texture2D(int width, int height) { Resize(width, height); }
        void Resize(int w, int h) { base.width = w; base.height = h; pixels = new Color[w * h]; }
        public override int width { get => base.width; set { } }
        public override int height { get => base.height; set { } }
        public Color[] GetPixels() => pixels == null ? new Color[width * height] : (Color[])pixels.Clone();   // a blank placeholder: blank pixels
        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++) pixels[(y + j) * width + x + i] = colors[j * blockWidth + i];
        }
        /// <summary>
        /// The body is empty here, where Unity's Apply uploads the pixels to the GPU; this stub
        /// reads its own pixel array, so changes count without calling it.
        /// </summary>
        public void Apply() { }

        // PNG only (8-bit, non-interlaced); other data leaves the texture as it is and returns false, as Unity does.
        public bool LoadImage(byte[] data)
        {
            try
            {
                if (data == null || data.Length < 8 || data[0] != 0x89 || data[1] != (byte)'P') return false;
                int pos = 8, w = 0, h = 0, type = 0; byte[] pal = null, trns = null; var idat = new MemoryStream();
                while (pos + 8 <= data.Length)
                {
                    int len = BE(data, pos); string kind = System.Text.Encoding.ASCII.GetString(data, pos + 4, 4); int d = pos + 8;
                    if (kind == "IHDR") { w = BE(data, d); h = BE(data, d + 4); if (data[d + 8] != 8 || data[d + 12] != 0) return false; type = data[d + 9]; }
                    else if (kind == "PLTE") pal = data.AsSpan(d, len).ToArray();
                    else if (kind == "tRNS") trns = data.AsSpan(d, len).ToArray();
                    else if (kind == "IDAT") idat.Write(data, d, len);
                    else if (kind == "IEND") break;
                    pos = d + len + 4;
                }
                int bpp = type switch { 0 => 1, 2 => 3, 3 => 1, 4 => 2, 6 => 4, _ => 0 };
                if (bpp == 0 || w <= 0 || h <= 0) return false;
                idat.Position = 0; var raw = new MemoryStream(); using (var z = new ZLibStream(idat, CompressionMode.Decompress)) z.CopyTo(raw);
                byte[] src = raw.ToArray(); int stride = w * bpp; var prev = new byte[stride]; var cur = new byte[stride];
                Resize(w, h);
                for (int row = 0; row < h; row++)
                {
                    int f = src[row * (stride + 1)]; Array.Copy(src, row * (stride + 1) + 1, cur, 0, stride);
                    for (int i = 0; i < stride; i++)
                    {
                        int a = i >= bpp ? cur[i - bpp] : 0, b = prev[i], c = i >= bpp ? prev[i - bpp] : 0;
                        int p = a + b - c, pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
                        int add = f switch { 1 => a, 2 => b, 3 => (a + b) / 2, 4 => pa <= pb && pa <= pc ? a : pb <= pc ? b : c, _ => 0 };
                        cur[i] = (byte)(cur[i] + add);
                    }
                    for (int x = 0; x < w; x++)
                    {
                        int o = x * bpp; Color32 px;
                        switch (type)
                        {
                            case 0: px = new Color32(cur[o], cur[o], cur[o], 255); break;
                            case 2: px = new Color32(cur[o], cur[o + 1], cur[o + 2], 255); break;
                            case 3: int k = cur[o]; px = new Color32(pal[k * 3], pal[k * 3 + 1], pal[k * 3 + 2], trns != null && k < trns.Length ? trns[k] : (byte)255); break;
                            case 4: px = new Color32(cur[o], cur[o], cur[o], cur[o + 1]); break;
                            default: px = new Color32(cur[o], cur[o + 1], cur[o + 2], cur[o + 3]); break;
                        }
                        pixels[(h - 1 - row) * w + x] = px; // Unity's rows go bottom-up
                    }
                    (prev, cur) = (cur, prev);
                }
                return true;
            }
            catch (Exception) { return false; }
        }

        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            for (int row = height - 1; row >= 0; row--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++) { Color32 c = pixels[row * width + x]; raw.Write(new[] { c.r, c.g, c.b, c.a }); }
            }
            var zipped = new MemoryStream(); using (var z = new ZLibStream(zipped, CompressionLevel.Optimal, true)) { raw.Position = 0; raw.CopyTo(z); }
            var png = new MemoryStream(); png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
            var ihdr = new byte[13]; WriteBE(ihdr, 0, width); WriteBE(ihdr, 4, height); ihdr[8] = 8; ihdr[9] = 6;
            Chunk(png, "IHDR", ihdr); Chunk(png, "IDAT", zipped.ToArray()); Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static int BE(byte[] b, int i) => b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3];
        static void WriteBE(byte[] b, int i, int v) { b[i] = (byte)(v >> 24); b[i + 1] = (byte)(v >> 16); b[i + 2] = (byte)(v >> 8); b[i + 3] = (byte)v; }
        static void Chunk(Stream s, string kind, byte[] body)
        {
            var head = new byte[8]; WriteBE(head, 0, body.Length); System.Text.Encoding.ASCII.GetBytes(kind, 0, 4, head, 4);
            s.Write(head); s.Write(body);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8 + body.Length; i++)
                { crc ^= i < 8 ? head[i] : body[i - 8]; for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1; }
            var t = new byte[4]; WriteBE(t, 0, (int)~crc); s.Write(t);
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit => 100f;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
            new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), name = texture ? texture.name : "" };
    }

    public class Material : Object
    {
        readonly System.Collections.Generic.Dictionary<string, object> props = new System.Collections.Generic.Dictionary<string, object>();
        public Material(Material source) { if (source != null) { name = source.name; foreach (var kv in source.props) props[kv.Key] = kv.Value; } }
        internal Material() { }
        T Get<T>(string key, T fallback) => props.TryGetValue(key, out var v) ? (T)v : fallback;
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => Get<Texture>("_MainTex", null); set => props["_MainTex"] = value; }
        public Vector2 mainTextureScale { get => Get("_MainTex_ST", Vector2.one); set => props["_MainTex_ST"] = value; }
        public Color GetColor(string name) => Get(name, Color.white);
        public void SetColor(string name, Color value) => props[name] = value;
        public void SetFloat(string name, float value) => props[name] = value;
    }
}
