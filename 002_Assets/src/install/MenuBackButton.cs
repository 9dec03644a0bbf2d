/*
 * Back button that plays a cancel sound and returns to the previous scene. It does nothing while
 * the shared IsEnable flag is off or a dialog is showing, and each Awake turns the flag back on.
 */
using UnityEngine;

public class MenuBackButton : MonoBehaviour {
    public static bool IsEnable { get; set; }

    private void Awake() {
        IsEnable = true;
    }

    private void OnClick() {
        if( !IsEnable || AppManager.IsShowingDialog() ) {
            return;
        }

		AudioManager.SeOut( SeDataIndex.SE_CANCEL );
        AppManager.BackScene();
    }
}
