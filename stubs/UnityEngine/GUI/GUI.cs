// Part of the Unity engine stand-in: UnityEngine.GUI and GUILayout; OnGUI draws nothing and no control is edited.
// A click on a button (GUI.Click(label), the Player's `click LABEL`) is the one event: OnGUI runs for it on the
// next frame, and the button with that label answers true.
namespace UnityEngine
{
    public static class GUI
    {
        public delegate void WindowFunction(int id);

        private static GUISkin s_Skin;

        public static GUISkin skin
        {
            get => s_Skin ??= new GUISkin { name = "GameSkin" };
            set => s_Skin = value;
        }

        internal static string pendingClick;
        /// <summary>Clicks the IMGUI button labelled text: OnGUI runs on the next frame and that button answers true once.</summary>
        public static void Click(string text) { pendingClick = text; }
        internal static bool Clicked(string text)
        {
            if (pendingClick == null || pendingClick != text) return false;
            pendingClick = null;
            return true;
        }

        public static bool changed { get; set; }

        public static void Label(Rect position, string text) { }
        public static void Box(Rect position, string text) { }
        public static void DrawTexture(Rect position, Texture image) { }

        public static bool Button(Rect position, string text) => Clicked(text);

        public static bool Toggle(Rect position, bool value, string text) => value;

        public static string TextField(Rect position, string text) => text;
        public static string TextField(Rect position, string text, int maxLength) => text;

        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) => value;

        // A window's contents are its function: OnGUI runs it, so its buttons take a click.
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) { func?.Invoke(id); return clientRect; }
    }

    public static class GUILayout
    {
        public static GUILayoutOption Width(float width) => new GUILayoutOption(GUILayoutOption.Kind.Width, width);
        public static GUILayoutOption Height(float height) => new GUILayoutOption(GUILayoutOption.Kind.Height, height);
        public static GUILayoutOption MinWidth(float minWidth) => new GUILayoutOption(GUILayoutOption.Kind.MinWidth, minWidth);

        public static void Label(string text, params GUILayoutOption[] options) { }
        public static bool Button(string text, params GUILayoutOption[] options) => GUI.Clicked(text);
        public static string TextField(string text, params GUILayoutOption[] options) => text;
        public static int SelectionGrid(int selected, string[] texts, int xCount, GUIStyle style, params GUILayoutOption[] options) => selected;

        public static void Space(float pixels) { }
        public static void FlexibleSpace() { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) => scrollPosition;
        public static void EndScrollView() { }
    }
}
