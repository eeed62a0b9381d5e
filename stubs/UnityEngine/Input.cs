// Stand-in for the engine's input (UnityEngine): the host says which keys, buttons and axes are
// held and where the mouse and touches are; the game's calls answer from that, frame by frame.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { Escape, A, B, D, G, K, M, O, R, Z }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), lastKeys = new HashSet<KeyCode>();
        static readonly HashSet<string> buttons = new HashSet<string>(), lastButtons = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static List<Touch> touchList = new List<Touch>();

        // The host's side.
        public static void SetKey(KeyCode key, bool down) { if (down) keys.Add(key); else keys.Remove(key); }
        public static void SetButton(string button, bool down) { if (down) buttons.Add(button); else buttons.Remove(button); }
        public static void SetAxis(string axis, float value) { axes[axis] = value; }
        public static void SetTouches(params Touch[] touches) { touchList = touches.ToList(); }
        public static void ReleaseAll() { keys.Clear(); buttons.Clear(); axes.Clear(); touchList.Clear(); }
        internal static void EndFrame()
        {
            lastKeys.Clear(); lastKeys.UnionWith(keys);
            lastButtons.Clear(); lastButtons.UnionWith(buttons);
        }
        internal static void Reset() { ReleaseAll(); lastKeys.Clear(); lastButtons.Clear(); mousePosition = Vector3.zero; }

        // The game's side.
        public static Vector3 mousePosition;
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !lastKeys.Contains(key); }
        public static bool GetButton(string button) { return buttons.Contains(button); }
        public static bool GetButtonDown(string button) { return buttons.Contains(button) && !lastButtons.Contains(button); }
        public static float GetAxis(string axis) { float v; return axes.TryGetValue(axis, out v) ? v : 0; }
        /// <summary>The value as held: a stick's or trigger's analog value, -1, 0 or 1 for keys.</summary>
        public static float GetAxisRaw(string axis) { return GetAxis(axis); }
        public static bool anyKeyDown { get { return keys.Any(k => !lastKeys.Contains(k)) || buttons.Any(b => !lastButtons.Contains(b)); } }
        public static int touchCount { get { return touchList.Count; } }
        public static Touch GetTouch(int index) { return touchList[index]; }
    }
}
