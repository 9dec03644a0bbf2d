/*
 * Lock dialog that either plays an unlock slide or closes itself. Initialize must come after
 * Awake, which resets NeedCoins to 0, and before Start, which writes the coin count to the label.
 * A click plays the position tween in unlock mode, or plays the alpha and scale tweens in reverse
 * otherwise, and marks the dialog triggered. The NGUI finish callback then sets IsFinished and,
 * outside unlock mode, destroys the dialog.
 */
using UnityEngine;

public class LockDialog : MonoBehaviour {
    #region property
    private TweenAlpha    AlphaTweener    { get; set; }
    private TweenScale    ScaleTweener    { get; set; }
    private TweenPosition PositionTweener { get; set; }
    private UILabel       CoinLabel       { get; set; }

    public bool IsTriggered { get; private set; }
    public bool IsFinished  { get; private set; }

    private int  NeedCoins    { get; set; }
    private bool IsUnlockMode { get; set; }
    #endregion

    /// <summary>
    /// 初期化
    /// </summary>
    public void Initialize( bool isUnlockMode, int coins ) {
        IsUnlockMode = isUnlockMode;
        NeedCoins    = coins;
    }

    //===========================================================
    // private method
    //===========================================================
    /// <summary>
    /// Awake
    /// </summary>
    private void Awake() {
        AlphaTweener    = GetComponent<TweenAlpha>();
        ScaleTweener    = GetComponent<TweenScale>();
        PositionTweener = GetComponent<TweenPosition>();
        CoinLabel = Helper.FindChildComponent<UILabel>( gameObject, "LockDialogCoinLabel", true );

        NeedCoins = 0;
    }

    /// <summary>
    /// Start
    /// </summary>
    private void Start() {
        // The slide stays off until an unlock-mode click enables it.
        PositionTweener.enabled = false;
        CoinLabel.text = string.Empty + NeedCoins;
    }

    /// <summary>
    /// クリック
    /// </summary>
    private void OnClick() {
        if( IsUnlockMode ) {
            AudioManager.SeOut( SeDataIndex.SE_ITEM_EQUIP );
            PositionTweener.enabled = true;
        }
        else {
			AlphaTweener.PlayReverse();
			ScaleTweener.PlayReverse();
        }
        IsTriggered = true;
    }

    /// <summary>
    /// 終了
    /// </summary>
    public void OnFinish_fromNGUI() {
        // Finish callbacks that arrive before any click are ignored.
        if( IsTriggered ) {
            IsFinished = true;

            if( !IsUnlockMode ) {
                Destroy( gameObject );
            }
        }
    }
}
