// Stands in for Unity's Time, PlayerPrefs (a text file), Debug and Application (printed lines), WWW (always fails: no network) and the inspector attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time => (float)(Engine.inFixed ? Engine.fixedTime : Engine.time);
        public static float deltaTime => Engine.inFixed ? fixedDeltaTime : Engine.FrameTime * Engine.timeScale;
        public static float unscaledDeltaTime => Engine.FrameTime;
        public static float fixedTime => (float)Engine.fixedTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get => Engine.timeScale; set => Engine.timeScale = Math.Max(0, value); }
    }

    // Kept in the file Engine.PrefsPath: one "type key value" line each (key and value escaped); written on every change.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> data;
        static string loadedFrom;

        internal static void Unload() { data = null; loadedFrom = null; }

        static Dictionary<string, object> Data
        {
            get
            {
                if (data != null && loadedFrom == Engine.PrefsPath) return data;
                data = new Dictionary<string, object>();
                loadedFrom = Engine.PrefsPath;
                if (loadedFrom != null && File.Exists(loadedFrom))
                    foreach (var line in File.ReadAllLines(loadedFrom))
                    {
                        var p = line.Split(' ');
                        if (p.Length != 3) continue;
                        string k = Uri.UnescapeDataString(p[1]), v = Uri.UnescapeDataString(p[2]);
                        data[k] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture) : p[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
                    }
                return data;
            }
        }

        static void Set(string key, object value) { Data[key] = value; Save(); }
        static T Get<T>(string key, T def) => Data.TryGetValue(key, out var v) && v is T t ? t : def;

        public static void SetInt(string key, int value) => Set(key, value);
        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static bool HasKey(string key) => Data.ContainsKey(key);
        public static void Save()
        {
            if (Engine.PrefsPath == null) return;
            File.WriteAllLines(Engine.PrefsPath, Data.Select(p =>
                (p.Value is int ? "i " : p.Value is float ? "f " : "s ") + Uri.EscapeDataString(p.Key) + " " +
                Uri.EscapeDataString(Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print("log: " + message);
        /// <summary>
        /// Draws nothing here; Unity shows the line in the Scene view for d seconds.
        /// </summary>
        public static void DrawLine(Vector3 a, Vector3 b, Color c, float d) { }
    }

    public static class Application
    {
        public static void OpenURL(string url) => Engine.Print("url: " + url);
    }

    // A web request that fails at once: there is no network here.
    public sealed class WWW : CustomYieldInstruction, IDisposable
    {
        public WWW(string url) { this.url = url; }
        public string url { get; }
        public string text => "";
        public string error => "no network";
        public override bool keepWaiting => false;
        public void Dispose() { }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class PropertyAttribute : Attribute { }

    public sealed class HeaderAttribute : PropertyAttribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }

    public sealed class RangeAttribute : PropertyAttribute
    {
        public readonly float min, max;
        public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
    }

    public sealed class TooltipAttribute : PropertyAttribute
    {
        public readonly string tooltip;
        public TooltipAttribute(string t) { tooltip = t; }
    }
}
