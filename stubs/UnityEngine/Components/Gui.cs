// Stand-in for the Unity engine (UnityEngine): the immediate-mode GUI (GUI, GUILayout, GUIStyle, GUISkin, GUIContent) and Gizmos. Nothing is drawn: buttons and text fields answer only the test hooks GUILayout.Click/Type.
using System;

namespace UnityEngine
{
    [Serializable]
    public class GUIStyleState
    {
        public Color textColor { get; set; } = Color.black;
        public Texture2D background { get; set; }
    }

    [Serializable]
    public class GUIStyle
    {
        public GUIStyle()
        {
        }

        public GUIStyle(GUIStyle other)
        {
            if (other == null) return;
            name = other.name;
            fontSize = other.fontSize;
            fontStyle = other.fontStyle;
            font = other.font;
            alignment = other.alignment;
            wordWrap = other.wordWrap;
            richText = other.richText;
            // Only the normal state's text color and background are copied, so hover and active
            // stay fresh. Unity's copy constructor copies every state.
            normal.textColor = other.normal.textColor;
            normal.background = other.normal.background;
        }

        public string name { get; set; } = string.Empty;
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; }
        public Font font { get; set; }
        public TextAnchor alignment { get; set; }
        public bool wordWrap { get; set; }
        public bool richText { get; set; } = true;
        public GUIStyleState normal { get; set; } = new GUIStyleState();
        public GUIStyleState hover { get; set; } = new GUIStyleState();
        public GUIStyleState active { get; set; } = new GUIStyleState();
    }

    public class GUISkin : ScriptableObject
    {
        public Font font { get; set; }
        public GUIStyle box { get; set; } = new GUIStyle { name = "box" };
        public GUIStyle button { get; set; } = new GUIStyle { name = "button" };
        public GUIStyle label { get; set; } = new GUIStyle { name = "label" };
        public GUIStyle textField { get; set; } = new GUIStyle { name = "textfield" };
        public GUIStyle toggle { get; set; } = new GUIStyle { name = "toggle" };
        public GUIStyle window { get; set; } = new GUIStyle { name = "window" };
    }

    [Serializable]
    public class GUIContent
    {
        public GUIContent()
        {
        }

        public GUIContent(string text)
        {
            this.text = text;
        }

        public GUIContent(string text, string tooltip)
        {
            this.text = text;
            this.tooltip = tooltip;
        }

        public GUIContent(Texture image)
        {
            this.image = image;
        }

        public string text { get; set; } = string.Empty;
        public string tooltip { get; set; } = string.Empty;
        public Texture image { get; set; }

        /// <summary>
        /// A new instance is returned on each read, so changes to it are lost. In Unity this is one
        /// shared static instance.
        /// </summary>
        public static GUIContent none
        {
            get { return new GUIContent(); }
        }
    }

    /// <summary>A layout option (a fixed width or height); kept only as a value.</summary>
    public sealed class GUILayoutOption
    {
        internal readonly string kind;
        internal readonly float value;

        internal GUILayoutOption(string kind, float value)
        {
            this.kind = kind;
            this.value = value;
        }
    }

    public class GUI
    {
        static GUISkin s_Skin;

        static GUI()
        {
            Host.Resetting += () =>
            {
                s_Skin = null;
                color = Color.white;
                backgroundColor = Color.white;
                contentColor = Color.white;
                enabled = true;
            };
        }

        /// <summary>The shared skin; made on first use and kept (its styles are changed in place by callers).</summary>
        public static GUISkin skin
        {
            get
            {
                if ((object)s_Skin == null || s_Skin == null)
                {
                    s_Skin = ScriptableObject.CreateInstance<GUISkin>();
                }
                return s_Skin;
            }
            set { s_Skin = value; }
        }

        public static Color color { get; set; } = Color.white;
        public static Color backgroundColor { get; set; } = Color.white;
        public static Color contentColor { get; set; } = Color.white;
        public static bool enabled { get; set; } = true;
        public static int depth { get; set; }
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

        /// <summary>
        /// The GUI calls draw nothing. Buttons never report a click, and fields, toggles and
        /// sliders return their input unchanged. Unity's GUI answers the user's mouse and keyboard.
        /// </summary>
        public static void Label(Rect position, string text) { }
        public static void Label(Rect position, string text, GUIStyle style) { }
        public static void Label(Rect position, GUIContent content) { }
        public static void Box(Rect position, string text) { }
        public static void Box(Rect position, string text, GUIStyle style) { }
        public static bool Button(Rect position, string text) { return false; }
        public static bool Button(Rect position, string text, GUIStyle style) { return false; }
        public static bool Button(Rect position, GUIContent content) { return false; }
        public static string TextField(Rect position, string text) { return text; }
        public static string TextField(Rect position, string text, GUIStyle style) { return text; }
        public static bool Toggle(Rect position, bool value, string text) { return value; }
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) { return value; }
    }

    public class GUILayout
    {
        // Test hooks: the host's mouse and keyboard for the immediate-mode GUI. A pending click presses the first
        // button drawn with that text in the next OnGUI pass; pending text is what the next text field drawn returns.
        static readonly System.Collections.Generic.List<string> s_Clicks = new System.Collections.Generic.List<string>();
        static readonly System.Collections.Generic.Queue<string> s_Typed = new System.Collections.Generic.Queue<string>();

        static GUILayout()
        {
            Host.Resetting += EndPass;
        }

        internal static void Click(string text) { s_Clicks.Add(text); }
        internal static void Type(string text) { s_Typed.Enqueue(text); }
        internal static void EndPass() { s_Clicks.Clear(); s_Typed.Clear(); }

        public static GUILayoutOption Width(float width) { return new GUILayoutOption("Width", width); }
        public static GUILayoutOption Height(float height) { return new GUILayoutOption("Height", height); }
        public static GUILayoutOption MinWidth(float minWidth) { return new GUILayoutOption("MinWidth", minWidth); }
        public static GUILayoutOption MinHeight(float minHeight) { return new GUILayoutOption("MinHeight", minHeight); }
        public static GUILayoutOption ExpandWidth(bool expand) { return new GUILayoutOption("ExpandWidth", expand ? 1f : 0f); }
        public static GUILayoutOption ExpandHeight(bool expand) { return new GUILayoutOption("ExpandHeight", expand ? 1f : 0f); }

        public static void Label(string text, params GUILayoutOption[] options) { }
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { }
        public static void Label(GUIContent content, params GUILayoutOption[] options) { }
        public static void Box(string text, params GUILayoutOption[] options) { }
        /// <summary>
        /// This returns true only by consuming one pending Click whose text equals the button's. A
        /// second button with the same text in the same pass gets false unless Click was called
        /// twice.
        /// </summary>
        public static bool Button(string text, params GUILayoutOption[] options) { return s_Clicks.Remove(text); }
        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return s_Clicks.Remove(text); }
        public static bool Button(GUIContent content, params GUILayoutOption[] options) { return s_Clicks.Remove(content.text); }
        /// <summary>
        /// Each text field drawn takes the next queued Type string, in drawing order, whatever
        /// field it is. With nothing queued it returns its input unchanged.
        /// </summary>
        public static string TextField(string text, params GUILayoutOption[] options) { return s_Typed.Count > 0 ? s_Typed.Dequeue() : text; }
        public static string TextField(string text, GUIStyle style, params GUILayoutOption[] options) { return s_Typed.Count > 0 ? s_Typed.Dequeue() : text; }
        public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { return value; }
        public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options) { return value; }
        public static void Space(float pixels) { }
        public static void BeginArea(Rect screenRect) { }
        public static void BeginArea(Rect screenRect, GUIStyle style) { }
        /// <summary>
        /// Begin and End calls are not matched here. Unity reports layout groups that are left
        /// unbalanced.
        /// </summary>
        public static void EndArea() { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options) { }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }
    }

    /// <summary>Editor gizmos: no-ops that keep the color and matrix set.</summary>
    public class Gizmos
    {
        static Gizmos()
        {
            Host.Resetting += () =>
            {
                color = Color.white;
                matrix = Matrix4x4.identity;
            };
        }

        public static Color color { get; set; } = Color.white;
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawRay(Vector3 from, Vector3 direction) { }
        public static void DrawRay(Ray r) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawIcon(Vector3 center, string name) { }
        public static void DrawIcon(Vector3 center, string name, bool allowScaling) { }
    }
}
