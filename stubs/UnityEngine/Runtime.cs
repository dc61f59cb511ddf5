// Stand-in for the Unity engine (not Unity itself): time, application, input, screen, stored
// preferences, logging, resources, web requests and the device services the game's scripts call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale = 1;
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
    }

    public static class Application
    {
        static RuntimePlatform current = RuntimePlatform.Android;

        /// <summary>Android unless the host picks WindowsPlayer; never the editor.</summary>
        public static RuntimePlatform platform
        {
            get { return current; }
            set
            {
                if (value == RuntimePlatform.WindowsEditor) throw new ArgumentException("the stand-in never runs as the editor");
                current = value;
            }
        }

        public static bool quitRequested { get; internal set; }
        public static string loadedLevelName { get; internal set; }

        /// <summary>Loads the scene at the end of the current frame.</summary>
        public static void LoadLevel(string name) { Engine.pendingLevel = name; }

        /// <summary>
        /// The program keeps running; the call only logs and sets quitRequested for the host to
        /// check. Unity ends the player here.
        /// </summary>
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            quitRequested = true;
        }
    }

    public enum KeyCode
    {
        None, Escape, Space, Return, UpArrow, DownArrow, LeftArrow, RightArrow,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
    }

    public sealed class Gyroscope
    {
        public float updateInterval = 1f / 60;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        public static Vector3 acceleration { get; set; }
        public static Gyroscope gyro { get; } = new Gyroscope();
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

        /// <summary>The host presses a key: down in the next frame, held until released.</summary>
        public static void Press(KeyCode key)
        {
            held.Add(key);
            down.Add(key);
        }

        public static void Release(KeyCode key) { held.Remove(key); }
        internal static void EndFrame() { down.Clear(); }

        internal static void Reset()
        {
            held.Clear();
            down.Clear();
            acceleration = Vector3.zero;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed defaults that the host may overwrite, unlike Unity, where they are
        /// read-only properties giving the real screen size.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
    }

    /// <summary>Values kept in a file beside the program (or one the host names), as on a phone.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static bool loaded;

        public static void UseFile(string path)
        {
            file = path;
            loaded = false;
        }

        static T Get<T>(string key, T defaultValue)
        {
            if (!loaded)
            {
                loaded = true;
                values.Clear();
                if (File.Exists(file))
                    foreach (string[] f in File.ReadAllLines(file).Select(l => l.Split('\t')))
                        values[f[1]] = f[0] == "i" ? int.Parse(f[2]) : f[0] == "f" ? float.Parse(f[2], CultureInfo.InvariantCulture) : (object)f[2];
            }
            return values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;
        }

        static void Set(string key, object value)
        {
            Get(key, 0);
            values[key] = value;
            // Every Set rewrites the whole file at once, unlike Unity, which keeps changes in
            // memory until Save or quit.
            File.WriteAllLines(file, values.Select(kv => (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + kv.Key + "\t"
                + Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
        }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
    }

    public static class Debug
    {
        /// <summary>Where log lines go; the console unless the host or a test takes them.</summary>
        public static Action<string> output = Console.WriteLine;
        public static void Log(object message) { output(Convert.ToString(message)); }
        public static void LogWarning(object message) { output("Warning: " + message); }
        public static void LogError(object message) { output("Error: " + message); }
        public static void LogException(Exception e) { output("Exception: " + e); }
    }

    public static class GUI
    {
        /// <summary>The texts drawn in this frame's OnGUI.</summary>
        public static readonly List<string> labels = new List<string>();
        public static void Label(Rect position, string text) { labels.Add(text); }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    /// <summary>Reads the Resources folder beside the program: layout files are prefabs, text and csv files
    /// TextAssets; anything else (art, audio) is missing.</summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            if (cache.TryGetValue(path, out Object found)) return found;
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            Object o = null;
            if (file != null && file.EndsWith(".layout")) o = Engine.LoadLayout(File.ReadAllLines(file))[0];
            else if (file != null && (file.EndsWith(".txt") || file.EndsWith(".csv"))) o = new TextAsset { text = File.ReadAllText(file) };
            if (o != null) o.name = Path.GetFileName(path);
            return cache[path] = o;
        }

        public static Object[] LoadAll(string path)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (!Directory.Exists(dir)) return new Object[0];
            return Directory.GetFiles(dir).Select(f => Load(path + "/" + Path.GetFileNameWithoutExtension(f))).Where(o => o != null).ToArray();
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>A real HTTP GET in the background; text is empty until done or on failure.</summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<string> task;

        public WWW(string url)
        {
            task = Task.Run(async () =>
            {
                try { return await client.GetStringAsync(url); }
                catch (Exception) { return ""; }
            });
        }

        public bool isDone { get { return task.IsCompleted; } }
        public string text { get { return isDone ? task.Result : ""; } }
    }

    public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }

    /// <summary>Stands in for the device's movie player: prints the path and returns at once.</summary>
    public static class Handheld
    {
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            Debug.Log("movie: " + path);
            return true;
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public Rect rect = new Rect(0, 0, 1, 1);

        /// <summary>The active object tagged MainCamera that has a Camera.</summary>
        public static Camera main
        {
            // The Camera's enabled flag is not checked, unlike Unity, whose main skips disabled
            // cameras.
            get { return Engine.AllObjects().Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }

        /// <summary>Pixels of the screen for a world point, for an orthographic camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            float aspect = Screen.width * rect.width / (Screen.height * rect.height);
            // The camera's rotation is never applied and every camera is treated as orthographic,
            // unlike Unity, which uses the full view and projection.
            Vector3 local = p - transform.position;
            float vx = (local.x / (orthographicSize * aspect) + 1) / 2, vy = (local.y / orthographicSize + 1) / 2;
            return new Vector3((rect.x + vx * rect.width) * Screen.width, (rect.y + vy * rect.height) * Screen.height, local.z);
        }
    }

    /// <summary>Sound is not played: the art and audio of the game are blank.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying never returns to false, even for a clip that does not loop, unlike Unity,
        /// where it clears when the clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
    }

    public class AudioClip : Object { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is dropped, so AddComponent here never adds the required component, unlike
        /// Unity, which adds it.
        /// </summary>
        public RequireComponent(Type requiredComponent) { }
    }
}
