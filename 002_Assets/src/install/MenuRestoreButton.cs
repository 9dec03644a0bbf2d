/*
 * Restores past purchases when clicked. The restore starts only if none is running and no dialog
 * is showing. The click then sets the shared IsSelected flag, shows a notice dialog, subscribes to
 * PurchaseManager's completion and error events, and starts the restore. Either handler removes
 * both subscriptions, closes the notice and clears the flag. On completion it also sends
 * OnRestorePurchase to the current scene.
 */
using UnityEngine;

public class MenuRestoreButton : MonoBehaviour {
    public static bool IsEnable   { get; set; }

    public static bool IsSelected {
        get { return _isSelected; }
        set { _isSelected = value; }
    }
    private static bool _isSelected = false;

    //===========================================================
    // private method
    //===========================================================
    /// <summary>
    /// Awake
    /// </summary>
    private void Awake() {
        IsEnable = false;
    }
    
    /// <summary>
    /// 復元ボタンを押したときに呼ばれる。
    /// </summary>
    public void OnConfigOpenClick_FromNGUI() {
		Debug.Log( "MenuRestoreButton OnConfigOpenClick_FromNGUI" );
		
        // IsSelected is static, so a second click, even from another instance, is ignored until
        // the restore ends.
        if( IsSelected || AppManager.IsShowingDialog() ) {
            return;
        }
        IsSelected = true;

        // アプリ内
        if( AppManager.CheckOnline() ) {
            AudioManager.SeOut( SeDataIndex.SE_KETTEI );
            CommonDialog.CreateNotice( "通信中...", false, false );

            // リストア開始
            PurchaseManager.OnRestoreComplete += OnRestoreComplete;
            PurchaseManager.OnRestoreError    += OnRestoreError;

            PurchaseManager.Restore();
        }
        else {
            // When offline the flag is cleared at once, so the button can be pressed again.
            IsSelected = false;
        }
    }

    private void OnRestoreComplete( string[] productIds ) {
        Debug.Log( "PurchaseManager　OnRestoreComplete " );

        // Both events are removed in each handler, so the next restore's subscription does not add
        // a second call to these handlers.
        PurchaseManager.OnRestoreComplete -= OnRestoreComplete;
        PurchaseManager.OnRestoreError    -= OnRestoreError;

        CommonDialog.CloseForefront();
        IsSelected = false;
        
        AppManager.CurrentSceneObject.SendMessage( "OnRestorePurchase" );
    }

    private void OnRestoreError() {
        Debug.Log( "PurchaseManager　OnRestoreError " );

        PurchaseManager.OnRestoreComplete -= OnRestoreComplete;
        PurchaseManager.OnRestoreError    -= OnRestoreError;

        CommonDialog.CloseForefront();
        IsSelected = false;
    }
}
