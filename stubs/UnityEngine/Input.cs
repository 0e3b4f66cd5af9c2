// Part of the stand-in for the Unity engine: keys and mouse buttons that the host's part presses (SetKey,
// SetMouseButton); a press shows in GetKeyDown during the next frame, a release in GetKeyUp.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_PressedPending = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_ReleasedPending = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_Pressed = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_Released = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; set; }

        public static void SetKey(KeyCode key, bool down)
        {
            if (down && s_Held.Add(key))
            {
                s_PressedPending.Add(key);
            }
            else if (!down && s_Held.Remove(key))
            {
                s_ReleasedPending.Add(key);
            }
        }

        public static void SetMouseButton(int button, bool down)
        {
            SetKey(KeyCode.Mouse0 + button, down);
        }

        public static bool GetKey(KeyCode key)
        {
            return s_Held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return s_Pressed.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return s_Released.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return GetKeyDown(KeyCode.Mouse0 + button);
        }

        internal static void BeginFrame()
        {
            s_Pressed.Clear();
            s_Pressed.UnionWith(s_PressedPending);
            s_PressedPending.Clear();
            s_Released.Clear();
            s_Released.UnionWith(s_ReleasedPending);
            s_ReleasedPending.Clear();
        }

        internal static void Reset()
        {
            s_Held.Clear();
            s_PressedPending.Clear();
            s_ReleasedPending.Clear();
            s_Pressed.Clear();
            s_Released.Clear();
            mousePosition = Vector3.zero;
        }
    }
}
