// Plain stand-in of the Unity engine written for this project: Input (fed by the host), KeyCode, Time, Screen, Cursor.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), last = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition { get; set; }

        // Host side: held keys and axis values; a change shows as Down/Up during the next frame only.
        public static void SetKey(KeyCode key, bool isHeld) { if (isHeld) held.Add(key); else held.Remove(key); }
        public static void SetMouseButton(int button, bool isHeld) => SetKey(KeyCode.Mouse0 + button, isHeld);
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        internal static void Reset() { held.Clear(); last.Clear(); down.Clear(); up.Clear(); axes.Clear(); mousePosition = Vector3.zero; }
        internal static void NextFrame()
        {
            down = new HashSet<KeyCode>(held); down.ExceptWith(last);
            up = new HashSet<KeyCode>(last); up.ExceptWith(held);
            last = new HashSet<KeyCode>(held);
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => up.Contains(KeyCode.Mouse0 + button);
        /// <summary>
        /// Gives the value the host set, with no smoothing, and 0 for a name never set, while Unity
        /// throws for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0;
    }

    public enum KeyCode
    {
        Tab = 9, Escape = 27, Space = 32,
        Alpha1 = 49, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6,
        B = 98, E = 101, F, G, Q = 113,
        LeftShift = 304,
        Mouse0 = 323, Mouse1
    }

    public static class Time
    {
        internal static double now;
        internal static float delta;
        internal static int fixedSteps;
        internal static bool inFixed;
        internal static int frameCount;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        // Inside FixedUpdate steps: the fixed step.
        public static float deltaTime => inFixed ? fixedDeltaTime : delta;
        /// <summary>
        /// The last frame time with no smoothing, unlike Unity, which smooths it over frames.
        /// </summary>
        public static float smoothDeltaTime => delta;
        internal static void Reset() { now = 0; delta = 0; fixedSteps = 0; frameCount = 0; inFixed = false; fixedDeltaTime = 0.02f; }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        /// <summary>
        /// The fullscreen argument is ignored; only width and height are stored.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
    }

    public enum CursorLockMode { None, Locked }
    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
    }
}
