/*
 * Runs the credit scene, playing the ending music when IsEndingMode is set. When the scroll
 * finishes, the mode is cleared, a stock button is re-enabled and the back button is shown, and
 * CloseScene hides that button again.
 */
using UnityEngine;
using SaveDataConstant;

public class SceneCredit : AbstractSceneBase 
{
    public static bool IsEndingMode { get; set; }

    void Start()
    {
        if (IsEndingMode) {
            AudioManager.BgmOut(BgmDataIndex.ENDING, 0);
        }
        TransactionManager.Hide();
	}

    public override void OpenScene() 
	{
        TransactionManager.Hide();
    }

    public override void CloseScene()
	{
        AppManager.HideBackButton();
    }

	public void OnScrollFinished() {
		IsEndingMode = false;
		SeltabexStockButton.SetButtonEnable(true);
		AppManager.ShowBackButton();
	}
}
