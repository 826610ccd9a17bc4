// Stand-in for Unity's Resources: text .prefab files from Engine.ResourcesFolder, blank assets otherwise.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine;

public class AsyncOperation
{
    /// <summary>
    /// Always reports finished, so code that waits on it goes on at once, whereas a Unity
    /// AsyncOperation can still be running when it is returned.
    /// </summary>
    public bool isDone => true;
    public float progress => 1f;
}

public static class Resources
{
    static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();

    internal static void Clear() => cache.Clear();

    public static Object Load(string path) => Load(path, typeof(Object));

    public static Object Load(string path, Type systemTypeInstance)
    {
        // Load without a type is treated as a GameObject load here, while Unity's Load(path)
        // returns the first asset of any type found at that path.
        Type type = systemTypeInstance == null || systemTypeInstance == typeof(Object) ? typeof(GameObject) : systemTypeInstance;
        if (!typeof(Object).IsAssignableFrom(type)) return null;
        var key = (path, type);
        if (!cache.TryGetValue(key, out var asset) || asset == null) cache[key] = asset = Make(path, type);
        return asset;
    }

    /// <summary>
    /// Nothing is unloaded: the cache keeps every loaded asset, unlike Unity, which frees assets
    /// that nothing references.
    /// </summary>
    public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();

    static Object Make(string path, Type type)
    {
        string name = Path.GetFileName(path);
        if (type == typeof(GameObject))
        {
            string file = Path.Combine(Engine.ResourcesFolder, path + ".prefab");
            // A missing prefab gives a new empty GameObject, and other asset types further down
            // give blank assets, where Unity's Resources.Load returns null for a path with no
            // asset.
            return File.Exists(file) ? Prefab.Read(file, name) : new GameObject(name, true);
        }
        if (typeof(Component).IsAssignableFrom(type))
        {
            var g = (GameObject)Load(path, typeof(GameObject));
            // If the prefab lacks the component, one is added and returned, whereas Unity returns
            // null.
            return g.GetComponent(type) ?? g.AddComponent(type);
        }
        Object o;
        if (type == typeof(Texture2D) || type == typeof(Texture)) o = new Texture2D(256, 256);
        else if (type == typeof(AudioClip)) o = new AudioClip { length = Engine.BlankClipLength };
        else if (type == typeof(Material)) o = new Material(Shader.Find("Diffuse"));
        else o = (Object)Activator.CreateInstance(type, true);
        o.name = name;
        return o;
    }
}

// Reads the .prefab text format: "child <name>" lines open an indented child, other lines add a component.
static class Prefab
{
    static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

    internal static GameObject Read(string file, string name)
    {
        var root = new GameObject(name, true);
        var open = new List<GameObject> { root };
        string[] lines = File.ReadAllLines(file, Encoding.UTF8);
        for (int n = 0; n < lines.Length; n++)
        {
            string line = lines[n].TrimEnd(), body = line.TrimStart();
            if (body.Length == 0 || body[0] == '#') continue;
            int depth = 0, spaces = 0;
            foreach (char ch in line)
            {
                if (ch == '\t') depth++;
                else if (ch == ' ') spaces++;
                else break;
            }
            depth += spaces / 4;
            try
            {
                if (depth >= open.Count) throw new FormatException("indented deeper than its object");
                open.RemoveRange(depth + 1, open.Count - depth - 1);
                GameObject owner = open[depth];
                var words = Split(body);
                if (words[0] == "child" && words.Count > 1)
                {
                    var child = new GameObject(body.Substring(5).Trim(), true);
                    child.transform.Attach(owner.transform);
                    open.Add(child);
                    continue;
                }
                Type type = FindType(words[0]) ?? throw new FormatException("unknown component type " + words[0]);
                Component c = type == typeof(Transform) ? owner.transform : owner.AddComponent(type);
                for (int i = 1; i < words.Count; i++)
                {
                    int eq = words[i].IndexOf('=');
                    if (eq <= 0) throw new FormatException("expected field=value, got " + words[i]);
                    Set(c, words[i].Substring(0, eq), words[i].Substring(eq + 1));
                }
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is OverflowException || e is IndexOutOfRangeException || e is InvalidCastException)
            {
                throw new FormatException(file + ":" + (n + 1) + ": " + e.Message, e);
            }
        }
        return root;
    }

    // Words separated by blanks; double quotes group a value that holds blanks.
    static List<string> Split(string s)
    {
        var words = new List<string>();
        var sb = new StringBuilder();
        bool quoted = false, any = false;
        foreach (char ch in s)
        {
            if (ch == '"') { quoted = !quoted; any = true; }
            else if (!quoted && char.IsWhiteSpace(ch))
            {
                if (any) { words.Add(sb.ToString()); sb.Clear(); any = false; }
            }
            else { sb.Append(ch); any = true; }
        }
        if (any) words.Add(sb.ToString());
        return words;
    }

    // By simple name: UnityEngine first, then every loaded assembly.
    static Type FindType(string name)
    {
        if (types.TryGetValue(name, out var t)) return t;
        t = typeof(Component).Assembly.GetType("UnityEngine." + name);
        if (t == null)
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] all;
                try { all = asm.GetTypes(); }
                catch (ReflectionTypeLoadException e) { all = e.Types; }
                foreach (var c in all)
                    if (c != null && c.Name == name && typeof(Component).IsAssignableFrom(c)) { t = c; break; }
                if (t != null) break;
            }
        if (t != null && !typeof(Component).IsAssignableFrom(t)) t = null;
        if (t != null) types[name] = t;
        return t;
    }

    static void Set(Component c, string member, string text)
    {
        Type t = c.GetType();
        FieldInfo f = t.GetField(member, BindingFlags.Instance | BindingFlags.Public);
        PropertyInfo p = f == null ? t.GetProperty(member, BindingFlags.Instance | BindingFlags.Public) : null;
        if (f == null && (p == null || !p.CanWrite)) throw new FormatException(t.Name + " has no public field or property " + member);
        object v = Parse(f?.FieldType ?? p.PropertyType, text);
        if (f != null) f.SetValue(c, v); else p.SetValue(c, v);
    }

    static object Parse(Type type, string text)
    {
        var inv = CultureInfo.InvariantCulture;
        float[] Floats(int min)
        {
            string[] parts = text.Split(',');
            if (parts.Length < min) throw new FormatException("expected " + min + " numbers in " + text);
            return Array.ConvertAll(parts, s => float.Parse(s, inv));
        }
        if (type == typeof(string)) return text;
        if (type == typeof(bool)) return bool.Parse(text);
        if (type.IsEnum) return Enum.Parse(type, text, true);
        if (type == typeof(Vector2)) { var a = Floats(2); return new Vector2(a[0], a[1]); }
        if (type == typeof(Vector3)) { var a = Floats(3); return new Vector3(a[0], a[1], a[2]); }
        if (type == typeof(Quaternion)) { var a = Floats(3); return Quaternion.Euler(a[0], a[1], a[2]); }
        if (type == typeof(Color)) { var a = Floats(3); return new Color(a[0], a[1], a[2], a.Length > 3 ? a[3] : 1f); }
        return Convert.ChangeType(text, type, inv);
    }
}
