/*
 * Shows each tutorial dialog at most once per TutorialID by keeping a seen flag in save data, and
 * reports whether tours are unlocked.
 */
using System;
using UnityEngine;

/// <summary>
/// チュートリアルの番号 (SaveData.IsSawTutorial の添字)
/// </summary>
public enum TutorialID
{
	DX2Unlock = 1,			// DX2 ツアー出現
	DX3Unlock = 2,			// DX3 ツアー出現
	DX1SecondUnlock = 3,	// DX1 セカンド出現
	Miss = 5,				// ミスした時 (復活)
	ExtraStage = 6,			// DX1 エキストラ出現
	ExtraStage2 = 7,		// DX2 エキストラ出現
	ExtraStage3 = 8,		// DX3 エキストラ出現
}

/// <summary>
/// チュートリアルの番号の旧名 (0 と 4 はダイアログを出さないきっかけ)
/// </summary>
public enum TutorialCode
{
	/// <summary>
	/// TITLE_DX1_MISSION shares the value 1 with DX2Unlock, so both names read and write the same
	/// saved flag.
	/// </summary>
	TRIGGER_WHEN_PLAYED_3 = 0,
	TITLE_DX1_MISSION = TutorialID.DX2Unlock,
	TITLE_DX1_SECOND = TutorialID.DX1SecondUnlock,
	TRIGGER_WHEN_1ST_GAME_COMPLETED = 4,
	TUTORIAL_EXTRA = TutorialID.ExtraStage,
}

/// <summary>
/// チュートリアルダイアログ (まだ見ていないチュートリアルを一度だけ出す)
/// </summary>
public class TutorialDialog : ScaleInDialog
{
	private const string PREFAB_PATH = "Prefabs/Dialogs/TutorialDialog";

	// ツアー番号 (CommonMenu のツアーボタン、TourLockDialog、ツアー解放アイテムの Param)
	private const int TOUR_DX2 = 2;
	private const int TOUR_DX3 = 3;
	private const int TOUR_DX1_SECOND = 4;
	private const int TOUR_DX1_EXTRA = 5;
	private const int TOUR_DX2_EXTRA = 6;
	private const int TOUR_DX3_EXTRA = 7;

	public TutorialID ID { get; private set; }

	/// <summary>
	/// まだ見ていなければチュートリアルを出し、見たことを記録する。
	/// 出した時は閉じた後に、出さなかった時はすぐに closeCallback を呼ぶ。
	/// </summary>
	/// <returns>ダイアログを出したら true</returns>
	public static bool CheckAndPopDialog(TutorialID id, Action closeCallback = null)
	{
		bool[] sawTutorial = DataManager.SaveData.IsSawTutorial;
		// The enum value is used as the array index, so IsSawTutorial must be longer than the
		// largest ID, 8.
		if (sawTutorial[(int)id])
		{
			if (closeCallback != null)
			{
				closeCallback();
			}
			return false;
		}

		// The flag is set and saved before the dialog is created, so the tutorial will not show
		// again even if this dialog is never closed.
		sawTutorial[(int)id] = true;
		DataManager.Save();

		GameObject obj = Helper.InstantiateWithParent(PREFAB_PATH, AppManager.CurrentSceneObject, true);
		TutorialDialog dialog = obj.GetComponent<TutorialDialog>();
		dialog.ID = id;
		// The callback is stored for the base dialog's close handling and is not called here.
		dialog._closeFinishAction = closeCallback;
		return true;
	}

	public static bool EnableDX2Tour()		{ return IsOpenTour(TOUR_DX2); }
	public static bool EnableDX3Tour()		{ return IsOpenTour(TOUR_DX3); }
	public static bool EnableDX1Second()	{ return IsOpenTour(TOUR_DX1_SECOND); }
	public static bool EnableDX1Extra()		{ return IsOpenTour(TOUR_DX1_EXTRA); }
	public static bool EnableDX2Extra()		{ return IsOpenTour(TOUR_DX2_EXTRA); }
	public static bool EnableDX3Extra()		{ return IsOpenTour(TOUR_DX3_EXTRA); }

	/// <summary>
	/// ツアーが解放されているか (ツアー解放アイテムを購入済みか)
	/// </summary>
	private static bool IsOpenTour(int tourId)
	{
		// IsAllOpen unlocks every tour whatever has been purchased.
		if (DataManager.IsAllOpen)
		{
			return true;
		}
		return DataManager.isPurcharsedTour(tourId);
	}

	public void OnCloseClick_FromNGUI()
	{
		AudioManager.SeOut(SeDataIndex.SE_CANCEL);
		Close();
	}
}
