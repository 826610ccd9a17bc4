// Stand-in for Unity's rendering types: Renderer, Material, Shader, textures, Mesh and Graphics.DrawMesh (nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine;

public class Renderer : Component
{
    // A renderer always has at least one material (a plain default one if none was given), made with it so that its clones share it.
    Material[] mats = { new Material(Shader.Find("Diffuse")) { name = "Default-Diffuse" } };

    public bool enabled { get; set; } = true;

    Material[] Slots
    {
        get
        {
            if (mats.Length == 0) mats = new[] { new Material(Shader.Find("Diffuse")) { name = "Default-Diffuse" } };
            return mats;
        }
    }

    public Material sharedMaterial { get => Slots[0]; set => Slots[0] = value; }
    public Material[] sharedMaterials { get => (Material[])Slots.Clone(); set => mats = (Material[])(value ?? new Material[0]).Clone(); }

    // Reading material gives this renderer its own copy, once (as in Unity).
    public Material material { get => Own(0); set => sharedMaterial = value; }

    public Material[] materials
    {
        get
        {
            var r = new Material[Slots.Length];
            for (int i = 0; i < r.Length; i++) r[i] = Own(i);
            return r;
        }
        set => sharedMaterials = value;
    }

    Material Own(int i)
    {
        Material m = Slots[i];
        if (m != null && m.owner != this)
        {
            m = new Material(m) { name = m.name + " (Instance)", owner = this };
            mats[i] = m;
        }
        return m;
    }

    internal override void CopyFrom(Component src, Dictionary<Object, Object> map)
    {
        var r = (Renderer)src;
        mats = (Material[])r.mats.Clone();
        enabled = r.enabled;
    }
}

public class MeshRenderer : Renderer { }

public class Shader : Object
{
    static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

    /// <summary>
    /// Any name gives a shader here, made on first use and reused for that name after; Unity's
    /// Shader.Find gives null for a name that has no shader.
    /// </summary>
    public static Shader Find(string name)
    {
        if (!shaders.TryGetValue(name, out var s)) shaders[name] = s = new Shader { name = name };
        return s;
    }
}

public class Material : Object
{
    internal Renderer owner;
    readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
    readonly Dictionary<string, float> floats = new Dictionary<string, float>();
    readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
    readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
    readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();

    public Shader shader { get; set; }
    public int renderQueue { get; set; } = 2000;

    public Material(Shader shader) { this.shader = shader; }

    public Material(Material source)
    {
        name = source.name;
        shader = source.shader;
        renderQueue = source.renderQueue;
        colors = new Dictionary<string, Color>(source.colors);
        floats = new Dictionary<string, float>(source.floats);
        textures = new Dictionary<string, Texture>(source.textures);
        offsets = new Dictionary<string, Vector2>(source.offsets);
        scales = new Dictionary<string, Vector2>(source.scales);
    }

    internal override Object CloneAsset() => new Material(this);

    public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
    public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }

    public Color GetColor(string n) => colors.TryGetValue(n, out var v) ? v : Color.white;
    public void SetColor(string n, Color v) => colors[n] = v;
    public float GetFloat(string n) => floats.TryGetValue(n, out var v) ? v : 0f;
    public void SetFloat(string n, float v) => floats[n] = v;
    public Texture GetTexture(string n) => textures.TryGetValue(n, out var v) ? v : null;
    public void SetTexture(string n, Texture v) => textures[n] = v;
    public Vector2 GetTextureOffset(string n) => offsets.TryGetValue(n, out var v) ? v : Vector2.zero;
    public void SetTextureOffset(string n, Vector2 v) => offsets[n] = v;
    public Vector2 GetTextureScale(string n) => scales.TryGetValue(n, out var v) ? v : Vector2.one;
    public void SetTextureScale(string n, Vector2 v) => scales[n] = v;

    /// <summary>
    /// Here _Color and _MainTex always count, as does any name set before as a colour, float or
    /// texture, whatever the shader; names set only as a texture offset or scale do not count.
    /// Unity answers from the shader's own properties.
    /// </summary>
    public bool HasProperty(string n) =>
        n == "_Color" || n == "_MainTex" || colors.ContainsKey(n) || floats.ContainsKey(n) || textures.ContainsKey(n);
}

public class Texture : Object
{
    public int width { get; set; }
    public int height { get; set; }
}

public class Texture2D : Texture
{
    public Texture2D(int width, int height) { this.width = width; this.height = height; }
}

public class RenderTexture : Texture
{
    public int depth { get; set; }
    public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
}

public class Mesh : Object
{
    internal Vector3[] verts = new Vector3[0];
    internal Vector2[] uvs = new Vector2[0];
    internal Color[] cols = new Color[0];
    internal int[] tris = new int[0];

    static T[] Copy<T>(T[] a) => a == null ? new T[0] : (T[])a.Clone();

    public Vector3[] vertices { get => Copy(verts); set => verts = Copy(value); }
    public Vector2[] uv { get => Copy(uvs); set => uvs = Copy(value); }
    public Color[] colors { get => Copy(cols); set => cols = Copy(value); }
    /// <summary>
    /// No index is checked against the vertex count here; Unity's Mesh refuses triangles that point
    /// past its vertices and logs an error.
    /// </summary>
    public int[] triangles { get => Copy(tris); set => tris = Copy(value); }
    public Bounds bounds { get; set; }

    public void Clear()
    {
        verts = new Vector3[0]; uvs = new Vector2[0]; cols = new Color[0]; tris = new int[0];
    }

    public void RecalculateBounds()
    {
        if (verts.Length == 0) { bounds = new Bounds(); return; }
        Vector3 lo = verts[0], hi = verts[0];
        foreach (var v in verts) { lo = Vector3.Min(lo, v); hi = Vector3.Max(hi, v); }
        bounds = new Bounds((lo + hi) * 0.5f, hi - lo);
    }
}

public static class Graphics
{
    public static void DrawMesh(Mesh mesh, Vector3 position, Quaternion rotation, Material material, int layer, Camera camera = null) =>
        DrawMesh(mesh, Matrix4x4.TRS(position, rotation, Vector3.one), material, layer, camera);

    // Queues the mesh for Engine.Drawn: as in Unity, it is drawn later, as it stands at the frame's end.
    public static void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int layer, Camera camera = null)
    {
        if (mesh == null) return;
        Engine.drawing.Add(new DrawCall { camera = camera, material = material, matrix = matrix, mesh = mesh });
    }
}
