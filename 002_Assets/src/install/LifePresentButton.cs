/*
 * Button that sends a life present to one friend. Initialize stores the friend's id and enables
 * the button only if PresentManager allows sending. A click runs Send, which needs that check and
 * an online connection. It then sends the life, disables the button and notifies the current scene
 * with an OnPresentSend message.
 */
using UnityEngine;

public class LifePresentButton : MonoBehaviour {
    #region property
    private UIButton ButtonComponent {
        get;
        set;
    }
    private UISprite ButtonSprite {
        get;
        set;
    }
    public string PlayGieID {
        get;
        private set;
    }
    #endregion

    /// <summary>
    /// 初期化
    /// </summary>
    public void Initialize( string playgieId ) {
        PlayGieID = playgieId;
        ButtonComponent.isEnabled = CheckState();
    }

    /// <summary>
    /// ライフのプレゼントを送れる状態かを判定
    /// </summary>
    /// <returns></returns>
    public bool CheckEnableSend() {
        // Also refreshes the button's enabled state, because CheckState writes its result to the
        // button.
        return CheckState();
    }

    /// <summary>
    /// ライフのプレゼントを送る
    /// </summary>
    public void Send() {
        if( CheckState() && AppManager.CheckOnline() ) {
            AudioManager.SeOut( SeDataIndex.SE_KETTEI );

            PresentManager.SendLife( PlayGieID );
            ButtonComponent.isEnabled = false;
            
            // 親に送信完了通知
            AppManager.CurrentSceneObject.SendMessage( "OnPresentSend" );
        }
    }

    //===========================================================
    // private method
    //===========================================================
    /// <summary>
    /// Awake
    /// </summary>
    private void Awake() {
        ButtonComponent = gameObject.GetComponent<UIButton>();
        ButtonSprite    = Helper.FindChildComponent<UISprite>( gameObject, string.Empty, true );
        // Empty until Initialize, which keeps CheckState returning false and clicks ignored before
        // then.
        PlayGieID       = string.Empty;
    }

    /// <summary>
    /// Start
    /// </summary>
    private void Start() {
        // Turns the UIButton component on; whether it accepts input is set separately through
        // isEnabled.
        ButtonComponent.enabled = true;
    }

    /// <summary>
    /// NGUIからクリック
    /// </summary>
    private void OnClick() {
        Send();
    }

    /// <summary>
    /// 有効な状態かチェック
    /// </summary>
    private bool CheckState() {
        // ステート判定
        bool isEnable = true;

        // 初期化されていない
        if( PlayGieID == string.Empty ) {
            isEnable = false;
        }
        else if( !PresentManager.CheckEnableSendLife( PlayGieID ) ) {
            isEnable = false;
        }
		// Every check writes its result to the button, so even a query updates what the player
		// sees.
		ButtonComponent.isEnabled = isEnable;
		
		Debug.Log( "LifePresent is Enabled("+PlayGieID+") ->" + isEnable );
        return isEnable;
    }
}
