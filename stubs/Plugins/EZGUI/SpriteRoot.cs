// Stand-in for EZ GUI / SpriteManager 2 (SpriteRoot, SpriteRootMirror, SimpleSprite), written from the game's callers.
// A sprite only holds its state (size, anchor, colour, pixel area, vertices/UVs): no mesh is built, nothing is drawn.
using System;
using UnityEngine;

public class SpriteRoot : MonoBehaviour
{
    public enum ANCHOR_METHOD
    {
        UPPER_LEFT, UPPER_CENTER, UPPER_RIGHT,
        MIDDLE_LEFT, MIDDLE_CENTER, MIDDLE_RIGHT,
        BOTTOM_LEFT, BOTTOM_CENTER, BOTTOM_RIGHT,
        TEXTURE_OFFSET
    }

    public float width = 0f;
    public float height = 0f;
    public Vector3 offset = Vector3.zero;
    public ANCHOR_METHOD anchor = ANCHOR_METHOD.TEXTURE_OFFSET;
    public Color color = Color.white;
    public bool pixelPerfect = false;
    public bool hideAtStart = false;

    [NonSerialized] public bool uvsInitialized = false;

    protected bool m_hidden = false;
    protected bool m_deleted = false;

    public virtual void SetAnchor(ANCHOR_METHOD a) { anchor = a; }
    public virtual void SetColor(Color c) { color = c; }
    /// <summary>
    /// Only the fields change in this stub; EZ GUI's SpriteRoot also rebuilds the sprite's vertices
    /// for the new size.
    /// </summary>
    public virtual void SetSize(float w, float h) { width = w; height = h; }
    /// <summary>
    /// Only the flag is set in this stub; EZ GUI's SpriteRoot also turns the sprite's renderer off
    /// or on.
    /// </summary>
    public virtual void Hide(bool tf) { m_hidden = tf; }

    // Takes the sprite out of its (absent) manager; the object itself is left to the caller.
    public virtual void Delete()
    {
        m_deleted = true;
        m_hidden = true;
    }
}

[Serializable]
public class SpriteRootMirror
{
    public float width, height;
    public Vector3 offset;
    public SpriteRoot.ANCHOR_METHOD anchor;
    public Color color;
    public bool pixelPerfect, hideAtStart;

    public virtual void Mirror(SpriteRoot s)
    {
        width = s.width;
        height = s.height;
        offset = s.offset;
        anchor = s.anchor;
        color = s.color;
        pixelPerfect = s.pixelPerfect;
        hideAtStart = s.hideAtStart;
    }

    public virtual bool DidChange(SpriteRoot s)
    {
        return s.width != width || s.height != height || s.offset != offset || s.anchor != anchor
            || s.color != color || s.pixelPerfect != pixelPerfect || s.hideAtStart != hideAtStart;
    }
}

public class SimpleSprite : SpriteRoot
{
    public Vector2 lowerLeftPixel;
    public Vector2 pixelDimensions;

    Vector3[] m_vertices;
    Vector2[] m_uvs;

    public void SetLowerLeftPixel(Vector2 lowerLeft) { lowerLeftPixel = lowerLeft; uvsInitialized = false; }
    public void SetLowerLeftPixel(int x, int y) { SetLowerLeftPixel(new Vector2(x, y)); }
    public void SetPixelDimensions(Vector2 size) { pixelDimensions = size; uvsInitialized = false; }
    public void SetPixelDimensions(int x, int y) { SetPixelDimensions(new Vector2(x, y)); }

    public void SetVertices(Vector3[] vertices) { m_vertices = vertices == null ? null : (Vector3[])vertices.Clone(); }
    public void SetUVS(Vector2[] uvs) { m_uvs = uvs == null ? null : (Vector2[])uvs.Clone(); uvsInitialized = true; }
}
