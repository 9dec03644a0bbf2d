// Part of the Unity engine stand-in: text and 2D screen elements (UnityEngine.TextMesh, GUITexture, GUIText); state kept, nothing drawn.
namespace UnityEngine
{
    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Font font { get; set; }
        public float characterSize { get; set; } = 1f;
        public TextAnchor anchor { get; set; }
    }

    public class GUIElement : Behaviour
    {
        public virtual Rect GetScreenRect() => new Rect(0f, 0f, 0f, 0f);
    }

    public class GUITexture : GUIElement
    {
        public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Texture texture { get; set; }
        public Rect pixelInset { get; set; }

        // The inset placed at the transform's viewport position, scaled by its localScale in screen units.
        public override Rect GetScreenRect()
        {
            var t = transform;
            if (t == null) return pixelInset;
            Vector3 p = t.position, s = t.localScale;
            float sw = Screen.width, sh = Screen.height;
            Rect r = pixelInset;
            return new Rect(p.x * sw - s.x * sw * 0.5f + r.x, p.y * sh - s.y * sh * 0.5f + r.y, s.x * sw + r.width, s.y * sh + r.height);
        }
    }

    public class GUIText : GUIElement
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
    }
}
