// Stand-in for Unity's built-in Camera, Light, Collider and Animation components (they keep their settings).
using System;
using System.Collections.Generic;

namespace UnityEngine;

public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }
public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

public class Camera : Behaviour
{
    public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
    public int eventMask { get; set; } = -1;
    public Color backgroundColor { get; set; } = new Color(0.192f, 0.302f, 0.475f, 0.02f);
    public float fieldOfView { get; set; } = 60f;
    public float nearClipPlane { get; set; } = 0.3f;
    public float farClipPlane { get; set; } = 1000f;
    public bool orthographic { get; set; }
    public float orthographicSize { get; set; } = 100f;
    public float depth { get; set; }
    public int cullingMask { get; set; } = -1;
    public RenderTexture targetTexture { get; set; }

    // Screen pixels (y up from the bottom-left), z = distance in front of the camera.
    public Vector3 WorldToScreenPoint(Vector3 p)
    {
        Transform t = transform;
        Vector3 v = Quaternion.Inverse(t.rotation) * (p - t.position);
        float w = Screen.width, h = Screen.height, aspect = w / h;
        float sx, sy;
        if (orthographic) { sx = v.x / (orthographicSize * aspect); sy = v.y / orthographicSize; }
        else
        {
            float f = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * v.z;
            sx = v.x / (f * aspect); sy = v.y / f;
        }
        return new Vector3((sx + 1f) * 0.5f * w, (sy + 1f) * 0.5f * h, v.z);
    }

    internal override void CopyFrom(Component src, Dictionary<Object, Object> map)
    {
        base.CopyFrom(src, map);
        CopyDeclaredFields(typeof(Camera), src);
    }
}

public class Light : Behaviour
{
    public Color color { get; set; } = Color.white;
    public float intensity { get; set; } = 1f;
    public float range { get; set; } = 10f;

    internal override void CopyFrom(Component src, Dictionary<Object, Object> map)
    {
        base.CopyFrom(src, map);
        CopyDeclaredFields(typeof(Light), src);
    }
}

public class Collider : Component
{
    public bool enabled { get; set; } = true;
    public bool isTrigger { get; set; }
    /// <summary>
    /// The base bounds here are only the object's position and scale, where Unity gives the world
    /// box of the collider's actual shape.
    /// </summary>
    public virtual Bounds bounds => new Bounds(transform.position, transform.lossyScale);

    internal override void CopyFrom(Component src, Dictionary<Object, Object> map) => CopyDeclaredFields(typeof(Collider), src);
}

// Axis-aligned: the box turns with nothing, it only moves and scales with its object.
public class BoxCollider : Collider
{
    public Vector3 center { get; set; }
    public Vector3 size { get; set; } = Vector3.one;
    public override Bounds bounds => new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale));

    internal override void CopyFrom(Component src, Dictionary<Object, Object> map) { base.CopyFrom(src, map); CopyDeclaredFields(typeof(BoxCollider), src); }
}

public class SphereCollider : Collider
{
    public Vector3 center { get; set; }
    public float radius { get; set; } = 0.5f;
    public override Bounds bounds
    {
        get { Vector3 s = transform.lossyScale; float d = 2f * radius * Mathf.Max(s.x, Mathf.Max(s.y, s.z)); return new Bounds(transform.TransformPoint(center), new Vector3(d, d, d)); }
    }

    internal override void CopyFrom(Component src, Dictionary<Object, Object> map) { base.CopyFrom(src, map); CopyDeclaredFields(typeof(SphereCollider), src); }
}

public class AnimationState
{
    public string name;
    public float speed = 1f;
    public float time;
    public WrapMode wrapMode;
}

// Keeps which clip plays; no clip data exists, so a played clip runs until stopped or replaced.
public class Animation : Behaviour
{
    Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
    string playing;

    public AnimationState this[string name]
    {
        get
        {
            if (!states.TryGetValue(name, out var s)) states[name] = s = new AnimationState { name = name };
            return s;
        }
    }

    /// <summary>
    /// Returns true for any name in this stub, where Unity returns false when no clip of that name
    /// exists.
    /// </summary>
    public bool Play(string name)
    {
        if (playing != name) this[name].time = 0f;
        playing = name;
        return true;
    }

    public void CrossFade(string name) => Play(name);
    /// <summary>
    /// fadeLength is ignored and the switch is instant, where Unity blends over that time.
    /// </summary>
    public void CrossFade(string name, float fadeLength) => Play(name);
    public void Stop() => playing = null;
    public bool IsPlaying(string name) => playing == name;

    internal override void CopyFrom(Component src, Dictionary<Object, Object> map)
    {
        base.CopyFrom(src, map);
        var a = (Animation)src;
        playing = a.playing;
        foreach (var s in a.states.Values)
            states[s.name] = new AnimationState { name = s.name, speed = s.speed, time = s.time, wrapMode = s.wrapMode };
    }
}
