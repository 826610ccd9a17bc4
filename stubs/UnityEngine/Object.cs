// Stand-in for Unity's Object: identity, destroyed-compares-to-null, Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    static int lastId;
    int id = ++lastId;
    string objectName = "";
    internal bool destroyed;

    public virtual string name { get => objectName; set => objectName = value; }
    public int GetInstanceID() => id;

    static bool Alive(Object o) => (object)o != null && !o.destroyed;

    public static bool operator ==(Object x, Object y)
    {
        bool ax = Alive(x), ay = Alive(y);
        return ax && ay ? ReferenceEquals(x, y) : ax == ay;
    }
    public static bool operator !=(Object x, Object y) => !(x == y);
    public static implicit operator bool(Object o) => Alive(o);
    public override bool Equals(object o) => (o == null || o is Object) && this == (Object)o;
    public override int GetHashCode() => id;
    public override string ToString() => name + " (" + GetType().FullName + ")";

    public static Object Instantiate(Object original) => Clone(original, false, default, default);
    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, true, position, rotation);

    public static void Destroy(Object obj) => Destroy(obj, 0f);
    public static void Destroy(Object obj, float t) { if (Alive(obj)) Engine.QueueDestroy(obj, t); }
    public static void DestroyObject(Object obj) => Destroy(obj, 0f);
    public static void DestroyObject(Object obj, float t) => Destroy(obj, t);
    public static void DestroyImmediate(Object obj)
    {
        if (!Alive(obj)) return;
        obj.DestroyNow();
        Engine.Compact();
    }

    internal virtual void DestroyNow() => destroyed = true;

    // Assets (materials, textures...) are copied shallowly under a new identity.
    internal virtual Object CloneAsset()
    {
        var copy = (Object)MemberwiseClone();
        copy.id = ++lastId;
        return copy;
    }

    static Object Clone(Object original, bool pose, Vector3 position, Quaternion rotation)
    {
        if (!Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
        var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
        GameObject source = original as GameObject ?? (original as Component)?.gameObject;
        if (source == null)
        {
            var copy = original.CloneAsset();
            copy.name = original.name + "(Clone)";
            return copy;
        }
        GameObject root = CopyNode(source, null, map);
        root.name = source.name + "(Clone)";
        foreach (var pair in map)
            if (pair.Key is Component c) ((Component)pair.Value).CopyFrom(c, map);
        Transform t = root.transform, st = source.transform;
        t.lp = pose ? position : st.position;
        t.lr = pose ? rotation : st.rotation;
        root.EnterScene();
        return map[original];
    }

    static GameObject CopyNode(GameObject src, Transform parent, Dictionary<Object, Object> map)
    {
        var g = new GameObject(src.name, true) { layer = src.layer, tag = src.tag };
        g.activeSelf = src.activeSelf;
        map[src] = g;
        map[src.transform] = g.transform;
        g.transform.lp = src.transform.lp;
        g.transform.lr = src.transform.lr;
        g.transform.ls = src.transform.ls;
        if (parent != null) g.transform.Attach(parent);
        foreach (var c in src.components)
        {
            if (c is Transform) continue;
            var n = (Component)Activator.CreateInstance(c.GetType(), true);
            n.go = g;
            g.components.Add(n);
            map[c] = n;
        }
        foreach (var child in src.transform.children) CopyNode(child.gameObject, g.transform, map);
        return g;
    }

    // Copies a serialized value for Instantiate: object references into the copied hierarchy are remapped,
    // arrays and lists are copied element by element, everything else is kept as is.
    internal static object CloneValue(object v, Dictionary<Object, Object> map)
    {
        switch (v)
        {
            case null: return null;
            case Object o: return map.TryGetValue(o, out var m) ? m : o;
            case Array a when a.Rank == 1:
                var arr = (Array)a.Clone();
                if (!a.GetType().GetElementType().IsValueType)
                    for (int i = 0; i < arr.Length; i++) arr.SetValue(CloneValue(a.GetValue(i), map), i);
                return arr;
            case IList list when v.GetType().IsGenericType:
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (var e in list) copy.Add(CloneValue(e, map));
                return copy;
            // A nested [Serializable] class instance stays shared between the original and the
            // copy here, whereas Unity's Instantiate gives the copy its own instance.
            default: return v;
        }
    }

    static readonly Dictionary<Type, FieldInfo[]> publicFields = new Dictionary<Type, FieldInfo[]>();

    internal static FieldInfo[] SerializedFields(Type t)
    {
        if (publicFields.TryGetValue(t, out var fs)) return fs;
        var list = new List<FieldInfo>();
        // Only public instance fields are collected, so a private field marked [SerializeField] is
        // left out here, although Unity serializes it and copies it on Instantiate.
        foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public))
            if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute))) list.Add(f);
        return publicFields[t] = list.ToArray();
    }
}
