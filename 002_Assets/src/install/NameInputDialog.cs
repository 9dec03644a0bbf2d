/*
 * Lets the player enter a display name. Empty input or input flagged by NgWords is rejected with
 * an error sound. When online, the name is sent to the cloud, and it is saved locally only when
 * the update callback fires. Closing plays the scale tween in reverse, and when that tween
 * finishes the dialog destroys itself.
 */
using UnityEngine;

public class NameInputDialog : MonoBehaviour {
    #region delegate
    private delegate void ActionHandler();
    #endregion

    #region property
    [SerializeField] private UILabel      MessageLabel;
    [SerializeField] private TweenScale   Tweener;
    [SerializeField] private UIInput      NameInput;

    private bool         CloseTrigger { get; set; }
    private ActionHandler NextAction   { get; set; }
    private string       TempName     { get; set; }
    private GameObject AskButtonObj        { get; set; }
    private GameObject ShopButtonObj       { get; set; }
    #endregion 

    #region method
    
    private void Awake() {
        AskButtonObj = Helper.FindChild( gameObject, "ButtonAskFriend", true );
        ShopButtonObj = Helper.FindChild( gameObject, "ButtonToShop", true );
    }

    private void Start() {
	}
	
	private void Update() {
	}

    private void Close() {
        // This flag tells OnTweenFinish_FromNGUI that the next tween end is the close animation,
        // so the dialog is destroyed then and not after opening.
        CloseTrigger = true;
        Tweener.PlayReverse();
    }

    /// <summary>
    /// アップデート
    /// </summary>
    private void OnUpdateDisplayName() {
        // This saves TempName, the value held when the request was sent, not the field's current
        // text.
        DataManager.SaveData.UserName = TempName;
        DataManager.Save();
        // Unsubscribing here lets one confirm save only once.
        PlaygieController.asyncUpdateDisplayNameCallback -= OnUpdateDisplayName;
    }

    //===========================================================
    // input event
    //===========================================================
    /// <summary>
    /// クローズボタン
    /// </summary>
    public void OnCloseClick_FromNGUI() {
		AudioManager.SeOut( SeDataIndex.SE_CANCEL );
        Close();
    }

    /// <summary>
    /// 確定ボタン
    /// </summary>
    public void OnConfirmClick_FromNGUI() {
        // NG入力
        if( NgWords.CheckNg( NameInput.value ) || ( NameInput.value.Length == 0 ) ) {
            // The dialog stays open. When offline, the confirm button does nothing at all.
            AudioManager.SeOut( SeDataIndex.SE_ERROR );
        }
        else if( AppManager.CheckOnline() ) {
            AudioManager.SeOut( SeDataIndex.SE_KETTEI );
            // クラウド上に名前変更を送信
            TempName = NameInput.value;
            PlaygieController.asyncUpdateDisplayName( NameInput.value );
        
            PlaygieController.asyncUpdateDisplayNameCallback += OnUpdateDisplayName;
        }
    }

    public void OnInputSubmit_FromNGUI() {
        // Submitting only records the text; nothing is sent or saved here.
        TempName = NameInput.value;
    }

    //===========================================================
    // anim event
    //===========================================================
    public void OnTweenFinish_FromNGUI() {
        if( NextAction != null ) {
            // A stored follow-up action runs at every tween end, both opening and closing.
            NextAction();
        }
        if( CloseTrigger ) {
            Tweener.ResetToBeginning();
            DestroyImmediate( gameObject );
        }
    }
    #endregion
}
