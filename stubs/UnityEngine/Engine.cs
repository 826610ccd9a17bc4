// Stand-in for Unity's player loop: the host API that runs frames headless (not part of Unity's API).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine;

public class DrawCall
{
    public Camera camera;
    public Material material;
    public Matrix4x4 matrix;
    public Vector3[] vertices;
    public Vector2[] uv;
    public Color[] colors;
    public int[] triangles;
    internal Mesh mesh;
}

public static class Engine
{
    public const float FrameTime = 1f / 45f;
    public const float BlankClipLength = 10f;

    public static string ResourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");

    static string saveFolder = Path.Combine(AppContext.BaseDirectory, "Save");
    public static string SaveFolder
    {
        get { Directory.CreateDirectory(saveFolder); return saveFolder; }
        set { saveFolder = value; Directory.CreateDirectory(value); }
    }

    public static int FrameCount { get; private set; }
    public static bool QuitRequested { get; internal set; }
    public static int ScriptErrors { get; internal set; }   // exceptions thrown by scripts since Reset (logged, the frame goes on)
    public static event Action<AudioSource> SoundStarted;
    public static event Action<string> MovieStarted;
    public static List<DrawCall> Drawn { get; private set; } = new List<DrawCall>();
    public static List<GameObject> SceneObjects => scene.FindAll(g => !g.destroyed);

    internal static readonly List<GameObject> scene = new List<GameObject>();
    internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
    internal static List<DrawCall> drawing = new List<DrawCall>();
    static readonly List<AudioSource> sounds = new List<AudioSource>();
    static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();

    internal static void RaiseSoundStarted(AudioSource s) => SoundStarted?.Invoke(s);
    internal static void RaiseMovieStarted(string path) => MovieStarted?.Invoke(path);
    internal static void Listen(AudioSource s) { if (!s.listed) { s.listed = true; sounds.Add(s); } }
    internal static void QueueDestroy(Object o, float delay) => doomed.Add((o, Time.time + delay));

    internal static void Compact()
    {
        scene.RemoveAll(g => g.destroyed);
        behaviours.RemoveAll(b => b.destroyed);
    }

    // Also puts Screen, RenderSettings and Random back to their start values, as a new process would have them.
    public static void Reset()
    {
        foreach (var g in scene) g.MarkDestroyed();
        scene.Clear();
        behaviours.Clear();
        foreach (var s in sounds) s.listed = false;
        sounds.Clear();
        doomed.Clear();
        drawing = new List<DrawCall>();
        Drawn = new List<DrawCall>();
        FrameCount = 0;
        QuitRequested = false;
        ScriptErrors = 0;
        Time.Reset();
        Input.Reset();
        Screen.Reset();
        RenderSettings.Reset();
        Random.seed = 0;
        Resources.Clear();
        PlayerPrefs.Forget();
    }

    // No physics, only trigger contacts: a script with OnTriggerStay(Collider) hears of every enabled collider of
    // another object (outside its own hierarchy) whose bounds overlap its own object's collider.
    static void Triggers()
    {
        List<Collider> colliders = null;
        foreach (var b in behaviours.ToArray())
        {
            if (!b.Runs || !Messages.Has(b.GetType(), "OnTriggerStay")) continue;
            var mine = b.GetComponent<Collider>();
            if (mine == null || !mine.enabled) continue;
            if (colliders == null)
            {
                colliders = new List<Collider>();
                foreach (var g in scene)
                    if (!g.destroyed && g.activeSelf)
                        foreach (var c in g.GetComponents<Collider>()) if (c.enabled) colliders.Add(c);
            }
            Bounds box = mine.bounds;
            Transform root = Root(b.transform);
            // Any overlap counts here. Unity sends OnTriggerStay only when one of the colliders is
            // a trigger and a Rigidbody takes part.
            foreach (var c in colliders)
                if (Root(c.transform) != root && box.Intersects(c.bounds)) Messages.Send(b, "OnTriggerStay", c);
        }
    }

    static Transform Root(Transform t) { while (t.parent != null) t = t.parent; return t; }

    // One frame: time, touches, Start/Update, LateUpdate, OnRenderObject, audio, pending destroys.
    public static void Step()
    {
        FrameCount++;
        Time.Advance();
        Input.NextFrame();

        // Scripts that exist at the frame's start: pending Starts first, then Updates
        // (a script switched on meanwhile still gets its Start just before its first Update).
        Triggers();

        var snapshot = behaviours.ToArray();
        foreach (var b in snapshot)
            if (b.Runs && !b.started) { b.started = true; b.Call(Messages.Start); }
        foreach (var b in snapshot)
            if (b.Runs)
            {
                if (!b.started) { b.started = true; b.Call(Messages.Start); }
                if (b.Runs) b.Call(Messages.Update);
            }

        foreach (var b in behaviours.ToArray())
            if (b.Runs && b.started) b.Call(Messages.LateUpdate);

        foreach (var b in behaviours.ToArray())
            if (b.Runs) b.Call(Messages.OnRenderObject);

        foreach (var s in sounds.ToArray())
            if (!s.Advance(FrameTime)) { s.listed = false; sounds.Remove(s); }

        if (doomed.Count > 0)
        {
            float now = Time.time;
            var due = doomed.FindAll(d => d.at <= now);
            doomed.RemoveAll(d => d.at <= now);
            foreach (var d in due) if (d.obj) d.obj.DestroyNow();
            Compact();
        }

        foreach (var d in drawing)     // a queued mesh is drawn as it stands at the frame's end
        {
            d.vertices = d.mesh.vertices; d.uv = d.mesh.uv; d.colors = d.mesh.colors; d.triangles = d.mesh.triangles;
        }
        Drawn = drawing;
        drawing = new List<DrawCall>();
    }
}
