// Stand-in for the Unity engine: immediate-mode GUI. Nothing is drawn; each control is recorded
// for Host's screen listing, and a button answers the press that Host has queued for it.
namespace UnityEngine
{
    public static class GUI
    {
        static GUISkin current;
        static readonly GUISkin defaultSkin = new GUISkin { name = "default" };

        // Null falls back to the default skin.
        public static GUISkin skin
        {
            get { return current ?? defaultSkin; }
            set { current = value; }
        }

        public static Color color { get; set; }
        public static Color backgroundColor { get; set; }
        /// <summary>
        /// The depth is only stored and never orders the OnGUI calls, while Unity uses it to order
        /// the GUI of different scripts.
        /// </summary>
        public static int depth { get; set; }

        internal static void Reset()
        {
            current = null;
            color = Color.white;
            backgroundColor = Color.white;
        }

        // A control's caption is its text, else its image's name, else its style's name, else
        // the name of its style's background.
        static string Caption(string text, Texture image, GUIStyle style)
        {
            if (!string.IsNullOrEmpty(text))
                return text;
            if (image != null)
                return image.name;
            if (!string.IsNullOrEmpty(style.name))
                return style.name;
            return style.normal.background != null ? style.normal.background.name : string.Empty;
        }

        public static bool Button(Rect position, string text) { return Button(position, text, skin.button); }
        public static bool Button(Rect position, Texture image) { return Host.Record("button", Caption(null, image, skin.button), position); }
        public static bool Button(Rect position, string text, GUIStyle style) { return Host.Record("button", Caption(text, null, style), position); }

        public static void Label(Rect position, Texture image) { Label(position, image, skin.label); }
        public static void Label(Rect position, string text, GUIStyle style) { Host.Record("label", Caption(text, null, style), position); }
        public static void Label(Rect position, Texture image, GUIStyle style) { Host.Record("label", Caption(null, image, style), position); }

        public static void DrawTexture(Rect position, Texture image)
        {
            Host.Record("texture", image != null ? image.name : string.Empty, position);
        }

        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
        {
            return Host.Slider(position, value, leftValue, rightValue);
        }

        /// <summary>
        /// This does nothing, so controls inside a group are recorded at their own rects, while
        /// Unity offsets them by the group's position and clips them to it.
        /// </summary>
        public static void BeginGroup(Rect position)
        {
        }

        public static void EndGroup()
        {
        }

        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical)
        {
            // The position passed in is always returned unchanged, so nothing ever scrolls; Unity
            // returns the position after the user's scrolling and offsets the contents.
            return scrollPosition;
        }

        public static void EndScrollView()
        {
        }
    }

    public class GUISkin : Object
    {
        public Font font;
        public GUIStyle button = new GUIStyle { name = "button" };
        public GUIStyle label = new GUIStyle { name = "label" };
        public GUIStyle verticalScrollbar = new GUIStyle { name = "verticalScrollbar" };
        public GUIStyle horizontalSlider = new GUIStyle { name = "horizontalSlider" };
        public GUIStyle horizontalSliderThumb = new GUIStyle { name = "horizontalSliderThumb" };
    }

    public class GUIStyle
    {
        public string name = string.Empty;
        public Font font;
        public int fontSize;
        public TextAnchor alignment;
        public bool wordWrap;
        public float fixedWidth;
        public float fixedHeight;
        public GUIStyleState normal = new GUIStyleState();
        public GUIStyleState active = new GUIStyleState();
        public RectOffset padding = new RectOffset();

        public GUIStyle()
        {
        }

        public GUIStyle(GUIStyle other)
        {
            name = other.name;
            font = other.font;
            fontSize = other.fontSize;
            alignment = other.alignment;
            wordWrap = other.wordWrap;
            fixedWidth = other.fixedWidth;
            fixedHeight = other.fixedHeight;
            normal = new GUIStyleState { textColor = other.normal.textColor, background = other.normal.background };
            active = new GUIStyleState { textColor = other.active.textColor, background = other.active.background };
            padding = new RectOffset(other.padding.left, other.padding.right, other.padding.top, other.padding.bottom);
        }
    }

    public class GUIStyleState
    {
        public Color textColor;
        public Texture2D background;
    }

    public enum TextAnchor
    {
        UpperLeft,
        UpperRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight
    }

    public class GUIText : Behaviour
    {
        public string text;
        public Font font;
        public int fontSize;
        public Material material = new Material();
        public TextAnchor anchor;
    }

    public class GUITexture : Behaviour
    {
        public Texture texture;
        public Rect pixelInset;
    }
}
