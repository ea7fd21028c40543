// Stand-in for the Unity engine: the immediate-mode GUI that LogToScreen draws with. Nothing is drawn;
// each OnGUI pass is recorded (Engine.GuiRecord) and Engine.ClickGui presses a button or toggle by label.
using System.Collections.Generic;

namespace UnityEngine {
    public class GUIStyleState {
        public Color textColor = Color.white;
    }

    public class GUIStyle {
        public int fontSize;
        public float fixedWidth, fixedHeight;
        public GUIStyleState normal = new GUIStyleState();
    }

    public sealed class GUISkin {
        public GUIStyle label = new GUIStyle();
        public GUIStyle button = new GUIStyle();
        public GUIStyle toggle = new GUIStyle();
        public GUIStyle window = new GUIStyle();
        public GUIStyle verticalScrollbar = new GUIStyle();
        public GUIStyle verticalScrollbarThumb = new GUIStyle();
        public GUIStyle horizontalScrollbar = new GUIStyle();
        public GUIStyle horizontalScrollbarThumb = new GUIStyle();
    }

    public class GUIContent {
        public string text;
        public string tooltip;

        public GUIContent(string text, string tooltip) {
            this.text = text;
            this.tooltip = tooltip;
        }
    }

    public class GUI {
        public delegate void WindowFunction(int id);

        internal static List<GuiEntry> s_Record = new List<GuiEntry>();
        internal static List<GuiEntry> s_Pass;
        internal static readonly List<string> s_PendingClicks = new List<string>();

        /// <summary>
        /// Scripts can't assign a skin in this stub, as the setter is internal; in Unity, GUI.skin
        /// has a public setter.
        /// </summary>
        public static GUISkin skin { get; internal set; } = new GUISkin();

        internal static void BeginPass() {
            s_Pass = new List<GuiEntry>();
        }

        internal static void EndPass() {
            s_Record = s_Pass;
            s_Pass = null;
            s_PendingClicks.Clear();
        }

        internal static void Reset() {
            s_Record = new List<GuiEntry>();
            s_Pass = null;
            s_PendingClicks.Clear();
            skin = new GUISkin();
        }

        internal static void Add(string kind, string text, Color color, bool value = false) {
            s_Pass?.Add(new GuiEntry { Kind = kind, Text = text, Color = color, Value = value });
        }

        // A pending Engine.ClickGui for this label, used up by the first control that has it.
        internal static bool TakeClick(string text) => s_Pass != null && s_PendingClicks.Remove(text);
    }

    public class GUILayout {
        /// <summary>
        /// The window function runs at once inside this call and the rect comes back unchanged.
        /// Unity's GUILayout.Window returns the rect resized to fit its contents.
        /// </summary>
        public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text) {
            GUI.Add("window", text, GUI.skin.window.normal.textColor);
            func(id);
            return screenRect;
        }

        public static void Label(string text) {
            GUI.Add("label", text, GUI.skin.label.normal.textColor);
        }

        public static bool Button(GUIContent content) {
            GUI.Add("button", content.text, GUI.skin.button.normal.textColor);
            return GUI.TakeClick(content.text);
        }

        public static bool Toggle(bool value, GUIContent content) {
            if (GUI.TakeClick(content.text)) value = !value;
            GUI.Add("toggle", content.text, GUI.skin.toggle.normal.textColor, value);
            return value;
        }

        /// <summary>
        /// The scroll position comes back exactly as given, so nothing ever scrolls. The layout
        /// group calls below do nothing.
        /// </summary>
        public static Vector2 BeginScrollView(Vector2 scrollPosition) => scrollPosition;
        public static void EndScrollView() { }
        public static void BeginHorizontal() { }
        public static void EndHorizontal() { }
    }
}
