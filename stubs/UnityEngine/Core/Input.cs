// Stand-in for the Unity engine (UnityEngine): Input (keys, mouse, touches) as set by the host, and Touch.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Touch
    {
        public Vector2 position { get; set; }

        public Vector2 deltaPosition { get; set; }

        public float deltaTime { get; set; }

        public TouchPhase phase { get; set; }
    }

    /// <summary>
    /// Read by the game; fed through Host (SetKey, PressKey, SetMouseButton, PressMouseButton, MousePosition, SetTouches).
    /// What the host sets between frames is seen from the next Host.Step on: a key held in frame N but not N-1 is "down"
    /// in frame N, released keys are "up" in the frame after.
    /// </summary>
    public static class Input
    {
        // What the host asks for.
        internal static readonly HashSet<KeyCode> s_HostHeld = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> s_HostPressOnce = new HashSet<KeyCode>();

        // The frame's view.
        private static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_Up = new HashSet<KeyCode>();

        internal static Vector3 s_MousePosition;
        internal static Touch[] s_Touches = new Touch[0];

        internal static void BeginFrame()
        {
            HashSet<KeyCode> now = new HashSet<KeyCode>(s_HostHeld);
            now.UnionWith(s_HostPressOnce);
            s_HostPressOnce.Clear();
            s_Down.Clear();
            s_Up.Clear();
            foreach (KeyCode k in now)
            {
                if (!s_Held.Contains(k))
                {
                    s_Down.Add(k);
                }
            }
            foreach (KeyCode k in s_Held)
            {
                if (!now.Contains(k))
                {
                    s_Up.Add(k);
                }
            }
            s_Held.Clear();
            s_Held.UnionWith(now);
        }

        internal static void Reset()
        {
            s_HostHeld.Clear();
            s_HostPressOnce.Clear();
            s_Held.Clear();
            s_Down.Clear();
            s_Up.Clear();
            s_MousePosition = new Vector3(0f, 0f, 0f);
            s_Touches = new Touch[0];
        }

        internal static KeyCode MouseKey(int button)
        {
            return (KeyCode)((int)KeyCode.Mouse0 + button);
        }

        public static bool GetKey(KeyCode key)
        {
            return s_Held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return s_Down.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return s_Up.Contains(key);
        }

        public static bool GetKey(string name)
        {
            // An unknown key name gives false here, where Unity throws an ArgumentException; names
            // are matched case-insensitively against KeyCode enum names rather than Unity's own
            // key-name strings.
            return TryParseKey(name, out KeyCode k) && GetKey(k);
        }

        public static bool GetKeyDown(string name)
        {
            return TryParseKey(name, out KeyCode k) && GetKeyDown(k);
        }

        public static bool GetKeyUp(string name)
        {
            return TryParseKey(name, out KeyCode k) && GetKeyUp(k);
        }

        private static bool TryParseKey(string name, out KeyCode key)
        {
            key = KeyCode.None;
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }
            string n = name.Replace(" ", string.Empty);
            if (n.Length == 1 && char.IsDigit(n[0]))
            {
                n = "Alpha" + n;
            }
            if (n == "up" || n == "down" || n == "left" || n == "right")
            {
                n += "arrow";
            }
            if (n == "enter")
            {
                n = "Return";
            }
            return Enum.TryParse(n, true, out key);
        }

        public static bool GetMouseButton(int button)
        {
            return GetKey(MouseKey(button));
        }

        public static bool GetMouseButtonDown(int button)
        {
            return GetKeyDown(MouseKey(button));
        }

        public static bool GetMouseButtonUp(int button)
        {
            return GetKeyUp(MouseKey(button));
        }

        public static bool anyKey
        {
            get { return s_Held.Count > 0; }
        }

        public static bool anyKeyDown
        {
            get { return s_Down.Count > 0; }
        }

        public static Vector3 mousePosition
        {
            get { return s_MousePosition; }
        }

        public static Vector2 mouseScrollDelta
        {
            // This stub always gives zero and the host cannot set it, while Unity reports the
            // scroll wheel's movement in the frame.
            get { return new Vector2(0f, 0f); }
        }

        public static bool mousePresent
        {
            get { return true; }
        }

        public static Touch[] touches
        {
            get { return (Touch[])s_Touches.Clone(); }
        }

        public static int touchCount
        {
            get { return s_Touches.Length; }
        }

        public static bool touchSupported
        {
            get { return false; }
        }

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= s_Touches.Length)
            {
                throw new ArgumentException("Index out of bounds.");
            }
            return s_Touches[index];
        }

        /// <summary>No axes are configured: always 0.</summary>
        public static float GetAxis(string axisName)
        {
            // Unity throws an ArgumentException instead when the axis name is not set up.
            return 0f;
        }

        public static bool GetButton(string buttonName)
        {
            // This stub always gives false, while Unity throws an ArgumentException for a button
            // name that is not set up.
            return false;
        }

        public static bool GetButtonDown(string buttonName)
        {
            return false;
        }
    }
}
