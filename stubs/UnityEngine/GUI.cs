// Stand-in for Unity's immediate-mode GUI (UnityEngine.GUI, GUIStyle, GUIContent): nothing is
// rendered; each call is recorded as it would appear on the screen (labels, textures, text
// fields and text areas, in screen coordinates after group and scroll-view offsets, clipped as
// Unity clips them), and text fields take keyboard focus and typed text from the scripted screen.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight
    }

    public sealed class GUIContent
    {
        public string text;
        public GUIContent(string text) { this.text = text; }
    }

    public sealed class GUIStyleState
    {
        public Color textColor = Color.black;
    }

    public sealed class GUIStyle
    {
        public int fontSize;
        public TextAnchor alignment;
        public bool wordWrap;
        public GUIStyleState normal = new GUIStyleState();
        public RectOffset padding = new RectOffset();

        public GUIStyle() { }

        public GUIStyle(GUIStyle other)
        {
            fontSize = other.fontSize;
            alignment = other.alignment;
            wordWrap = other.wordWrap;
            normal = new GUIStyleState { textColor = other.normal.textColor };
            padding = new RectOffset(other.padding.left, other.padding.right, other.padding.top, other.padding.bottom);
        }

        public static GUIStyle none { get { return new GUIStyle(); } }

        // Height of the text: lines of 1.25 font sizes, long lines wrapped at about half a font size a letter.
        public float CalcHeight(GUIContent content, float width)
        {
            // Unity measures the text with the style's font, while this stub only estimates, and a
            // fontSize of 0 is taken as 13 rather than the font's own default size.
            float size = fontSize > 0 ? fontSize : 13;
            int perLine = Math.Max(1, (int)((width - padding.horizontal) / (size * 0.55f)));
            int lines = 0;
            foreach (string line in (content.text ?? "").Split('\n'))
            {
                lines += wordWrap ? Math.Max(1, (line.Length + perLine - 1) / perLine) : 1;
            }
            return lines * size * 1.25f + padding.vertical;
        }
    }

    // One thing drawn in a frame, as the screen shows it.
    public sealed class Drawn
    {
        public string kind;      // "label", "texture", "field" or "area"
        public string text;
        public Rect rect;        // the visible part, in screen coordinates (origin top-left)
        public float alpha;
        public bool focused;

        public override string ToString()
        {
            string s = kind + " \"" + (text ?? "").Replace("\n", "\\n") + "\" " + rect;
            return focused ? s + " focused" : s;
        }
    }

    public static class GUI
    {
        public static Color color = Color.white;
        public static int depth;

        struct Frame { public float ox, oy; public Rect clip; }
        static readonly Stack<Frame> frames = new Stack<Frame>();
        static Frame current;
        internal static List<Drawn> drawn = new List<Drawn>();
        internal static MonoBehaviour owner;

        internal static void BeginScript(MonoBehaviour script)
        {
            owner = script;
            depth = script.guiDepth;
            color = Color.white;
            frames.Clear();
            current = new Frame { clip = new Rect(0, 0, Screen.width, Screen.height) };
            drawn = new List<Drawn>();
        }

        static Rect ToScreen(Rect r) { return new Rect(r.x + current.ox, r.y + current.oy, r.width, r.height); }

        static Rect Clip(Rect r, Rect c)
        {
            float x = Math.Max(r.x, c.x), y = Math.Max(r.y, c.y);
            return new Rect(x, y, Math.Min(r.xMax, c.xMax) - x, Math.Min(r.yMax, c.yMax) - y);
        }

        static Drawn Record(string kind, Rect position, string text)
        {
            Rect full = ToScreen(position);
            Rect vis = Clip(full, current.clip);
            if (vis.width <= 0 || vis.height <= 0) { return null; }
            Drawn d = new Drawn { kind = kind, text = text, rect = vis, alpha = color.a };
            drawn.Add(d);
            return d;
        }

        public static void Label(Rect position, string text) { Record("label", position, text); }
        /// <summary>
        /// The style is ignored here, while Unity draws the label with the style's font size,
        /// alignment, padding, wrapping and text colour.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) { Record("label", position, text); }
        /// <summary>
        /// Only the rectangle is recorded, while Unity draws the image scaled into it.
        /// </summary>
        public static void DrawTexture(Rect position, Texture image) { Record("texture", position, null); }

        /// <summary>
        /// The style is ignored in these text fields and area, unlike Unity, which lays out and
        /// draws the text with it.
        /// </summary>
        public static string TextField(Rect position, string text, GUIStyle style) { return Field("field", position, text, -1); }
        public static string TextField(Rect position, string text, int maxLength, GUIStyle style) { return Field("field", position, text, maxLength); }
        public static string TextArea(Rect position, string text, GUIStyle style) { return Field("area", position, text, -1); }

        // A press inside the field gives it focus; typed text goes to the focused field.
        static string Field(string kind, Rect position, string text, int maxLength)
        {
            Rect full = ToScreen(position);
            Rect vis = Clip(full, current.clip);
            bool focused = Engine.focusOwner == owner && Same(Engine.focusRect, full);
            if (Input.GetMouseButtonDown(0) && vis.Contains(Engine.MouseTopLeft()))
            {
                Engine.focusCandidate = owner;
                Engine.focusCandidateRect = full;
            }
            if (focused && Engine.typed != null)
            {
                text = Engine.ApplyTyped(text ?? "");
            }
            if (maxLength >= 0 && text != null && text.Length > maxLength) { text = text.Substring(0, maxLength); }
            Drawn d = Record(kind, position, text);
            if (d != null) { d.focused = focused; }
            return text;
        }

        static bool Same(Rect a, Rect b)
        {
            return Math.Abs(a.x - b.x) < 0.5f && Math.Abs(a.y - b.y) < 0.5f && Math.Abs(a.width - b.width) < 0.5f && Math.Abs(a.height - b.height) < 0.5f;
        }

        public static void BeginGroup(Rect position)
        {
            frames.Push(current);
            Rect full = ToScreen(position);
            current = new Frame { ox = full.x, oy = full.y, clip = Clip(full, current.clip) };
        }

        public static void EndGroup() { if (frames.Count > 0) { current = frames.Pop(); } }

        // As Unity: the scroll position is kept within the content, the view clips its content.
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, GUIStyle horizontalScrollbar, GUIStyle verticalScrollbar)
        {
            // The scrollbar styles are ignored and no scrollbars are recorded, while Unity draws
            // scrollbars when the content is larger than the view.
            scrollPosition.x = Mathf.Clamp(scrollPosition.x, 0, Math.Max(0, viewRect.width - position.width));
            scrollPosition.y = Mathf.Clamp(scrollPosition.y, 0, Math.Max(0, viewRect.height - position.height));
            frames.Push(current);
            Rect full = ToScreen(position);
            current = new Frame { ox = full.x - scrollPosition.x + viewRect.x, oy = full.y - scrollPosition.y + viewRect.y, clip = Clip(full, current.clip) };
            return scrollPosition;
        }

        public static void EndScrollView() { EndGroup(); }
    }
}
