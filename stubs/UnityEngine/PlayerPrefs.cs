// Stand-in for Unity's PlayerPrefs: one text file PlayerPrefs.txt under Application.persistentDataPath.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine;

public static class PlayerPrefs
{
    // File lines: <i|f|s> TAB key TAB value, with \\ \t \n \r escaped.
    static Dictionary<string, object> data;
    static string loadedFrom;

    static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

    static Dictionary<string, object> Data
    {
        get
        {
            string file = FilePath;
            if (data != null && loadedFrom == file) return data;
            data = new Dictionary<string, object>();
            loadedFrom = file;
            if (File.Exists(file))
                foreach (var line in File.ReadAllLines(file, Encoding.UTF8))
                {
                    string[] p = line.Split('\t');
                    if (p.Length != 3 || p[0].Length != 1) continue;
                    string key = Unescape(p[1]), v = Unescape(p[2]);
                    switch (p[0][0])
                    {
                        case 'i': if (int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i)) data[key] = i; break;
                        case 'f': if (float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out var f)) data[key] = f; break;
                        case 's': data[key] = v; break;
                    }
                }
            return data;
        }
    }

    internal static void Forget() => data = null;

    public static int GetInt(string key) => GetInt(key, 0);
    public static int GetInt(string key, int defaultValue) => Data.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
    public static float GetFloat(string key) => GetFloat(key, 0f);
    public static float GetFloat(string key, float defaultValue) => Data.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
    public static string GetString(string key) => GetString(key, "");
    public static string GetString(string key, string defaultValue) => Data.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
    public static bool HasKey(string key) => Data.ContainsKey(key);

    /// <summary>
    /// Each setter, including DeleteKey and DeleteAll, rewrites the whole file at once, while Unity
    /// keeps changes in memory until Save is called or the application quits.
    /// </summary>
    public static void SetInt(string key, int value) { Data[key] = value; Save(); }
    public static void SetFloat(string key, float value) { Data[key] = value; Save(); }
    public static void SetString(string key, string value) { Data[key] = value ?? ""; Save(); }
    public static void DeleteKey(string key) { if (Data.Remove(key)) Save(); }
    public static void DeleteAll() { Data.Clear(); Save(); }

    public static void Save()
    {
        var sb = new StringBuilder();
        var keys = new List<string>(Data.Keys);
        keys.Sort(string.CompareOrdinal);
        foreach (var k in keys)
        {
            object v = data[k];
            char type = v is int ? 'i' : v is float ? 'f' : 's';
            string text = v is float f ? f.ToString("R", CultureInfo.InvariantCulture) : v is int i ? i.ToString(CultureInfo.InvariantCulture) : (string)v;
            sb.Append(type).Append('\t').Append(Escape(k)).Append('\t').Append(Escape(text)).Append('\n');
        }
        File.WriteAllText(loadedFrom, sb.ToString(), new UTF8Encoding(false));
    }

    static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

    static string Unescape(string s)
    {
        var sb = new StringBuilder();
        for (int i = 0; i < s.Length; i++)
        {
            char c = s[i];
            if (c == '\\' && i + 1 < s.Length)
            {
                char n = s[++i];
                c = n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n;
            }
            sb.Append(c);
        }
        return sb.ToString();
    }
}
