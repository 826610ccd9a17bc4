// Stand-in for Unity's GameObject (Unity 3 activation rules, component lookup, SendMessage, Find).
using System;
using System.Collections.Generic;

namespace UnityEngine;

public sealed class GameObject : Object
{
    internal readonly List<Component> components = new List<Component>();
    internal bool isAsset;
    internal bool activeSelf = true;

    public Transform transform { get; }
    /// <summary>
    /// Any int is kept as the layer in this stub, while Unity only accepts layers 0 to 31.
    /// </summary>
    public int layer { get; set; }
    /// <summary>
    /// Any string is accepted as a tag in this stub, unlike Unity, which raises an error for a tag
    /// not defined in the project.
    /// </summary>
    public string tag { get; set; } = "Untagged";

    public GameObject() : this("New Game Object") { }
    public GameObject(string name) : this(name, false) { }

    internal GameObject(string name, bool asset)
    {
        this.name = name;
        isAsset = asset;
        transform = new Transform { go = this };
        components.Add(transform);
        if (!asset) Engine.scene.Add(this);
    }

    // Unity 3: an object's own flag decides whether its scripts run; children are not touched.
    public bool active
    {
        get => activeSelf;
        set
        {
            if (value == activeSelf) return;
            activeSelf = value;
            if (isAsset || destroyed) return;
            foreach (var c in components.ToArray())
                if (value) c.Activated(); else c.Deactivated();
        }
    }

    public void SetActiveRecursively(bool state)
    {
        active = state;
        foreach (var child in transform.children.ToArray()) child.gameObject.SetActiveRecursively(state);
    }

    // Makes a freshly built hierarchy (a clone) part of the scene, then wakes its active objects.
    internal void EnterScene()
    {
        var all = new List<GameObject>();
        Collect(all);
        foreach (var g in all)
        {
            g.isAsset = false;
            Engine.scene.Add(g);
            foreach (var c in g.components) if (c is MonoBehaviour mb) Engine.behaviours.Add(mb);
        }
        foreach (var g in all)
            if (g.activeSelf && !g.destroyed)
                foreach (var c in g.components.ToArray()) c.Activated();
    }

    void Collect(List<GameObject> all)
    {
        all.Add(this);
        foreach (var child in transform.children) child.gameObject.Collect(all);
    }

    public T GetComponent<T>()
    {
        foreach (var c in components) if (c is T t) return t;
        return default;
    }

    public Component GetComponent(Type type)
    {
        foreach (var c in components) if (type.IsInstanceOfType(c)) return c;
        return null;
    }

    public T[] GetComponents<T>()
    {
        var r = new List<T>();
        foreach (var c in components) if (c is T t) r.Add(t);
        return r.ToArray();
    }

    public T GetComponentInChildren<T>()
    {
        var r = new List<T>();
        Gather(r, false, true);
        return r.Count > 0 ? r[0] : default;
    }

    public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

    public T[] GetComponentsInChildren<T>(bool includeInactive)
    {
        var r = new List<T>();
        Gather(r, includeInactive, false);
        return r.ToArray();
    }

    bool Gather<T>(List<T> r, bool includeInactive, bool firstOnly)
    {
        if (activeSelf || includeInactive)
            foreach (var c in components)
                if (c is T t) { r.Add(t); if (firstOnly) return true; }
        foreach (var child in transform.children)
            if (child.gameObject.Gather(r, includeInactive, firstOnly)) return true;
        return false;
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    public Component AddComponent(Type type)
    {
        if (type == typeof(Transform)) return transform;
        var c = (Component)Activator.CreateInstance(type, true);
        c.go = this;
        components.Add(c);
        if (!isAsset)
        {
            if (c is MonoBehaviour mb) Engine.behaviours.Add(mb);
            if (activeSelf) c.Activated();
        }
        return c;
    }

    public Renderer renderer => GetComponent<Renderer>();
    public Light light => GetComponent<Light>();
    public Camera camera => GetComponent<Camera>();
    public AudioSource audio => GetComponent<AudioSource>();
    public Collider collider => GetComponent<Collider>();
    public Animation animation => GetComponent<Animation>();

    public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
    public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);

    // Calls the named method on every script of this object (not sent to inactive objects).
    public void SendMessage(string methodName, object value, SendMessageOptions options)
    {
        bool received = false;
        if (activeSelf && !destroyed)
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed && Messages.Send(mb, methodName, value)) received = true;
        if (!received && options == SendMessageOptions.RequireReceiver)
            Debug.LogError("SendMessage " + methodName + " has no receiver!");
    }

    /// <summary>
    /// The whole name is compared, so a name with '/' is not read as a path down the hierarchy as
    /// Unity reads it; like Unity, only active objects are found.
    /// </summary>
    public static GameObject Find(string name)
    {
        foreach (var g in Engine.scene)
            if (!g.destroyed && g.activeSelf && g.name == name) return g;
        return null;
    }

    internal override void DestroyNow()
    {
        if (destroyed) return;
        transform.Detach();
        DestroyTree();
    }

    void DestroyTree()
    {
        foreach (var c in components.ToArray()) c.Removing();
        foreach (var child in transform.children.ToArray()) child.gameObject.DestroyTree();
        MarkDestroyed();
    }

    internal void MarkDestroyed()
    {
        destroyed = true;
        foreach (var c in components) c.destroyed = true;
    }
}
