// Stand-in for Unity (UnityEngine): not the engine. Only the members the game calls.
// No device: the host sets the input state between frames and calls Input.EndFrame() after each frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { None = 0, Escape = 27 }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly bool[] held = new bool[3], down = new bool[3], up = new bool[3];
        static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static Touch[] touchList = new Touch[0];

        public static Vector3 mousePosition { get; set; }
        /// <summary>
        /// Stored but unused: touches never drive the mouse state here, while Unity with this on
        /// reports touches as mouse input.
        /// </summary>
        public static bool simulateMouseWithTouches { get; set; } = true;
        public static bool GetMouseButton(int button) => held[button];
        public static bool GetMouseButtonDown(int button) => down[button];
        public static bool GetMouseButtonUp(int button) => up[button];
        public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
        /// <summary>
        /// An unknown axis gives 0 here; Unity throws an ArgumentException.
        /// </summary>
        public static float GetAxis(string name) => axes.TryGetValue(name, out var v) ? v : 0f;
        public static int touchCount => touchList.Length;
        public static Touch GetTouch(int index) => touchList[index];

        // Host side.
        public static void SetMouseButton(int button, bool pressed)
        {
            if (pressed && !held[button]) down[button] = true;
            if (!pressed && held[button]) up[button] = true;
            held[button] = pressed;
        }
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed) keysHeld.Add(key);
            if (!pressed && keysHeld.Remove(key)) keysUp.Add(key);
        }
        public static void SetAxis(string name, float value) => axes[name] = value;
        public static void SetTouches(params Touch[] list) => touchList = list ?? new Touch[0];
        public static void EndFrame()
        {
            for (int i = 0; i < 3; i++) down[i] = up[i] = false;
            keysUp.Clear();
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        /// <summary>
        /// The fullscreen argument is ignored.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
    }

    public static class Caching
    {
        public static bool compressionEnabled { get; set; }
    }
}
