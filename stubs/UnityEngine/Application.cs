// Stand-in for Unity's engine: Application, Time, Input, Screen, SystemInfo, PlayerPrefs, Debug and their enums.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }
    public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
    }

    public static class Application
    {
        /// <summary>
        /// Always Android in this stub, whatever machine runs it; Unity reports the platform the
        /// player actually runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static bool isEditor => false;
        public static bool isPlaying => true;
        /// <summary>As on Android, the path of the installed package: "&lt;Host.AssetsPath&gt;.apk" (a name only;
        /// "jar:file://&lt;dataPath&gt;!/assets/F" URLs are served from Host.AssetsPath/F).</summary>
        public static string dataPath => Path.GetFullPath(Host.AssetsPath).TrimEnd('/', '\\') + ".apk";
        public static string persistentDataPath { get { Directory.CreateDirectory(Host.DataPath); return Host.DataPath; } }

        public static void LoadLevel(string name)
        {
            // An unknown scene is ignored here without any message; Unity logs an error saying
            // that the level could not be loaded.
            if (Host.SceneExists(name)) Host.pendingLoad = name;
        }
        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            var op = new AsyncOperation();
            if (Host.SceneExists(levelName)) { Host.pendingLoad = levelName; Host.pendingAsync = op; }
            return op;
        }
        public static void Quit() => Host.Quit();
    }

    public static class Time
    {
        /// <summary>1/30 s times timeScale (fixed frame step).</summary>
        public static float deltaTime => Host.deltaTime;
        public static float time => (float)Host.time;
        public static float timeScale { get => Host.timeScale; set => Host.timeScale = Math.Max(0f, value); }
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Host.keysNow.Contains(key);
        public static Vector3 mousePosition => Host.MousePosition;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 640 by 1136 pixels and 326 dpi here; Unity reports the real screen of the
        /// device.
        /// </summary>
        public static int width => 640;
        public static int height => 1136;
        public static float dpi => 326f;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
    }

    public static class SystemInfo
    {
        internal static string deviceId;
        /// <summary>Generated once per data folder and kept in &lt;DataPath&gt;/device_id.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (deviceId != null) return deviceId;
                string file = Path.Combine(Application.persistentDataPath, "device_id");
                if (File.Exists(file)) deviceId = File.ReadAllText(file).Trim();
                if (string.IsNullOrEmpty(deviceId)) { deviceId = Guid.NewGuid().ToString("N"); File.WriteAllText(file, deviceId); }
                return deviceId;
            }
        }
    }

    /// <summary>Kept in &lt;DataPath&gt;/playerprefs.json (JSON object of key -> "i:42" / "s:text"), written on every change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> prefs;
        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");

        internal static void Reload() => prefs = null;
        static Dictionary<string, string> Prefs
        {
            get
            {
                if (prefs != null) return prefs;
                prefs = new Dictionary<string, string>();
                try
                {
                    if (File.Exists(FilePath)) prefs = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) ?? prefs;
                }
                catch (Exception ex) { Console.WriteLine("WARNING: PlayerPrefs file unreadable, starting empty: " + ex.Message); }
                return prefs;
            }
        }

        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        public static int GetInt(string key) => Prefs.TryGetValue(key, out var v) && v.StartsWith("i:") && int.TryParse(v.Substring(2), out int i) ? i : 0;
        public static string GetString(string key) => Prefs.TryGetValue(key, out var v) && v.StartsWith("s:") ? v.Substring(2) : "";
        public static void SetInt(string key, int value) { Prefs[key] = "i:" + value; Save(); }
        public static void SetString(string key, string value) { Prefs[key] = "s:" + value; Save(); }
        public static void DeleteKey(string key) { if (Prefs.Remove(key)) Save(); }
        public static void DeleteAll() { Prefs.Clear(); Save(); }
        public static void Save()
        {
            string tmp = FilePath + ".tmp";
            File.WriteAllText(tmp, JsonSerializer.Serialize(Prefs, new JsonSerializerOptions { WriteIndented = true }));
            File.Move(tmp, FilePath, true);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(Text(message));
        /// <summary>
        /// The context argument is ignored; in Unity it picks the object that is highlighted when
        /// the message is selected in the Console.
        /// </summary>
        public static void Log(object message, Object context) => Log(message);
        public static void LogError(object message) => Console.WriteLine("ERROR: " + Text(message));
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogWarning(object message) => Console.WriteLine("WARNING: " + Text(message));
        public static void LogWarning(object message, Object context) => LogWarning(message);
        /// <summary>
        /// Draws nothing; Unity shows these lines in the Scene view of the editor.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
        static string Text(object m) => m == null ? "Null" : m.ToString();
    }
}
