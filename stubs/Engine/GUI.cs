// Stand-in for UnityEngine.GUI, GUILayout, GUISkin, GUIStyle and TextAnchor (the immediate-mode GUI of OnGUI): nothing
// is drawn; once a frame every live script gets OnGUI, its labels are recorded, a button is pressed when the host clicks
// its text, and a text area takes what the host types.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class GUI
    {
        static readonly GUISkin defaultSkin = new GUISkin();
        static GUISkin currentSkin = defaultSkin;
        static List<string> drawn = new List<string>();
        static string click, typed;

        /// <summary>Host: the labels of the latest OnGUI pass, in drawing order.</summary>
        public static IReadOnlyList<string> Labels { get; private set; } = new string[0];

        /// <summary>Host: in the coming frame's OnGUI pass, the first button with this text is pressed.</summary>
        public static void Click(string text) { click = text; }

        /// <summary>Host: in the coming frame's OnGUI pass, the first text area's text becomes this.</summary>
        public static void Type(string text) { typed = text; }

        public static GUISkin skin { get { return currentSkin; } set { currentSkin = value ?? defaultSkin; } }

        public static void Label(Rect position, string text) { Record(text); }

        public static bool Button(Rect position, string text)
        {
            if (click == null || click != text) return false;
            click = null;
            return true;
        }

        public static string TextArea(Rect position, string text)
        {
            if (typed == null) return text;
            string result = typed;
            typed = null;
            return result;
        }

        internal static void Record(string text) { drawn.Add(text ?? ""); }

        // Hooked as the Stubs assembly loads, so that OnGUI runs whether or not anything has touched GUI or Input yet:
        // at the end of each frame OnGUI sees the frame's input, then the one-frame input ends.
#pragma warning disable CA2255 // meant: the stand-in's own player loop must be hooked before any script runs
        [ModuleInitializer]
        internal static void HookFrame() { EngineHost.AfterFrame += () => { Pass(); Input.EndFrame(); }; }
#pragma warning restore CA2255

        static void Pass()
        {
            drawn = new List<string>();
            foreach (MonoBehaviour b in EngineHost.Live())
            {
                if (!b.started || b.destroyed || !b.enabled || !b.gameObject.activeInHierarchy) continue;
                currentSkin = defaultSkin;
                EngineHost.Call(b, "OnGUI", null, false);
            }
            Labels = drawn;
            click = null;
            typed = null;
        }
    }

    public static class GUILayout
    {
        public static void Label(string text, params GUILayoutOption[] options) { GUI.Record(text); }
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
        public static void EndScrollView() { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
    }

    public sealed class GUILayoutOption
    {
        internal GUILayoutOption() { }
    }

    public sealed class GUISkin : Object
    {
        readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();

        public GUIStyle GetStyle(string styleName)
        {
            if (!styles.TryGetValue(styleName, out GUIStyle style)) styles[styleName] = style = new GUIStyle();
            return style;
        }
    }

    public sealed class GUIStyle
    {
        public GUIStyle() { }
        public GUIStyle(GUIStyle other) { fontSize = other.fontSize; alignment = other.alignment; }

        public int fontSize { get; set; }
        public TextAnchor alignment { get; set; }
    }

    public enum TextAnchor { MiddleLeft, MiddleCenter }
}
