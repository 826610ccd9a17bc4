// Stand-in for Unity's Component, Behaviour and MonoBehaviour (script messages found by cached reflection).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

public class Component : Object
{
    internal GameObject go;

    public GameObject gameObject => go;
    public Transform transform => go?.transform;
    public override string name { get => go?.name; set { if (go != null) go.name = value; } }
    public string tag { get => go.tag; set => go.tag = value; }

    public T GetComponent<T>() => go.GetComponent<T>();
    public Component GetComponent(Type type) => go.GetComponent(type);
    public T[] GetComponents<T>() => go.GetComponents<T>();
    public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
    public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
    public T[] GetComponentsInChildren<T>(bool includeInactive) => go.GetComponentsInChildren<T>(includeInactive);

    public void SendMessage(string methodName) => go.SendMessage(methodName);
    public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);
    public void SendMessage(string methodName, object value, SendMessageOptions options) => go.SendMessage(methodName, value, options);

    public Renderer renderer => go.renderer;
    public Light light => go.light;
    public Camera camera => go.camera;
    public AudioSource audio => go.audio;
    public Collider collider => go.collider;
    public Animation animation => go.animation;

    // Hooks used by GameObject: the object became active / inactive, the component is being destroyed.
    internal virtual void Activated() { }
    internal virtual void Deactivated() { }
    internal virtual void Removing() { }

    // Instantiate: copy state from the original; map turns references into the original hierarchy into the clone's.
    internal virtual void CopyFrom(Component src, Dictionary<Object, Object> map) { }

    // Copies every field declared by one built-in class (its plain settings).
    internal void CopyDeclaredFields(Type type, Component src)
    {
        foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            f.SetValue(this, f.GetValue(src));
    }

    internal override void DestroyNow()
    {
        if (destroyed) return;
        if (this is Transform) { Debug.LogError("Destroying the transform component is not allowed."); return; }
        Removing();
        go?.components.Remove(this);
        destroyed = true;
    }
}

public class Behaviour : Component
{
    bool isEnabled = true;

    public bool enabled
    {
        get => isEnabled;
        set { if (isEnabled == value) return; isEnabled = value; EnabledChanged(); }
    }

    internal virtual void EnabledChanged() { }

    internal override void CopyFrom(Component src, Dictionary<Object, Object> map) => isEnabled = ((Behaviour)src).isEnabled;
}

public class MonoBehaviour : Behaviour
{
    internal bool awoken, started;
    MethodInfo[] messages;

    internal void Call(int message)
    {
        messages ??= Messages.For(GetType());
        var m = messages[message];
        if (m != null) Messages.Invoke(m, this, null);
    }

    bool InScene => go != null && !go.isAsset && !destroyed;
    internal bool Runs => awoken && InScene && enabled && go.activeSelf;

    internal override void Activated()
    {
        if (!awoken) { awoken = true; Call(Messages.Awake); }
        if (Runs) Call(Messages.OnEnable);
    }

    internal override void Deactivated() { if (awoken && enabled && InScene) Call(Messages.OnDisable); }

    internal override void EnabledChanged()
    {
        if (awoken && InScene && go.activeSelf) Call(enabled ? Messages.OnEnable : Messages.OnDisable);
    }

    internal override void Removing()
    {
        if (!awoken || !InScene) return;
        if (enabled && go.activeSelf) Call(Messages.OnDisable);
        Call(Messages.OnDestroy);
    }

    internal override void CopyFrom(Component src, Dictionary<Object, Object> map)
    {
        base.CopyFrom(src, map);
        foreach (var f in SerializedFields(GetType())) f.SetValue(this, CloneValue(f.GetValue(src), map));
    }
}

static class Messages
{
    internal const int Awake = 0, Start = 1, Update = 2, LateUpdate = 3, OnRenderObject = 4, OnDestroy = 5, OnEnable = 6, OnDisable = 7;
    /// <summary>
    /// The per-type lifecycle cache covers only these eight messages, so the frame loop never calls
    /// FixedUpdate or OnGUI, which Unity calls each frame; a script can still get them by name
    /// through SendMessage.
    /// </summary>
    static readonly string[] names = { "Awake", "Start", "Update", "LateUpdate", "OnRenderObject", "OnDestroy", "OnEnable", "OnDisable" };
    static readonly Dictionary<Type, MethodInfo[]> byType = new Dictionary<Type, MethodInfo[]>();
    static readonly Dictionary<(Type, string), MethodInfo> byName = new Dictionary<(Type, string), MethodInfo>();
    const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    internal static MethodInfo[] For(Type t)
    {
        if (byType.TryGetValue(t, out var ms)) return ms;
        ms = new MethodInfo[names.Length];
        for (int i = 0; i < names.Length; i++) ms[i] = Find(t, names[i], 0);
        return byType[t] = ms;
    }

    // The most derived method of that name taking at most maxArgs parameters, any visibility.
    static MethodInfo Find(Type t, string name, int maxArgs)
    {
        for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (var m in t.GetMethods(Declared))
                if (m.Name == name && m.GetParameters().Length <= maxArgs && !m.IsGenericMethodDefinition) return m;
        return null;
    }

    internal static bool Has(Type t, string name)
    {
        var key = (t, name);
        if (!byName.TryGetValue(key, out var m)) byName[key] = m = Find(t, name, 1);
        return m != null;
    }

    internal static bool Send(MonoBehaviour target, string name, object value)
    {
        var key = (target.GetType(), name);
        if (!byName.TryGetValue(key, out var m)) byName[key] = m = Find(key.Item1, name, 1);
        if (m == null) return false;
        var ps = m.GetParameters();
        object[] args = null;
        if (ps.Length == 1)
        {
            Type pt = ps[0].ParameterType;
            args = new[] { value == null && pt.IsValueType ? Activator.CreateInstance(pt) : value };
        }
        Invoke(m, target, args);
        return true;
    }

    // Like Unity, an exception thrown by a script is logged and the frame goes on.
    internal static void Invoke(MethodInfo m, object target, object[] args)
    {
        try { m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null); }
        catch (Exception e) { Engine.ScriptErrors++; Debug.LogError(e); }
    }
}
