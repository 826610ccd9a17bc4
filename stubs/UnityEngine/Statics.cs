// Stand-in for Unity's static services: Time, Random, Application, SystemInfo, Screen, settings, Handheld, Debug.
using System;
using System.IO;

namespace UnityEngine;

public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }

public enum RuntimePlatform
{
    OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5,
    WindowsEditor = 7, IPhonePlayer = 8, PS3 = 9, XBOX360 = 10, Android = 11, NaCl = 12, LinuxPlayer = 13
}

public enum SystemLanguage
{
    Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
    Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
    Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
    Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown
}

// Fixed steps: every frame lasts Engine.FrameTime of real time.
public static class Time
{
    static double real, game;

    public static float deltaTime { get; private set; } = Engine.FrameTime;
    public static float timeScale { get; set; } = 1f;
    public static float time => (float)game;
    public static float realtimeSinceStartup => (float)real;
    public static int frameCount => Engine.FrameCount;
    public static float fixedDeltaTime { get; set; } = 0.02f;

    internal static void Advance()
    {
        // Real time advances by a fixed step per frame rather than by the wall clock, so
        // realtimeSinceStartup here does not follow elapsed time as Unity's does, and
        // targetFrameRate has no effect on it.
        real += Engine.FrameTime;
        deltaTime = Engine.FrameTime * timeScale;
        game += deltaTime;
    }

    internal static void Reset()
    {
        real = game = 0;
        timeScale = 1f;
        deltaTime = Engine.FrameTime;
    }
}

// Own xorshift generator: the same seed gives the same sequence.
public static class Random
{
    /// <summary>
    /// The same seed gives a different sequence here than in Unity, which uses its own generator
    /// and seeding.
    /// </summary>
    static int seedValue;
    static uint state;

    static Random() => seed = 0;

    public static int seed
    {
        get => seedValue;
        set
        {
            seedValue = value;
            uint s = (uint)value;
            s = (s ^ (s >> 16)) * 0x45d9f3bu;
            s = (s ^ (s >> 16)) * 0x45d9f3bu;
            s ^= s >> 16;
            state = s == 0 ? 0x9E3779B9u : s;
        }
    }

    static uint Next()
    {
        uint x = state;
        x ^= x << 13; x ^= x >> 17; x ^= x << 5;
        return state = x;
    }

    public static float value => (Next() >> 8) / 16777215f;
    public static float Range(float min, float max) => min + (max - min) * value;
    public static int Range(int min, int max) => max <= min ? min : (int)(min + (long)(Next() % (ulong)((long)max - min)));

    public static Vector3 insideUnitSphere
    {
        get
        {
            while (true)
            {
                var v = new Vector3(value * 2 - 1, value * 2 - 1, value * 2 - 1);
                if (v.sqrMagnitude <= 1f) return v;
            }
        }
    }

    public static Vector3 onUnitSphere
    {
        get
        {
            while (true)
            {
                Vector3 v = insideUnitSphere;
                float m = v.magnitude;
                if (m > 1e-4f) return v / m;
            }
        }
    }

    public static Vector2 insideUnitCircle
    {
        get
        {
            while (true)
            {
                var v = new Vector2(value * 2 - 1, value * 2 - 1);
                if (v.sqrMagnitude <= 1f) return v;
            }
        }
    }

    // Uniform over all rotations (Shoemake).
    public static Quaternion rotation
    {
        get
        {
            double u = value, a = 2 * Math.PI * value, b = 2 * Math.PI * value;
            double s1 = Math.Sqrt(1 - u), s2 = Math.Sqrt(u);
            return new Quaternion((float)(s1 * Math.Sin(a)), (float)(s1 * Math.Cos(a)), (float)(s2 * Math.Sin(b)), (float)(s2 * Math.Cos(b)));
        }
    }
}

public static class Application
{
    public static string persistentDataPath => Engine.SaveFolder;
    public static void Quit() => Engine.QuitRequested = true;
    public static int targetFrameRate { get; set; } = -1;
    /// <summary>
    /// Always reports LinuxPlayer, whatever the machine, while Unity reports the platform actually
    /// running.
    /// </summary>
    public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
    public static bool isPlaying => true;

    public static SystemLanguage systemLanguage
    {
        get
        {
            string l = Environment.GetEnvironmentVariable("LC_ALL");
            if (string.IsNullOrEmpty(l)) l = Environment.GetEnvironmentVariable("LANG") ?? "";
            l = l.ToLowerInvariant();
            // Only Japanese, French and German are recognised; every other locale, or none, gives
            // English, where Unity would report the actual language or Unknown.
            if (l.StartsWith("ja")) return SystemLanguage.Japanese;
            if (l.StartsWith("fr")) return SystemLanguage.French;
            if (l.StartsWith("de")) return SystemLanguage.German;
            return SystemLanguage.English;
        }
    }
}

public static class SystemInfo
{
    static string id;

    // /etc/machine-id, else a stable hash (FNV-1a) of the host name.
    public static string deviceUniqueIdentifier
    {
        get
        {
            if (id != null) return id;
            try { id = File.ReadAllText("/etc/machine-id").Trim(); } catch (Exception) { id = ""; }
            if (id.Length == 0)
            {
                ulong h = 14695981039346656037ul;
                foreach (char c in Environment.MachineName) { h ^= c; h *= 1099511628211ul; }
                id = h.ToString("x16");
            }
            return id;
        }
    }
}

public static class Screen
{
    public static int width { get; private set; }
    public static int height { get; private set; }
    public static int sleepTimeout { get; set; }
    public static bool fullScreen { get; set; }

    static Screen() => Reset();
    /// <summary>
    /// The screen always starts at 1280×800 full screen, and SetResolution only stores the numbers,
    /// while Unity reports and changes the real display size.
    /// </summary>
    internal static void Reset() { SetResolution(1280, 800, true); sleepTimeout = SleepTimeout.SystemSetting; }

    public static void SetResolution(int width, int height, bool fullscreen)
    {
        Screen.width = width;
        Screen.height = height;
        fullScreen = fullscreen;
    }
}

public static class SleepTimeout
{
    public const int NeverSleep = -1;
    public const int SystemSetting = -2;
}

public static class QualitySettings
{
    public static int vSyncCount { get; set; } = 1;
}

public static class RenderSettings
{
    public static Color ambientLight { get; set; }
    public static bool fog { get; set; }
    public static Color fogColor { get; set; }
    public static float fogStartDistance { get; set; }
    public static float fogEndDistance { get; set; }
    public static float fogDensity { get; set; }

    static RenderSettings() => Reset();

    internal static void Reset()
    {
        ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
        fog = false;
        fogColor = Color.gray;
        fogStartDistance = 0f;
        fogEndDistance = 300f;
        fogDensity = 0.01f;
    }
}

public static class Handheld
{
    public static bool PlayFullScreenMovie(string path) => PlayFullScreenMovie(path, Color.black, FullScreenMovieControlMode.Full);
    public static bool PlayFullScreenMovie(string path, Color bgColor) => PlayFullScreenMovie(path, bgColor, FullScreenMovieControlMode.Full);

    public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
    {
        // No movie is played and the call returns at once, while on a handheld Unity shows the
        // movie full screen and pauses the application until it ends.
        Engine.RaiseMovieStarted(path);
        return true;
    }
}

public static class Debug
{
    public static void Log(object message) => Console.Error.WriteLine(message);
    public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
    public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
}
