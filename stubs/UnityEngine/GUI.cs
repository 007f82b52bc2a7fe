// Stand-in for the Unity engine's immediate-mode GUI: it records what a frame draws (Engine.Drawn) and
// reports the button clicks that the host makes.
namespace UnityEngine
{
    public enum TextAnchor
    {
        MiddleCenter
    }

    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor;
    }

    public class GUIStyle
    {
        public int fontSize;
        public TextAnchor alignment;
        public GUIStyleState normal = new GUIStyleState(), onNormal = new GUIStyleState(), focused = new GUIStyleState(),
            onFocused = new GUIStyleState(), active = new GUIStyleState(), hover = new GUIStyleState(), onHover = new GUIStyleState();

        public GUIStyle() { }

        /// <summary>
        /// Only fontSize and alignment are copied, and the states start empty; Unity's copy
        /// constructor copies every property of the style.
        /// </summary>
        public GUIStyle(GUIStyle other)
        {
            fontSize = other.fontSize;
            alignment = other.alignment;
        }
    }

    public class GUISkin
    {
        public GUIStyle window = new GUIStyle(), label = new GUIStyle(), button = new GUIStyle();
    }

    public static class GUI
    {
        public delegate void WindowFunction(int id);

        public static GUISkin skin { get; } = new GUISkin();
    }

    public sealed class GUILayoutOption { }

    public static class GUILayout
    {
        static string indent = "";

        static void Draw(string line) => Engine.Drawn.Add(indent + line);

        /// <summary>
        /// The window is drawn as a line and its function called at once; style and layout are
        /// ignored, and screenRect comes back unchanged.
        /// </summary>
        public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text, GUIStyle style, params GUILayoutOption[] options)
        {
            Draw("window \"" + text + "\"");
            indent = "  ";
            func(id);
            indent = "";
            return screenRect;
        }

        public static void Label(string text, params GUILayoutOption[] options) => Draw(text);

        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) => Draw(text);

        /// <summary>
        /// Returns true only when the host's pending GUI click matches the caption, whatever the
        /// mouse does.
        /// </summary>
        public static bool Button(string text, params GUILayoutOption[] options)
        {
            Draw("[" + text + "]");
            return Engine.TakeGuiClick(text);
        }

        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) => Button(text, options);

        public static GUILayoutOption MinHeight(float minHeight) => new GUILayoutOption();

        public static void FlexibleSpace() { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) => scrollPosition;
        public static void EndScrollView() { }
    }
}
