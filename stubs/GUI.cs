// Stand-in for the Unity engine (no Unity on this machine): immediate-mode GUI. The host queues the
// events (Host.PressKey, Type, Click); what a Repaint draws is kept in Host.drawn.
namespace UnityEngine
{
    public enum EventType { MouseDown, KeyDown, Repaint }
    public enum FontStyle { Normal, Bold }
    public enum TextAnchor { UpperLeft, LowerLeft }

    public class Event
    {
        public static Event current { get; internal set; }
        public EventType type;
        public KeyCode keyCode;
        public char character;
        public Vector2 mousePosition;
        public bool isKey => type == EventType.KeyDown;
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(),
            focused = new GUIStyleState(), active = new GUIStyleState();
        public int fontSize;
        public FontStyle fontStyle;
        public TextAnchor alignment;
        public bool wordWrap;

        public GUIStyle() { }

        public GUIStyle(GUIStyle other)
        {
            normal.textColor = other.normal.textColor;
            hover.textColor = other.hover.textColor;
            focused.textColor = other.focused.textColor;
            active.textColor = other.active.textColor;
            fontSize = other.fontSize;
            fontStyle = other.fontStyle;
            alignment = other.alignment;
            wordWrap = other.wordWrap;
        }
    }

    public class GUISkin
    {
        public GUIStyle textField = new GUIStyle();
    }

    public static class GUI
    {
        public static GUISkin skin { get; } = new GUISkin();
        public static bool enabled { get; set; } = true;

        static void Draw(Rect position, string text)
        {
            if (Event.current?.type == EventType.Repaint) Host.drawn.Add((position, text));
        }

        public static string TextArea(Rect position, string text, GUIStyle style)
        {
            // Unlike Unity's TextArea, which edits the string from keyboard input, this returns
            // the text unchanged and ignores the style.
            Draw(position, text);
            return text;
        }

        /// <summary>
        /// True when a mouse-down event falls in the button.
        /// </summary>
        public static bool Button(Rect position, string text)
        {
            Draw(position, text);
            var e = Event.current;
            // Unity's Button returns true on release inside it and never while GUI.enabled is
            // false; this one fires on the mouse-down itself, whatever GUI.enabled says.
            return e != null && e.type == EventType.MouseDown && position.Contains(e.mousePosition);
        }
    }

    public static class GUIUtility
    {
        /// <summary>
        /// The stand-in's clipboard.
        /// </summary>
        public static string systemCopyBuffer { get; set; } = "";
    }
}
