// Stand-in for the Unity engine: time, input, screen, logging, saved preferences, resources,
// application and platform services. Host sets what the engine would set.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine.SocialPlatforms
{
    // Game Center's types are not called; the namespace is kept for the scripts' using directive.
    public interface ILeaderboard
    {
    }
}

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; }
        public static float realtimeSinceStartup { get { return (float)Host.clock.Elapsed.TotalSeconds; } }
    }

    /// <summary>
    /// Only H, Q and S exist here, unlike Unity's KeyCode, which names every key and has other
    /// numeric values.
    /// </summary>
    public enum KeyCode
    {
        H,
        Q,
        S
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static Touch[] touches { get; internal set; }

        public static int touchCount { get { return touches.Length; } }

        public static bool GetKeyDown(KeyCode key)
        {
            return keys.Contains(key);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 640 by 960 here, while Unity reports the real screen or window
        /// size.
        /// </summary>
        public static int width { get { return 640; } }
        public static int height { get { return 960; } }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Host.Log(Convert.ToString(message, CultureInfo.InvariantCulture));
        }

        public static void LogError(object message)
        {
            Host.Log("Error: " + message);
        }

        public static void Break()
        {
            Host.Log("Debug.Break: the editor would pause here");
        }
    }

    // Kept in PlayerPrefs.txt in the data folder, one line a key: type, key and value, tab-separated.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        internal static void Load()
        {
            values.Clear();
            if (!File.Exists(FilePath))
                return;

            foreach (var parts in File.ReadAllLines(FilePath).Select(line => line.Split('\t')).Where(parts => parts.Length == 3))
            {
                if (parts[0] == "int")
                    values[parts[1]] = int.Parse(parts[2], CultureInfo.InvariantCulture);
                else if (parts[0] == "float")
                    values[parts[1]] = float.Parse(parts[2], CultureInfo.InvariantCulture);
                else
                    values[parts[1]] = parts[2];
            }
        }

        static void Set(string key, object value)
        {
            values[key] = value;
            // Every Set rewrites the whole file at once, while Unity writes PlayerPrefs only on
            // quit or on PlayerPrefs.Save.
            File.WriteAllLines(FilePath, values.Select(pair =>
                (pair.Value is int ? "int" : pair.Value is float ? "float" : "string") + "\t" + pair.Key + "\t" +
                Convert.ToString(pair.Value, CultureInfo.InvariantCulture)));
        }

        static T Get<T>(string key, T defaultValue)
        {
            object value;
            return values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
        public static string GetString(string key) { return Get(key, string.Empty); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
    }

    // Assets come from the Resources folder beside the program: NAME.png is a Texture2D and
    // NAME.guiskin a GUISkin, both named NAME; a missing one gives null.
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            Object asset;
            if (loaded.TryGetValue(path, out asset))
                return asset;

            var folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            var file = Directory.Exists(folder) ? Directory.GetFiles(folder, path + ".*").FirstOrDefault() : null;
            if (file != null && file.EndsWith(".png"))
                asset = new Texture2D { name = path };
            else if (file != null && file.EndsWith(".guiskin"))
                asset = new GUISkin { name = path };

            return loaded[path] = asset;
        }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        IPhonePlayer
    }

    public static class Application
    {
        public static string persistentDataPath { get; internal set; }

        /// <summary>
        /// This always answers LinuxPlayer, while Unity reports the platform actually running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        // Both load at the end of the frame.
        public static void LoadLevel(int index)
        {
            Host.pendingScene = index;
        }

        public static void LoadLevelAsync(int index)
        {
            Host.pendingScene = index;
        }

        public static void OpenURL(string url)
        {
            Host.Log("OpenURL: " + url);
        }
    }

    public static class RenderSettings
    {
        public static Material skybox { get; set; }
    }

    // No Game Center here: every report fails.
    public static class Social
    {
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            callback(false);
        }
    }
}
