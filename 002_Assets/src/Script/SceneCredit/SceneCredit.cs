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
    }

    // 戻るボタンや共通メニューで閉じる (HideScene) ときも、ChangeScene で消えるときも、戻るボタンを消す
    void OnDisable()
	{
        AppManager.HideBackButton();
    }

	public void OnScrollFinished() {
		IsEndingMode = false;
		SeltabexStockButton.SetButtonEnable(true);
		AppManager.ShowBackButton();
	}
}
