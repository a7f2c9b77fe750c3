// Stand-in for the Unity engine (not rebuilt): logging, URLs, movies, scene loading, saved preferences,
// input and immediate-mode GUI. What a player would see printed is printed to the console.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Application
    {
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
        public static void LoadLevel(string name) { EngineHost.RequestScene(name); }
    }

    public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }

    public static class Handheld
    {
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            Console.WriteLine("PlayFullScreenMovie " + path);
            return true;
        }
    }

    /// <summary>Saved preferences: in memory, and in a plain text file when the host names one.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string path;

        /// <summary>The file the preferences are kept in; setting it reads what an earlier run saved. Null keeps them in memory.</summary>
        public static string FilePath
        {
            get { return path; }
            set
            {
                path = value;
                values.Clear();
                if (path == null || !File.Exists(path)) return;
                foreach (string line in File.ReadAllLines(path))
                {
                    string[] parts = line.Split('\t');
                    if (parts.Length < 3) continue;
                    values[parts[1]] = parts[0] == "i" ? int.Parse(parts[2]) : parts[0] == "f" ? float.Parse(parts[2], CultureInfo.InvariantCulture) : (object)parts[2];
                }
            }
        }

        public static void Save()
        {
            if (path == null) return;
            var lines = new List<string>();
            foreach (var pair in values)
                lines.Add((pair.Value is int ? "i" : pair.Value is float ? "f" : "s") + "\t" + pair.Key + "\t" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
            File.WriteAllLines(path, lines);
        }

        static T Get<T>(string key, T defaultValue) { return values.TryGetValue(key, out object v) && v is T t ? t : defaultValue; }
        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    public enum KeyCode { None, Escape, H }

    /// <summary>Input that the host sets; it holds for one frame.</summary>
    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>();
        public static Vector3 mousePosition;

        /// <summary>Holds a key (a KeyCode name) or a button (such as Fire1) for the next frame.</summary>
        public static void Press(string name) { held.Add(name); }
        internal static void Clear() { held.Clear(); }
        public static bool GetKey(KeyCode key) { return held.Contains(key.ToString()); }
        public static bool GetKeyDown(KeyCode key) { return held.Contains(key.ToString()); }
        public static bool GetButtonDown(string buttonName) { return held.Contains(buttonName); }
    }

    /// <summary>Immediate-mode GUI: what each script drew in its last OnGUI is kept for the host to read.</summary>
    public static class GUILayout
    {
        internal static string pressed;
        static List<string> current;
        static readonly Dictionary<MonoBehaviour, List<string>> drawn = new Dictionary<MonoBehaviour, List<string>>();

        internal static void Begin(MonoBehaviour owner) { drawn[owner] = current = new List<string>(); }

        /// <summary>The labels and buttons that script drew in its last OnGUI.</summary>
        public static List<string> Drawn(MonoBehaviour owner) { return drawn.TryGetValue(owner, out var list) ? list : new List<string>(); }

        /// <summary>The player presses the GUI button with that text in the next OnGUI.</summary>
        public static void Press(string text) { pressed = text; }

        public static void Label(string text) { current?.Add(text); }

        public static bool Button(string text)
        {
            current?.Add("[" + text + "]");
            return text == pressed;
        }

        public static void BeginHorizontal() { }
        public static void EndHorizontal() { }
    }
}

namespace UnityEngine.SceneManagement
{
    public class AsyncOperation { }

    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            EngineHost.RequestScene(sceneName);
            return new AsyncOperation();
        }

        public static void LoadScene(string sceneName) { EngineHost.RequestScene(sceneName); }
    }
}
