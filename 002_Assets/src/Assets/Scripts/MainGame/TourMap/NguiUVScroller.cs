/*
 * Moves a UITexture's uvRect so the image appears to scroll. Setting Value wraps it into [0,1) and
 * rewrites the UV offset at once through Apply; changing Direction also reapplies it. Update
 * advances Value by Speed per second, so scrolling is automatic only when Speed is nonzero.
 */
using UnityEngine;

/// <summary>
/// UITexture の UV をずらして背景をスクロールさせる.
/// Value (0～1) がスクロール位置, Speed が 0 でなければ毎秒その分だけ Direction へ流れる.
/// </summary>
public class NguiUVScroller : MonoBehaviour {
    public enum ScrollDirection {
        ToUp,
        ToDown,
        ToLeft,
        ToRight,
    }

    [SerializeField]
    private UITexture _texture;
    [SerializeField]
    private ScrollDirection _direction = ScrollDirection.ToUp;
    [SerializeField]
    private float _speed = 0.0f;

    private float _value = 0.0f;

    public UITexture Texture {
        get {
            // Falls back to a UITexture on the same GameObject when none is assigned in the
            // inspector.
            if( _texture == null ) _texture = GetComponent<UITexture>();
            return _texture;
        }
    }

    public ScrollDirection Direction {
        get { return _direction; }
        set { _direction = value; Apply(); }
    }

    public float Value {
        get { return _value; }
        // Mathf.Repeat wraps in both directions, e.g. 1.25 becomes 0.25 and -0.25 becomes 0.75.
        set { _value = Mathf.Repeat( value, 1.0f ); Apply(); }
    }

    public bool IsVertical() {
        return _direction == ScrollDirection.ToUp || _direction == ScrollDirection.ToDown;
    }

    public bool IsHorizontal() {
        return _direction == ScrollDirection.ToLeft || _direction == ScrollDirection.ToRight;
    }

    void Update() {
        if( _speed != 0.0f ) {
            Value = _value + _speed * Time.deltaTime;
        }
    }

    // 逆向きは 1 - Value の位置になる.
    void Apply() {
        if( Texture == null ) return;
        Rect rect = Texture.uvRect;
        switch( _direction ) {
        // Only the axis of the current direction is written; the other offset keeps whatever value
        // it already had.
        case ScrollDirection.ToLeft:  rect.x = _value;        break;
        case ScrollDirection.ToRight: rect.x = 1.0f - _value; break;
        case ScrollDirection.ToDown:  rect.y = _value;        break;
        case ScrollDirection.ToUp:    rect.y = 1.0f - _value; break;
        }
        Texture.uvRect = rect;
    }
}
