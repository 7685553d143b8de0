// Stand-in for the Unity engine's runtime services: Time, Input, Screen, Application, PlayerPrefs,
// Resources, Debug and JsonUtility, written from what the game's scripts call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>One frame is 1/60 s of game time times timeScale.</summary>
    public static class Time
    {
        internal static double now;
        public static float timeScale = 1;
        public static float deltaTime { get; private set; }
        public static float time => (float)now;

        internal static void Advance()
        {
            deltaTime = timeScale / 60f;
            now += deltaTime;
        }
    }

    public enum KeyCode { Escape }

    /// <summary>Fed by the host (Engine.MouseDown, MouseUp, KeyUp).</summary>
    public static class Input
    {
        internal static bool down, up, held;
        internal static KeyCode? released;
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetKeyUp(KeyCode key) => released == key;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 720 by 1280 portrait screen, where Unity reports the real window or display
        /// size.
        /// </summary>
        public static int width => 720;
        public static int height => 1280;
    }

    public enum SystemLanguage { English }

    public static class Application
    {
        static string dataPath;
        public static int targetFrameRate;
        /// <summary>
        /// Always English here, where Unity reports the operating system's language.
        /// </summary>
        public static SystemLanguage systemLanguage => SystemLanguage.English;

        /// <summary>The folder in GAME_DATA_PATH, else one under the user's local data folder.</summary>
        public static string persistentDataPath
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("GAME_DATA_PATH")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "OneTapRings");
                if (path != dataPath) { Directory.CreateDirectory(path); dataPath = path; }
                return path;
            }
        }

        public static void LoadLevel(string name) => Engine.LoadLevel(name);
        /// <summary>
        /// Only prints the link to the console; Unity hands it to the system to open, usually in a
        /// browser.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("[URL] opens " + url);
        public static void Quit() => Engine.quit = true;
    }

    /// <summary>Kept in PlayerPrefs.json in persistentDataPath, written on every change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string file;

        static Dictionary<string, string> Values
        {
            get
            {
                var path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (values == null || path != file)
                {
                    file = path;
                    values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
                }
                return values;
            }
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            File.WriteAllText(file, JsonSerializer.Serialize(values));
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Values.TryGetValue(key, out var v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, value.ToString("R", CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, value);
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    /// <summary>Reads Resources/&lt;path&gt;.* beside the game's assembly: images as Sprites, other files as TextAssets.</summary>
    public static class Resources
    {
        public static Object Load(string path)
        {
            var dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            if (!Directory.Exists(dir)) return null;
            foreach (var file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
            {
                if (Path.GetExtension(file).ToLowerInvariant() != ".png")
                    return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
                var b = File.ReadAllBytes(file);
                int w = b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19], h = b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23];
                var sprite = Sprite.Create(new Texture2D(w, h), new Rect(0, 0, w, h), new Vector2(.5f, .5f), 100);
                sprite.name = Path.GetFileName(path);
                return sprite;
            }
            return null;
        }
    }

    /// <summary>Writes to Player.log in persistentDataPath; never to the screen.</summary>
    public static class Debug
    {
        static StreamWriter log;
        static string logFile;

        public static void Log(object message) => Write(message?.ToString());

        internal static void LogException(Exception e)
        {
            Write(e.ToString());
            Console.Error.WriteLine(e.GetType().Name + ": " + e.Message);
        }

        static void Write(string line)
        {
            var path = Path.Combine(Application.persistentDataPath, "Player.log");
            if (path != logFile)
            {
                log?.Dispose();
                log = new StreamWriter(path, true) { AutoFlush = true };
                logFile = path;
            }
            log.WriteLine(line);
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
    }
}
