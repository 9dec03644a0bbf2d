// Stand-in for NGUI's widgets (UIWidget, UILabel, UISprite, UITexture, UISpriteData), written from the game's callers.
// They only hold their state (text, colour, size...): nothing is drawn.
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected Pivot mPivot = Pivot.Center;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;

    public Color color { get { return mColor; } set { mColor = value; } }

    public float alpha
    {
        get { return mColor.a; }
        set { Color c = mColor; c.a = value; mColor = c; }
    }

    public Pivot pivot { get { return mPivot; } set { mPivot = value; } }
    public int width { get { return mWidth; } set { mWidth = Math.Max(0, value); } }
    public int height { get { return mHeight; } set { mHeight = Math.Max(0, value); } }
    public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

    /// <summary>
    /// Empty in this stub, unlike NGUI's UIWidget, which rounds the widget's position to whole
    /// pixels.
    /// </summary>
    public virtual void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
    [SerializeField] string mText = "";
    [SerializeField] int mFontSize = 16;

    public string text { get { return mText; } set { mText = value ?? ""; } }
    public int fontSize { get { return mFontSize; } set { mFontSize = Math.Max(0, value); } }

    public override string ToString() { return mText; }
}

public class UISpriteData
{
    public string name = "";
    public int x, y, width, height;
}

public class UISprite : UIWidget
{
    [SerializeField] string mSpriteName = "";

    public string spriteName { get { return mSpriteName; } set { mSpriteName = value ?? ""; } }

    // There is no atlas: the sprite's data is its name and its current size.
    public UISpriteData GetAtlasSprite()
    {
        return new UISpriteData { name = mSpriteName, width = mWidth, height = mHeight };
    }

    /// <summary>
    /// No atlas: the size read back is the current one, so width and height stay unchanged; NGUI
    /// takes them from the atlas sprite.
    /// </summary>
    public override void MakePixelPerfect()
    {
        UISpriteData sd = GetAtlasSprite();
        width = sd.width;
        height = sd.height;
    }
}

public class UITexture : UIWidget
{
    [SerializeField] Texture mTexture;
    [SerializeField] Rect mRect = new Rect(0f, 0f, 1f, 1f);

    public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }
    public Rect uvRect { get { return mRect; } set { mRect = value; } }

    public override void MakePixelPerfect()
    {
        if (mTexture == null) return;
        width = (int)mTexture.width;
        height = (int)mTexture.height;
    }
}
