// Stand-in for the Unity engine (UnityEngine): rendering state holders (Renderer, Material, Shader, Mesh, textures, Sprite, Font, Light, Projector). Nothing is drawn; what is set can be read back.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public enum FontStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldAndItalic = 3
    }

    public enum TextAnchor
    {
        UpperLeft = 0,
        UpperCenter = 1,
        UpperRight = 2,
        MiddleLeft = 3,
        MiddleCenter = 4,
        MiddleRight = 5,
        LowerLeft = 6,
        LowerCenter = 7,
        LowerRight = 8
    }

    public enum TextureFormat
    {
        Alpha8 = 1,
        ARGB32 = 5,
        RGB24 = 3,
        RGBA32 = 4
    }

    public enum LightType
    {
        Spot = 0,
        Directional = 1,
        Point = 2
    }

    /// <summary>A shader: a name and the property names its materials answer HasProperty for.</summary>
    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();

        /// <summary>
        /// Every shader here reports these same three property names whatever its name, unlike
        /// Unity, where the property set comes from the shader's own source.
        /// </summary>
        internal readonly HashSet<string> propertyNames = new HashSet<string> { "_Color", "_MainTex", "_EmissionColor" };

        /// <summary>
        /// This never returns null: a name not seen before gets a new shader that is cached under
        /// that name, and a null name is treated as the empty string, whereas Unity's Shader.Find
        /// returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name)
        {
            Shader s;
            if (found.TryGetValue(name ?? string.Empty, out s) && s != null)
            {
                return s;
            }
            s = new Shader();
            s.name = name ?? string.Empty;
            found[s.name] = s;
            return s;
        }
    }

    /// <summary>A material: colors, floats, textures and keywords kept by property name.</summary>
    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
        readonly HashSet<string> keywords = new HashSet<string>();
        Shader m_Shader;

        public Material(Shader shader)
        {
            m_Shader = shader;
            name = shader != null ? shader.name : string.Empty;
            colors["_Color"] = Color.white;
            colors["_EmissionColor"] = Color.black;
        }

        public Material(Material source)
        {
            if (source == null)
            {
                colors["_Color"] = Color.white;
                colors["_EmissionColor"] = Color.black;
                return;
            }
            m_Shader = source.m_Shader;
            name = source.name;
            foreach (var kv in source.colors) colors[kv.Key] = kv.Value;
            foreach (var kv in source.floats) floats[kv.Key] = kv.Value;
            foreach (var kv in source.textures) textures[kv.Key] = kv.Value;
            foreach (var kv in source.vectors) vectors[kv.Key] = kv.Value;
            foreach (var k in source.keywords) keywords.Add(k);
        }

        public Shader shader
        {
            get { return m_Shader; }
            set { m_Shader = value; }
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public string[] shaderKeywords
        {
            get { return new List<string>(keywords).ToArray(); }
            set
            {
                keywords.Clear();
                if (value != null)
                {
                    foreach (string k in value) keywords.Add(k);
                }
            }
        }

        /// <summary>
        /// Unlike Unity, which asks only the shader, this also returns true for any name that has
        /// been set on the material itself; because every constructor path stores _Color and
        /// _EmissionColor, those two always give true.
        /// </summary>
        public bool HasProperty(string nameID)
        {
            if (nameID == null) return false;
            if (m_Shader != null && m_Shader.propertyNames.Contains(nameID)) return true;
            return colors.ContainsKey(nameID) || floats.ContainsKey(nameID) || textures.ContainsKey(nameID) || vectors.ContainsKey(nameID);
        }

        public void SetColor(string nameID, Color value) { colors[nameID] = value; }

        public Color GetColor(string nameID)
        {
            Color c;
            return colors.TryGetValue(nameID, out c) ? c : new Color(0f, 0f, 0f, 0f);
        }

        public void SetFloat(string nameID, float value) { floats[nameID] = value; }

        public float GetFloat(string nameID)
        {
            float f;
            return floats.TryGetValue(nameID, out f) ? f : 0f;
        }

        public void SetTexture(string nameID, Texture value) { textures[nameID] = value; }

        public Texture GetTexture(string nameID)
        {
            Texture t;
            return textures.TryGetValue(nameID, out t) ? t : null;
        }

        public void EnableKeyword(string keyword) { keywords.Add(keyword); }
    }

    /// <summary>Base of the renderers: enabled flag and materials. The first read of material/materials gives this renderer its own copies, as Unity does.</summary>
    public class Renderer : Component
    {
        Material[] m_Shared;
        Renderer m_InstancedFor;
        bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        /// <summary>True while enabled on an active object (nothing is culled).</summary>
        public bool isVisible
        {
            get { return m_Enabled && gameObject != null && gameObject.activeInHierarchy; }
        }

        public int sortingOrder { get; set; }

        Material[] Shared
        {
            get
            {
                // A renderer that never had materials set starts here with one Standard material
                // of its own, whereas a renderer added in Unity has none and its sharedMaterial
                // reads null.
                if (m_Shared == null)
                {
                    m_Shared = new Material[] { new Material(Shader.Find("Standard")) };
                    m_InstancedFor = this;
                }
                return m_Shared;
            }
        }

        public Material sharedMaterial
        {
            get
            {
                Material[] s = Shared;
                return s.Length > 0 ? s[0] : null;
            }
            set
            {
                Material[] s = (Material[])Shared.Clone();
                if (s.Length == 0) s = new Material[1];
                s[0] = value;
                m_Shared = s;
                m_InstancedFor = null;
            }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])Shared.Clone(); }
            set
            {
                m_Shared = value != null ? (Material[])value.Clone() : new Material[0];
                m_InstancedFor = null;
            }
        }

        public Material material
        {
            get
            {
                Material[] m = Instanced();
                return m.Length > 0 ? m[0] : null;
            }
            set { sharedMaterial = value; m_InstancedFor = this; }
        }

        public Material[] materials
        {
            get { return (Material[])Instanced().Clone(); }
            set { sharedMaterials = value; m_InstancedFor = this; }
        }

        Material[] Instanced()
        {
            Material[] s = Shared;
            if (!ReferenceEquals(m_InstancedFor, this))
            {
                Material[] copy = new Material[s.Length];
                for (int i = 0; i < s.Length; i++)
                {
                    if (s[i] != null)
                    {
                        copy[i] = new Material(s[i]);
                        copy[i].name = s[i].name + " (Instance)";
                    }
                }
                m_Shared = copy;
                m_InstancedFor = this;
                s = copy;
            }
            return s;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
    }

    /// <summary>Mesh data: the arrays set are kept; RecalculateNormals computes per-vertex normals from the triangles.</summary>
    public class Mesh : Object
    {
        Vector3[] m_Vertices = new Vector3[0];
        int[] m_Triangles = new int[0];
        Vector3[] m_Normals = new Vector3[0];
        Vector2[] m_Uv = new Vector2[0];

        public Mesh()
        {
        }

        public Vector3[] vertices
        {
            get { return (Vector3[])m_Vertices.Clone(); }
            set { m_Vertices = value != null ? (Vector3[])value.Clone() : new Vector3[0]; }
        }

        public int[] triangles
        {
            get { return (int[])m_Triangles.Clone(); }
            set { m_Triangles = value != null ? (int[])value.Clone() : new int[0]; }
        }

        public Vector3[] normals
        {
            get { return (Vector3[])m_Normals.Clone(); }
            set { m_Normals = value != null ? (Vector3[])value.Clone() : new Vector3[0]; }
        }

        public Vector2[] uv
        {
            get { return (Vector2[])m_Uv.Clone(); }
            set { m_Uv = value != null ? (Vector2[])value.Clone() : new Vector2[0]; }
        }

        public int vertexCount
        {
            get { return m_Vertices.Length; }
        }

        public void Clear()
        {
            m_Vertices = new Vector3[0];
            m_Triangles = new int[0];
            m_Normals = new Vector3[0];
            m_Uv = new Vector2[0];
        }

        public void RecalculateNormals()
        {
            Vector3[] n = new Vector3[m_Vertices.Length];
            for (int t = 0; t + 2 < m_Triangles.Length; t += 3)
            {
                int a = m_Triangles[t], b = m_Triangles[t + 1], c = m_Triangles[t + 2];
                if (a < 0 || b < 0 || c < 0 || a >= n.Length || b >= n.Length || c >= n.Length) continue;
                Vector3 face = Vector3.Cross(m_Vertices[b] - m_Vertices[a], m_Vertices[c] - m_Vertices[a]);
                n[a] = n[a] + face;
                n[b] = n[b] + face;
                n[c] = n[c] + face;
            }
            for (int i = 0; i < n.Length; i++)
            {
                n[i] = n[i].normalized;
            }
            m_Normals = n;
        }
    }

    public class MeshFilter : Component
    {
        Mesh m_Mesh;

        public Mesh sharedMesh
        {
            get { return m_Mesh; }
            set { m_Mesh = value; }
        }

        public Mesh mesh
        {
            // Unity's mesh getter gives the filter its own copy of a shared mesh on first read;
            // this stub returns the same object as sharedMesh and only creates an empty mesh when
            // none is set.
            get
            {
                if (m_Mesh == null)
                {
                    m_Mesh = new Mesh();
                }
                return m_Mesh;
            }
            set { m_Mesh = value; }
        }
    }

    public class Texture : Object
    {
        protected int m_Width;
        protected int m_Height;

        public virtual int width
        {
            get { return m_Width; }
            set { m_Width = value; }
        }

        public virtual int height
        {
            get { return m_Height; }
            set { m_Height = value; }
        }
    }

    /// <summary>A texture of a given size. Pixels are not kept: ReadPixels reads a blank screen, EncodeToPNG writes a blank image of the texture's size.</summary>
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
            : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            m_Width = Math.Max(1, width);
            m_Height = Math.Max(1, height);
            format = textureFormat;
        }

        public TextureFormat format { get; private set; }

        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
        }

        public void Apply()
        {
        }

        public void Apply(bool updateMipmaps)
        {
        }

        /// <summary>A valid PNG (8-bit RGBA) of this texture's size with all pixels transparent black.</summary>
        public byte[] EncodeToPNG()
        {
            int w = m_Width, h = m_Height;
            byte[] raw = new byte[(w * 4 + 1) * h];
            byte[] compressed;
            using (MemoryStream ms = new MemoryStream())
            {
                using (ZLibStream z = new ZLibStream(ms, CompressionLevel.Optimal, true))
                {
                    z.Write(raw, 0, raw.Length);
                }
                compressed = ms.ToArray();
            }

            using (MemoryStream png = new MemoryStream())
            {
                png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
                byte[] ihdr = new byte[13];
                WriteBigEndian(ihdr, 0, (uint)w);
                WriteBigEndian(ihdr, 4, (uint)h);
                ihdr[8] = 8;   // bit depth
                ihdr[9] = 6;   // RGBA
                ihdr[10] = 0;  // deflate
                ihdr[11] = 0;  // filter method
                ihdr[12] = 0;  // no interlace
                WriteChunk(png, "IHDR", ihdr);
                WriteChunk(png, "IDAT", compressed);
                WriteChunk(png, "IEND", new byte[0]);
                return png.ToArray();
            }
        }

        static void WriteBigEndian(byte[] b, int at, uint v)
        {
            b[at] = (byte)(v >> 24);
            b[at + 1] = (byte)(v >> 16);
            b[at + 2] = (byte)(v >> 8);
            b[at + 3] = (byte)v;
        }

        static void WriteChunk(Stream s, string type, byte[] data)
        {
            byte[] len = new byte[4];
            WriteBigEndian(len, 0, (uint)data.Length);
            s.Write(len, 0, 4);
            byte[] typeAndData = new byte[4 + data.Length];
            for (int i = 0; i < 4; i++) typeAndData[i] = (byte)type[i];
            Array.Copy(data, 0, typeAndData, 4, data.Length);
            s.Write(typeAndData, 0, typeAndData.Length);
            byte[] crc = new byte[4];
            WriteBigEndian(crc, 0, EngineCrc32.Compute(typeAndData, 0, typeAndData.Length));
            s.Write(crc, 0, 4);
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }

        public RenderTexture(int width, int height, int depth)
        {
            m_Width = width;
            m_Height = height;
            this.depth = depth;
        }

        public int depth { get; set; }

        /// <summary>
        /// Nothing is allocated: Create always reports success and Release does nothing, unlike
        /// Unity, where they create and free the GPU resource.
        /// </summary>
        public bool Create() { return true; }

        public void Release() { }
    }

    /// <summary>A sprite: a rectangle of a texture with a pivot.</summary>
    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return Create(texture, rect, pivot, 100f);
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            Sprite s = new Sprite();
            s.texture = texture;
            s.rect = rect;
            s.pivot = new Vector2(rect.width * pivot.x, rect.height * pivot.y);
            s.pixelsPerUnit = pixelsPerUnit;
            s.name = texture != null ? texture.name : string.Empty;
            return s;
        }
    }

    public class Font : Object
    {
        public Font()
        {
        }

        public Font(string name)
        {
            this.name = name;
        }
    }

    public class Light : Behaviour
    {
        public LightType type { get; set; } = LightType.Point;
        public Color color { get; set; } = Color.white;
        public float range { get; set; } = 10f;
    }

    /// <summary>A projector. Its material is a blank placeholder until one is set.</summary>
    public class Projector : Behaviour
    {
        Material m_Material;

        public Material material
        {
            // Unity returns null here until a material is assigned; this stub makes a material
            // from the Projector shader on first read and keeps it.
            get
            {
                if (m_Material == null)
                {
                    m_Material = new Material(Shader.Find("Projector"));
                }
                return m_Material;
            }
            set { m_Material = value; }
        }

        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 10f;
        public float aspectRatio { get; set; } = 1f;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.1f;
        public float farClipPlane { get; set; } = 100f;
    }
}
