// Part of the Unity engine stand-in: immediate-mode GUI data (UnityEngine.GUISkin, GUIStyle, RectOffset, GUILayoutOption).
namespace UnityEngine
{
    /// <summary>
    /// GUISkin and GUIStyle only store values here. FindStyle checks the twelve built-in style
    /// properties in order and then customStyles, matching names in any case. GetStyle turns a miss
    /// into a new blank style carrying the asked name and logs nothing, where Unity logs a warning
    /// and returns the shared GUIStyle.none.
    /// </summary>
    public class RectOffset
    {
        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
        public int left { get; set; }
        public int right { get; set; }
        public int top { get; set; }
        public int bottom { get; set; }
    }

    public class GUIStyle
    {
        public GUIStyle() { }

        public string name { get; set; } = "";
        public int fontSize { get; set; }
        public TextAnchor alignment { get; set; }
        public Vector2 contentOffset { get; set; }
        public RectOffset border { get; set; } = new RectOffset();

        public static implicit operator GUIStyle(string str) => GUI.skin.GetStyle(str);
    }

    public sealed class GUISkin : ScriptableObject
    {
        public GUISkin() { name = ""; }
        public GUIStyle box { get; set; } = new GUIStyle { name = "box" };
        public GUIStyle label { get; set; } = new GUIStyle { name = "label" };
        public GUIStyle textField { get; set; } = new GUIStyle { name = "textfield" };
        public GUIStyle textArea { get; set; } = new GUIStyle { name = "textarea" };
        public GUIStyle button { get; set; } = new GUIStyle { name = "button" };
        public GUIStyle toggle { get; set; } = new GUIStyle { name = "toggle" };
        public GUIStyle window { get; set; } = new GUIStyle { name = "window" };
        public GUIStyle horizontalSlider { get; set; } = new GUIStyle { name = "horizontalslider" };
        public GUIStyle horizontalSliderThumb { get; set; } = new GUIStyle { name = "horizontalsliderthumb" };
        public GUIStyle verticalSlider { get; set; } = new GUIStyle { name = "verticalslider" };
        public GUIStyle verticalSliderThumb { get; set; } = new GUIStyle { name = "verticalsliderthumb" };
        public GUIStyle scrollView { get; set; } = new GUIStyle { name = "scrollview" };
        public GUIStyle[] customStyles { get; set; } = new GUIStyle[0];

        // A style by name (case-insensitive), or a blank one as Unity falls back to after its warning.
        public GUIStyle GetStyle(string styleName) => FindStyle(styleName) ?? new GUIStyle { name = styleName ?? "" };

        public GUIStyle FindStyle(string styleName)
        {
            if (styleName == null) return null;
            foreach (var s in new[] { box, label, textField, textArea, button, toggle, window, horizontalSlider, horizontalSliderThumb, verticalSlider, verticalSliderThumb, scrollView })
                if (s != null && string.Equals(s.name, styleName, System.StringComparison.OrdinalIgnoreCase)) return s;
            foreach (var s in customStyles)
                if (s != null && string.Equals(s.name, styleName, System.StringComparison.OrdinalIgnoreCase)) return s;
            return null;
        }
    }

    public sealed class GUILayoutOption
    {
        internal enum Kind { Width, Height, MinWidth, MaxWidth, MinHeight, MaxHeight, ExpandWidth, ExpandHeight }
        internal readonly Kind kind;
        internal readonly object value;
        internal GUILayoutOption(Kind kind, object value) { this.kind = kind; this.value = value; }
    }
}
