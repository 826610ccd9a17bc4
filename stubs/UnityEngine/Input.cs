// Stand-in for Unity's Input (keys, touches, tilt), fed by the host through the Set* methods.
using System.Collections.Generic;

namespace UnityEngine;

public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

public enum KeyCode
{
    None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Delete = 127,
    Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
    A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
    UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
    RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, Menu = 319,
    JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4,
    JoystickButton5, JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9,
    JoystickButton10, JoystickButton11, JoystickButton12, JoystickButton13, JoystickButton14,
    JoystickButton15, JoystickButton16, JoystickButton17, JoystickButton18, JoystickButton19
}

public struct Touch
{
    public int fingerId { get; internal set; }
    public Vector2 position { get; internal set; }
    public Vector2 deltaPosition { get; internal set; }
    public int tapCount { get; internal set; }
    public TouchPhase phase { get; internal set; }
}

public static class Input
{
    class Finger { public int id; public Vector2 pos, last; public bool down, seen; public TouchPhase phase; }

    static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), now = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
    static readonly List<Finger> fingers = new List<Finger>();
    static Touch[] frame = new Touch[0];
    static Vector3 tilt = new Vector3(0, 0, -1);

    /// <summary>
    /// Setting this changes nothing in this stub; in Unity, turning it off limits input to one
    /// touch.
    /// </summary>
    public static bool multiTouchEnabled { get; set; } = true;
    public static bool GetKey(KeyCode key) => now.Contains(key);
    public static bool GetKeyDown(KeyCode key) => now.Contains(key) && !before.Contains(key);
    public static bool GetKeyUp(KeyCode key) => !now.Contains(key) && before.Contains(key);
    public static bool anyKey => now.Count > 0;
    public static int touchCount => frame.Length;
    public static Touch[] touches => (Touch[])frame.Clone();
    public static Touch GetTouch(int index) => frame[index];
    public static Vector3 acceleration => tilt;

    // Host side: the state seen by the game changes at the next frame.
    public static void SetKey(KeyCode key, bool down) { if (down) held.Add(key); else held.Remove(key); }
    public static void SetAcceleration(Vector3 a) => tilt = a;

    public static void SetTouch(int fingerId, Vector2 screenPos)
    {
        Finger f = fingers.Find(x => x.id == fingerId);
        if (f == null || f.phase == TouchPhase.Ended)
        {
            if (f != null) fingers.Remove(f);
            fingers.Add(f = new Finger { id = fingerId, last = screenPos });
        }
        f.pos = screenPos;
        f.down = true;
    }

    public static void ReleaseTouch(int fingerId)
    {
        Finger f = fingers.Find(x => x.id == fingerId);
        if (f != null) f.down = false;
    }

    // Began the first frame, then Moved or Stationary, Ended the frame after release, then gone.
    internal static void NextFrame()
    {
        before.Clear(); before.UnionWith(now);
        now.Clear(); now.UnionWith(held);
        var list = new List<Touch>();
        foreach (var f in fingers.ToArray())
        {
            TouchPhase ph;
            if (!f.seen) ph = TouchPhase.Began;
            else if (f.phase == TouchPhase.Ended) { fingers.Remove(f); continue; }
            else if (!f.down) ph = TouchPhase.Ended;
            else ph = f.pos == f.last ? TouchPhase.Stationary : TouchPhase.Moved;
            // tapCount is always 1 here, while Unity counts quick repeated taps.
            list.Add(new Touch
            {
                fingerId = f.id, position = f.pos, deltaPosition = f.pos - f.last,
                tapCount = 1, phase = ph
            });
            f.seen = true; f.phase = ph; f.last = f.pos;
        }
        frame = list.ToArray();
    }

    internal static void Reset()
    {
        held.Clear(); now.Clear(); before.Clear(); fingers.Clear();
        frame = new Touch[0];
        tilt = new Vector3(0, 0, -1);
    }
}
