// Stand-in for the Unity engine (UnityEngine): time, input, application, screen, log, scenes and
// coroutine yields. The host sets input and the platform; nothing here renders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        public static float time;
    }

    public enum KeyCode { None, Return, Escape, K, UpArrow, DownArrow }

    public struct Touch
    {
        public Vector2 position;
        public float pressure;
        public float maximumPossiblePressure;
    }

    /// <summary>Set by the host: keys pressed this frame, held keys, axes and touches.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Touch[] touches = new Touch[0];

        public static void PressKey(KeyCode key) { down.Add(key); held.Add(key); }
        public static void ReleaseKey(KeyCode key) { held.Remove(key); }
        public static void SetAxis(string name, float value) { axes[name] = value; }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        /// <summary>
        /// An axis never set gives 0 here; Unity throws an ArgumentException for an axis not set up
        /// in its input settings.
        /// </summary>
        public static float GetAxisRaw(string name) { return axes.TryGetValue(name, out var v) ? v : 0; }

        internal static void EndFrame() { down.Clear(); }
        internal static void Clear() { down.Clear(); held.Clear(); axes.Clear(); touches = new Touch[0]; }
    }

    public enum RuntimePlatform { LinuxPlayer, WindowsPlayer, OSXPlayer, Android, IPhonePlayer }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static string lastOpenedURL;

        public static string persistentDataPath
        {
            get
            {
                // The folder comes from GAME_DATA_PATH or the temp folder and is created on read,
                // unlike Unity's fixed per-platform location.
                string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Path.GetTempPath(), "game-data");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void OpenURL(string url)
        {
            // Only records and logs the URL; Unity hands it to the system to open.
            lastOpenedURL = url;
            Debug.Log("OpenURL " + url);
        }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class Shader
    {
        static readonly List<string> names = new List<string>();
        public static int PropertyToID(string name)
        {
            if (!names.Contains(name)) names.Add(name);
            return names.IndexOf(name);
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Reads local files only ("file://"); done at once.</summary>
    public class WWW
    {
        public readonly string url;
        public string error;
        public Texture2D texture;
        public bool isDone { get { return true; } }

        public WWW(string url)
        {
            this.url = url;
            string path = url.StartsWith("file://") ? url.Substring(7) : url;
            if (File.Exists(path))
            {
                texture = Texture2D.FromPng(File.ReadAllBytes(path));
                if (texture == null) error = "not an image: " + path;
            }
            else
            {
                error = "not found: " + path;
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static string active = "";

        public static Scene GetActiveScene() { return new Scene { name = active }; }

        /// <summary>Destroys every object not kept by DontDestroyOnLoad; the host builds the
        /// new scene's objects.</summary>
        public static void LoadScene(string name)
        {
            // Objects go at once, during the call; Unity completes the load in a later frame.
            foreach (var g in PlayerLoop.objects.Where(o => o.transform.parent == null && !o.keep).ToList())
            {
                g.DestroyTree();
            }
            active = name;
            Debug.Log("LoadScene " + name);
        }
    }
}
