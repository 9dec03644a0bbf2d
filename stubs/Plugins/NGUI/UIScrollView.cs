// Stand-in for NGUI's UIScrollView and UIScrollBar, written from the game's callers (no dragging, no drawing).
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical, Unrestricted, Custom }

    public Movement movement = Movement.Horizontal;
}

public class UIScrollBar : MonoBehaviour
{
    [SerializeField] float mValue = 0f;

    public float value
    {
        get { return mValue; }
        set { mValue = value < 0f ? 0f : value > 1f ? 1f : value; }
    }
}
