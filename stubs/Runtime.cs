// Stand-in for the Unity engine (not Unity's code): time, input, application, screen, logging,
// PlayerPrefs and scene management, fed frame by frame by the host program or a test.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's runtime services for whatever drives the frames. BeginFrame advances the
    /// clocks, and Input compares this frame's held keys with last frame's, which EndFrame saves.
    /// PlayerPrefs keep type-tagged strings in a tab-separated file under persistentDataPath.
    /// SceneManager moves asynchronous loads forward one step each time StepAsync is called.
    /// </summary>
    public static class Time
    {
        internal static bool inFixedStep;
        internal static int tick;
        static float scaledDelta, unscaledDelta;
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static int frameCount { get; private set; }
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : scaledDelta; } }
        public static float unscaledDeltaTime { get { return unscaledDelta; } }

        internal static void BeginFrame(float frame)
        {
            frameCount++;
            unscaledDelta = frame;
            scaledDelta = frame * timeScale;
            unscaledTime += frame;
            time += scaledDelta;
        }
        internal static void Reset() { time = unscaledTime = scaledDelta = unscaledDelta = 0; frameCount = tick = 0; timeScale = 1f; fixedDeltaTime = 0.02f; }
    }

    public enum KeyCode
    {
        None, Backspace, Delete, Tab, Return, Escape, Space, LeftShift, RightShift, UpArrow, DownArrow, LeftArrow, RightArrow,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Mouse0, Mouse1, Mouse2, JoystickButton0, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4,
        JoystickButton5, JoystickButton6, JoystickButton7
    }

    /// <summary>Input as the game's input settings define it; the host (or a test) holds keys frame by frame.</summary>
    public static class Input
    {
        static HashSet<string> held = new HashSet<string>(), before = new HashSet<string>();
        /// <summary>Named axes: keys that push them to -1 and to +1.</summary>
        public static readonly Dictionary<string, (string[] negative, string[] positive)> axes = new Dictionary<string, (string[], string[])>();
        /// <summary>Named buttons: the keys that press them.</summary>
        public static readonly Dictionary<string, string[]> buttons = new Dictionary<string, string[]>();
        public static Vector3 mousePosition { get; set; }
        public static Vector2 mouseScrollDelta { get; set; }

        /// <summary>Sets the keys held this frame, by Unity's key names ("a", "space", "left shift", "mouse 0").</summary>
        public static void Hold(IEnumerable<string> keys) { held = new HashSet<string>(keys.Select(k => k.ToLowerInvariant())); }
        internal static void EndFrame() { before = held; held = new HashSet<string>(held); }
        internal static void Reset() { held.Clear(); before.Clear(); mousePosition = Vector3.zero; }

        public static string KeyName(KeyCode key)
        {
            string n = key.ToString();
            if (n.StartsWith("Alpha")) return n.Substring(5);
            if (n.StartsWith("Mouse")) return "mouse " + n.Substring(5);
            if (n.StartsWith("JoystickButton")) return "joystick button " + n.Substring(14);
            if (n.EndsWith("Arrow")) return n.Substring(0, n.Length - 5).ToLowerInvariant();
            if (n == "LeftShift") return "left shift";
            if (n == "RightShift") return "right shift";
            return n.ToLowerInvariant();
        }

        public static bool GetKey(string name) { return held.Contains(name.ToLowerInvariant()); }
        public static bool GetKeyDown(string name) { name = name.ToLowerInvariant(); return held.Contains(name) && !before.Contains(name); }
        public static bool GetKeyUp(string name) { name = name.ToLowerInvariant(); return !held.Contains(name) && before.Contains(name); }
        public static bool GetKey(KeyCode key) { return GetKey(KeyName(key)); }
        public static bool GetKeyDown(KeyCode key) { return GetKeyDown(KeyName(key)); }
        public static bool GetKeyUp(KeyCode key) { return GetKeyUp(KeyName(key)); }
        public static bool GetMouseButton(int button) { return GetKey("mouse " + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown("mouse " + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp("mouse " + button); }

        static string[] ButtonKeys(string name) { return buttons.TryGetValue(name, out string[] keys) ? keys : new string[0]; }
        public static bool GetButton(string name) { return ButtonKeys(name).Any(GetKey); }
        public static bool GetButtonDown(string name) { return ButtonKeys(name).Any(GetKeyDown) && !ButtonKeys(name).Any(k => before.Contains(k)); }
        public static bool GetButtonUp(string name) { return ButtonKeys(name).Any(GetKeyUp) && !ButtonKeys(name).Any(GetKey); }

        public static float GetAxisRaw(string name)
        {
            if (name == "Mouse ScrollWheel") return mouseScrollDelta.y;
            if (axes.TryGetValue(name, out var axis))
                return (axis.positive.Any(GetKey) ? 1f : 0f) - (axis.negative.Any(GetKey) ? 1f : 0f);
            if (buttons.ContainsKey(name)) return GetButton(name) ? 1f : 0f;
            // An undefined axis gives 0 here, where Unity throws an ArgumentException.
            return 0f;
        }
        /// <summary>
        /// Returns the raw value with no smoothing, unlike Unity, whose GetAxis eases toward the
        /// target by the axis's gravity and sensitivity.
        /// </summary>
        public static float GetAxis(string name) { return GetAxisRaw(name); }
    }

    public static class Application
    {
        static string dataPath;
        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null)
                {
                    dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "survival-game");
                    Directory.CreateDirectory(dataPath);
                }
                return dataPath;
            }
            // Unity's persistentDataPath is read-only. This setter also creates the folder and
            // drops the cached PlayerPrefs, so they reload from the new place.
            set { dataPath = value; Directory.CreateDirectory(value); PlayerPrefs.Forget(); }
        }
        /// <summary>
        /// Always true here, where Unity gives false in the editor outside Play mode.
        /// </summary>
        public static bool isPlaying { get { return true; } }
        public static void Quit() { Engine.Quit(); }
    }

    public static class Screen
    {
        /// <summary>
        /// Plain fields with fixed defaults, unlike Unity's read-only properties that follow the
        /// window.
        /// </summary>
        public static int width = 1920;
        public static int height = 1080;
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
        public static void LogWarning(object message) { Engine.Log("Warning: " + message); }
        public static void LogError(object message) { Engine.Log("Error: " + message); }
        public static void LogException(Exception e) { Engine.Log("Exception: " + e); }
        /// <summary>
        /// The Debug draw calls do nothing here, where Unity draws these lines in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    }

    /// <summary>Kept in a file under Application.persistentDataPath, written on each change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        internal static void Forget() { values = null; }
        static Dictionary<string, string> Values()
        {
            if (values != null) return values;
            values = new Dictionary<string, string>();
            if (File.Exists(FilePath))
                foreach (string line in File.ReadAllLines(FilePath))
                {
                    int eq = line.IndexOf('\t');
                    if (eq > 0) values[line.Substring(0, eq)] = line.Substring(eq + 1);
                }
            return values;
        }
        static void Set(string key, string value)
        {
            Values()[key] = value;
            File.WriteAllLines(FilePath, values.Select(kv => kv.Key + "\t" + kv.Value));
        }
        static string Get(string key) { return Values().TryGetValue(key, out string v) ? v : null; }

        public static void SetInt(string key, int value) { Set(key, "i" + value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, "f" + value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, "s" + value); }
        public static int GetInt(string key, int defaultValue = 0) { string v = Get(key); return v != null && v[0] == 'i' ? int.Parse(v.Substring(1), CultureInfo.InvariantCulture) : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { string v = Get(key); return v != null && v[0] == 'f' ? float.Parse(v.Substring(1), CultureInfo.InvariantCulture) : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { string v = Get(key); return v != null && v[0] == 's' ? v.Substring(1) : defaultValue; }
        public static bool HasKey(string key) { return Get(key) != null; }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        readonly string sceneName;
        internal Scene(string name) { sceneName = name; }
        public string name { get { return sceneName; } }
        public bool isLoaded { get { return sceneName == Engine.ActiveSceneName; } }
    }

    public static class SceneManager
    {
        static readonly List<AsyncOperation> loading = new List<AsyncOperation>();
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return new Scene(Engine.ActiveSceneName); }
        public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
        /// <summary>
        /// The mode is ignored, so an Additive load replaces the scene as Single does, unlike
        /// Unity.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode) { Engine.RequestScene(sceneName); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new AsyncOperation { sceneName = sceneName };
            loading.Add(op);
            return op;
        }

        internal static void RaiseLoaded(string name) { sceneLoaded?.Invoke(new Scene(name), LoadSceneMode.Single); }

        // An asynchronous load reaches 0.9 over a few frames and activates once allowed.
        internal static void StepAsync()
        {
            foreach (AsyncOperation op in loading.ToList())
            {
                if (op.progress < 0.9f) { op.progress = Mathf.Min(0.9f, op.progress + 0.25f); continue; }
                if (!op.allowSceneActivation) continue;
                loading.Remove(op);
                Engine.LoadScene(op.sceneName);
                op.progress = 1f;
                op.isDone = true;
            }
        }
    }
}

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        public bool allowSceneActivation = true;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }
}
