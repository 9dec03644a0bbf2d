/*
 * Dialog that sends the player to another app to unlock collaboration stages; Create builds it
 * from a portrait or landscape prefab. Each unlock button opens the other app through its URL
 * scheme when the package is installed, and its store page otherwise. The button then sends an
 * analytics screen name for the path taken and closes the dialog the same way the close button
 * does. The second button depends on a saved unlock flag: while that flag is unset, Awake dims the
 * button and its handler returns early.
 */
using UnityEngine;

/// <summary>
/// コラボステージ開放ダイアログ
/// </summary>
public class CollaboLinkDialog : ScaleInDialog
{
	/// <summary>
	/// NGUIの開放ボタン用コールバック
	/// </summary>
	/// <returns>The handler.</returns>
	public delegate void ActionHandler();
	
	/// <summary>
	/// 起動
	/// </summary>
	void Awake()
	{	
		if (!DataManager.SaveData.Q1_Unlocked)
		{
			UISprite unlock2ButtonSprite = Helper.FindChildComponent<UISprite>(gameObject, "unlock2", true);
			// Dimmed to 30% grey only. The button stays clickable, and OnUnlock2Click_FromNGUI
			// does the real check.
			unlock2ButtonSprite.color = new Color(0.3f, 0.3f, 0.3f);
		}
	}

	/// <summary>
	/// ダイアログ作成
	/// </summary>
	/// <returns>The create.</returns>
	public static CollaboLinkDialog Create()
	{
		// Prefab chosen by the current orientation. Awake then looks for a child sprite named
		// unlock2 inside it.
		string path = AppManager.IsPortrait() ? "Prefabs/Collabo/CollaboLinkDialog" : "Prefabs/Collabo/CollaboLinkDialogLandscape";
		CollaboLinkDialog dialog = Helper.Instantiate< CollaboLinkDialog >(path, null, true);
		return dialog;
	}

	/// <summary>
	/// 閉じるボタン
	/// </summary>
	public void OnCloseClick_FromNGUI()
	{
		AudioManager.SeOut(SeDataIndex.SE_CANCEL);
		Close();
	}
	
	
	/// <summary>
	/// リンクボタン(開放①)
	/// </summary>
	public void OnUnlock1Click_FromNGUI()
	{
		Debug.Log("OnUnlock1Click_FromNGUI");
		
		//クイックインストールアプリをインストールしているか
		bool isPhysicsAppInstalled = DeepLinkManager.CheckInstalledPackage("jp.co.lanvivia.physics");
		
		//アプリがインストールされている場合のみDeepLink可能
		if (isPhysicsAppInstalled)
		{
			// Screen names tell the installed path apart from the store path. Both buttons send
			// the same name when they fall back to the store.
			SeltabexGoogleAnalytics.SendScreen("collabo_spicy_to_q_unlock1");
			Application.OpenURL("physics://jp.co.lanvivia/unlock?open=start&eventid=31");
		}
		else
		{
			//未インストールならストアへ誘導
			SeltabexGoogleAnalytics.SendScreen("collabo_q_spicy_to_market");
			Application.OpenURL("https://play.google.com/store/apps/details?id=jp.co.lanvivia.physics&hl=ja");
		}
		
		// Closing through the close handler also plays the cancel sound after the link opens.
		OnCloseClick_FromNGUI();
	}

	/// <summary>
	/// リンクボタン(開放②)
	/// </summary>
	public void OnUnlock2Click_FromNGUI()
	{
		Debug.Log("OnUnlock2Click_FromNGUI");

		// Matches the dimming in Awake. The button stays visible but does nothing until the first
		// unlock is recorded in the save.
		if (!DataManager.SaveData.Q1_Unlocked) return;

		// DeepLink
		// 迷路アプリがインストール済みならアプリを起動
		bool isPhysicsAppInstalled = DeepLinkManager.CheckInstalledPackage("jp.co.lanvivia.physics");
		if (isPhysicsAppInstalled)
		{
			SeltabexGoogleAnalytics.SendScreen("collabo_q_spicy_to_q_unlock2");
			// Same route as the first button, except for the query passed to the other app.
			Application.OpenURL("physics://jp.co.lanvivia/unlock?open=last&eventid=31");
		}
		else
		{
			// 未インストールならストアへ誘導
			SeltabexGoogleAnalytics.SendScreen("collabo_q_spicy_to_market");
			Application.OpenURL("https://play.google.com/store/apps/details?id=jp.co.lanvivia.physics&hl=ja");
		}

		OnCloseClick_FromNGUI();
	}

}
