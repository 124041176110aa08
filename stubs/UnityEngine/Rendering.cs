// Stand-in for Unity's engine: rendering state (Material, Shader, Renderer, RenderSettings, Camera, Texture/Texture2D,
// TextAsset, Resources, Graphics, ParticleSystem). Nothing is drawn; objects keep what they are given.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class Shader : Object
    {
        /// <summary>
        /// In this stub every shader reports queue 2000; in Unity the value comes from the shader's
        /// Queue tag.
        /// </summary>
        public int renderQueue { get; internal set; } = 2000;
    }

    public class Material : Object
    {
        Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
        int queue = -1;
        public Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Color color { get; set; } = Color.white;
        public Shader shader { get; set; } = new Shader();
        public int renderQueue { get => queue >= 0 ? queue : shader.renderQueue; set => queue = value; }
        public void SetVector(string propertyName, Vector4 vector) => vectors[propertyName] = vector;
        public Vector4 GetVector(string propertyName) => vectors.TryGetValue(propertyName, out var v) ? v : Vector4.zero;
        internal override void OnCloned() => vectors = new Dictionary<string, Vector4>(vectors);
    }

    /// <summary>`material` gives this renderer its own copy of the shared material on first use, as Unity does.</summary>
    public class Renderer : Component
    {
        Material[] mats = new Material[0];
        bool instanced;
        public Material sharedMaterial
        {
            get => mats.Length > 0 ? mats[0] : null;
            set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; instanced = false; }
        }
        public Material material
        {
            get
            {
                if (mats.Length == 0 || mats[0] is null) sharedMaterial = new Material { name = "Default-Material" };
                if (!instanced) { mats[0] = Object.Instantiate(mats[0]); mats[0].name = mats[0].name.Replace("(Clone)", " (Instance)"); instanced = true; }
                return mats[0];
            }
            set { sharedMaterial = value; instanced = true; }
        }
        public Material[] materials
        {
            // In this stub only the first slot gets its own copy; Unity's materials getter
            // instantiates every material on the renderer.
            get { if (mats.Length > 0) _ = material; return (Material[])mats.Clone(); }
            set { mats = value == null ? new Material[0] : (Material[])value.Clone(); instanced = true; }
        }
    }

    public static class RenderSettings
    {
        public static Color ambientLight { get; set; }
        public static Color fogColor { get; set; }
        public static Material skybox { get; set; }
        internal static void Reset() { ambientLight = new Color(0.2f, 0.2f, 0.2f, 1); fogColor = new Color(0.5f, 0.5f, 0.5f, 1); skybox = null; }
        static RenderSettings() => Reset();
    }

    public class Camera : Behaviour
    {
        /// <summary>The Camera of the first active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                // The Camera's enabled flag is not checked in this stub, whereas Unity's
                // Camera.main only returns an enabled camera.
                foreach (var go in Host.objects)
                    if (!go.destroyed && go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() is Camera c) return c;
                return null;
            }
        }
        public static Camera mainCamera => main;
    }

    public class Texture : Object
    {
        protected int w, h;
        public virtual int width => w;
        public virtual int height => h;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { w = width; h = height; }

        /// <summary>A real PNG of the texture's size; a new texture is blank (transparent black).</summary>
        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true))
            {
                var row = new byte[1 + w * 4];
                for (int y = 0; y < h; y++) z.Write(row, 0, row.Length);
            }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var ihdr = new byte[13];
            BigEndian(ihdr, 0, w); BigEndian(ihdr, 4, h);
            ihdr[8] = 8; ihdr[9] = 6; // 8-bit RGBA
            Chunk(png, "IHDR", ihdr);
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void BigEndian(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }
        static void Chunk(Stream s, string type, byte[] data)
        {
            var head = new byte[8];
            BigEndian(head, 0, data.Length);
            for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
            s.Write(head, 0, 8); s.Write(data, 0, data.Length);
            var crcInput = new byte[4 + data.Length];
            Array.Copy(head, 4, crcInput, 0, 4); Array.Copy(data, 0, crcInput, 4, data.Length);
            var crc = new byte[4]; BigEndian(crc, 0, (int)Crc.Crc32(crcInput));
            s.Write(crc, 0, 4);
        }

        /// <summary>Size read from PNG or JPEG bytes; (8, 8) when they are not an image (Unity shows its 8x8 placeholder).</summary>
        internal static Texture2D FromImageBytes(byte[] b)
        {
            if (b != null && b.Length >= 24 && b[0] == 137 && b[1] == 80 && b[2] == 78 && b[3] == 71)
                return new Texture2D(b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19], b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23]);
            if (b != null && b.Length > 4 && b[0] == 0xFF && b[1] == 0xD8)
            {
                for (int i = 2; i + 9 < b.Length;)
                {
                    if (b[i] != 0xFF) { i++; continue; }
                    int marker = b[i + 1];
                    if (marker == 0xFF) { i++; continue; }
                    if (marker == 0xD8 || marker == 0x01 || (marker >= 0xD0 && marker <= 0xD7)) { i += 2; continue; }
                    int len = b[i + 2] << 8 | b[i + 3];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                        return new Texture2D(b[i + 7] << 8 | b[i + 8], b[i + 5] << 8 | b[i + 6]);
                    i += 2 + len;
                }
            }
            return new Texture2D(8, 8);
        }
    }

    internal static class Crc
    {
        static readonly uint[] table = Build();
        static uint[] Build()
        {
            var t = new uint[256];
            for (uint n = 0; n < 256; n++) { uint c = n; for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1; t[n] = c; }
            return t;
        }
        internal static uint Crc32(byte[] data)
        {
            uint c = 0xFFFFFFFFu;
            foreach (var x in data) c = table[(c ^ x) & 0xFF] ^ (c >> 8);
            return c ^ 0xFFFFFFFFu;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset() : this("") { }
        public TextAsset(string text) { this.text = text ?? ""; }
        public string text { get; }
        public override string ToString() => text;
    }

    /// <summary>There are no Resources here: Load gives a blank placeholder named after the path — a Material for
    /// the game's material folder ("cloud/..."), a blank 8x8 Texture2D for anything else.</summary>
    public static class Resources
    {
        public static Object Load(string path)
        {
            Object o = path != null && path.StartsWith("cloud/") ? new Material() : (Object)new Texture2D(8, 8);
            o.name = path == null ? "" : path.Substring(path.LastIndexOf('/') + 1);
            return o;
        }
    }

    public static class Graphics
    {
        /// <summary>Drawn in an OnGUI pass: listed in Host.GuiDrawn as "texture NAME".</summary>
        public static void DrawTexture(Rect screenRect, Texture texture, Rect sourceRect, int leftBorder, int rightBorder, int topBorder, int bottomBorder, Color color) => GUI.Drawn(0, "texture " + texture.name);
    }

    public class ParticleSystem : Component
    {
        public struct Particle
        {
            public Vector3 position { get; set; }
        }
        /// <summary>
        /// No particles are emitted or simulated in this stub, unlike Unity. The array holds only
        /// what SetParticles last stored, so particleCount stays 0 until that is called.
        /// </summary>
        Particle[] particles = new Particle[0];
        public int particleCount => particles.Length;
        public int GetParticles(Particle[] particles)
        {
            int n = Math.Min(particles.Length, this.particles.Length);
            Array.Copy(this.particles, particles, n);
            return n;
        }
        public void SetParticles(Particle[] particles, int size)
        {
            this.particles = new Particle[Math.Max(0, Math.Min(size, particles.Length))];
            Array.Copy(particles, this.particles, this.particles.Length);
        }
    }
}
