/*
 * Spawns the portrait or landscape name-entry dialog under the current scene object, pre-filled
 * with the saved user name. Create routes the close-finished hook to the static closeCallback, if
 * one is set. Confirm rejects an empty or NG-word name with an error sound, and otherwise saves
 * the name and closes. Cancel just closes.
 */
using System;
using UnityEngine;

/// <summary>
/// ユーザー設定 (ランキングに出す名前の入力)
/// </summary>
public class UserConfigDialog : ScaleInDialog
{
	private const string PORTRAIT_PREFAB_PATH = "Prefabs/Config/UserConfigDialog";
	private const string LANDSCAPE_PREFAB_PATH = "Prefabs/Config/UserConfigDialog_Landscape";

	/// <summary> 閉じ終わった時の通知 </summary>
	public static Action closeCallback;

	[SerializeField]
	private UIInput _nameInput;

	public static UserConfigDialog Create()
	{
		string path = AppManager.IsPortrait() ? PORTRAIT_PREFAB_PATH : LANDSCAPE_PREFAB_PATH;
		GameObject obj = Helper.Instantiate(path, AppManager.CurrentSceneObject, true);
		UserConfigDialog dialog = obj.GetComponent<UserConfigDialog>();
		dialog._closeFinishAction = OnClosed;
		if (dialog._nameInput != null)
		{
			dialog._nameInput.value = DataManager.SaveData.UserName;
		}
		return dialog;
	}

	private static void OnClosed()
	{
		if (closeCallback != null)
		{
			closeCallback();
		}
	}

	public void OnConfirmClick_FromNGUI()
	{
		// A missing input field counts as an empty name and is rejected in the same way.
		string name = _nameInput != null ? _nameInput.value : string.Empty;
		if (name.Length == 0 || NgWords.CheckNg(name))
		{
			AudioManager.SeOut(SeDataIndex.SE_ERROR);
			return;
		}
		AudioManager.SeOut(SeDataIndex.SE_KETTEI);
		DataManager.SaveData.UserName = name;
		DataManager.Save();
		Close();
	}

	public void OnCloseClick_FromNGUI()
	{
		AudioManager.SeOut(SeDataIndex.SE_CANCEL);
		Close();
	}
}
