// Stand-in for NGUI's UIPanel, UIRoot, UIAnchor and UICamera, written from the game's callers (no drawing, no input).
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    [SerializeField] float mAlpha = 1f;
    [SerializeField] int mDepth = 0;
    [SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);

    public float alpha
    {
        get { return mAlpha; }
        set { mAlpha = value < 0f ? 0f : value > 1f ? 1f : value; }
    }

    public int depth { get { return mDepth; } set { mDepth = value; } }
    public Vector4 baseClipRegion { get { return mClipRange; } set { mClipRange = value; } }
}

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720;
}

public class UIAnchor : MonoBehaviour
{
    public Camera uiCamera;
}

public class UICamera : MonoBehaviour
{
}
