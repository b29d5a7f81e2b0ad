// Stand-in for Unity's static services (Time, Input, PlayerPrefs, Application, Debug,
// SceneManager) and its events (UnityEvent): plain replacements. Input is set by the host, as the
// device would set it; PlayerPrefs live in memory for the run.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public static class Input
    {
        static readonly HashSet<string> keysDown = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly bool[] held = new bool[3];
        static readonly bool[] down = new bool[3];
        static readonly bool[] up = new bool[3];

        public static Vector3 mousePosition { get; set; }

        public static bool GetMouseButton(int button) => held[button];
        public static bool GetMouseButtonDown(int button) => down[button];
        public static bool GetMouseButtonUp(int button) => up[button];
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key.ToString().ToLower());
        public static bool GetKeyDown(string name) => keysDown.Contains(name);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;

        /// <summary>
        /// Host: the button is held this frame; down and up follow from the frame before.
        /// </summary>
        public static void SetMouseButton(int button, bool isHeld)
        {
            down[button] = isHeld && !held[button];
            up[button] = !isHeld && held[button];
            held[button] = isHeld;
        }

        /// <summary>
        /// Host: the key went down this frame.
        /// </summary>
        public static void PressKey(string name)
        {
            keysDown.Add(name);
        }

        /// <summary>
        /// Host: the axis value this frame, such as "Mouse X".
        /// </summary>
        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        internal static void EndFrame()
        {
            keysDown.Clear();
            axes.Clear();
            Array.Clear(down, 0, down.Length);
            Array.Clear(up, 0, up.Length);
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key) => prefs.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static float GetFloat(string key) => prefs.TryGetValue(key, out object v) && v is float f ? f : 0;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetFloat(string key, float value) => prefs[key] = value;
        public static void DeleteAll() => prefs.Clear();
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        public static string version { get; } = "1.0";
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Loads the scene at the end of the frame.
        /// </summary>
        public static void LoadScene(string sceneName) => Host.RequestLoad(sceneName);
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray())
            {
                call();
            }
        }
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => calls.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in calls.ToArray())
            {
                call(arg0);
            }
        }
    }
}

namespace UnityEngine.AI
{
}
