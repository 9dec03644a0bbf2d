/*
 * Button that asks one friend for a life. Initialize stores the id, and CheckState requires a
 * non-empty id and PresentManager.CheckEnableRequest, writing the result to the button. A click
 * sends the request only when that check passes and the device is online, then disables the
 * button. No message is sent to the scene afterwards.
 */
using UnityEngine;

public class LifeRequestButton : MonoBehaviour {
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
	
    //===========================================================
    // private method
    //===========================================================
    /// <summary>
    /// Awake
    /// </summary>
    private void Awake() {
        ButtonComponent = gameObject.GetComponent<UIButton>();
        ButtonSprite    = Helper.FindChildComponent<UISprite>( gameObject, string.Empty, true );
        // Empty until Initialize, so CheckState fails and clicks do nothing before then.
        PlayGieID       = string.Empty;
    }

    /// <summary>
    /// Start
    /// </summary>
    private void Start() {
        ButtonComponent.enabled = true;
    }

    /// <summary>
    /// NGUIからクリック
    /// </summary>
    private void OnClick() {
        if( CheckState() && AppManager.CheckOnline() ) {
            AudioManager.SeOut( SeDataIndex.SE_KETTEI );

            PresentManager.SendRequest( PlayGieID );
            ButtonComponent.isEnabled = false;
        }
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
        else if( !PresentManager.CheckEnableRequest( PlayGieID ) ) {
            isEnable = false;
        }
        // Writes the result to the button on every check, including the one made by each click.
        ButtonComponent.isEnabled = isEnable;
        
        return isEnable;
    }
}
