/*
 * Applies shared press feedback to an NGUI button. On Awake it sets hover, pressed and disabled
 * colours to white and makes the button scale quickly, shrinking to 95% when pressed. Because of
 * ExecuteInEditMode this also runs in the editor, replacing inspector values unless _overwrite is
 * set.
 */
using UnityEngine;

/// <summary>
/// アプリケーション用ボタンスクリプト
/// </summary>
[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(UIButton))]
[RequireComponent(typeof(UIButtonScale))]
[ExecuteInEditMode()]
public class AppScaleButton : MonoBehaviour
{
    /// <summary>
    /// ボタンステート
    /// </summary>
    private enum State
    {
        Normal,
        Hover,
        Pressed,
    }

    /// <summary>
    /// When true, Awake leaves the button's own colour and scale settings untouched.
    /// </summary>
    [SerializeField] private bool _overwrite = false;    // 上書き編集モード

    BoxCollider _collider;
    UIButton    _button;
    UIButtonScale    _buttonScale;

    /// <summary>
    /// 起動
    /// </summary>
    void Awake()
    {
        if (_overwrite == false)
        {
            _collider    = GetComponent<BoxCollider>();
            _button      = GetComponent<UIButton>();
            _buttonScale = GetComponent<UIButtonScale>();
            _button.hover           = Color.white;
            _button.pressed         = Color.white;
            _button.disabledColor   = Color.white;

            // 0.05 seconds per scale tween. Z stays at 1, so only width and height shrink.
            _buttonScale.duration = 0.05f;
            _buttonScale.hover    = new Vector3(1.0f, 1.0f, 1.0f);
            _buttonScale.pressed  = new Vector3(0.95f, 0.95f, 1.0f);
        }
    }

}
