/*
 * Runs the settings screen: screen orientation, BGM and sound effect switches, account binding,
 * display name and icon, and the one-time takeover of DX2 save data. OnEnable and OnDisable add
 * and remove the PlaygieController callbacks, which refresh the name, icon and binding state as
 * replies come in. UpdateState redraws every button from the current settings and is called again
 * after each change. A takeover goes from OnSuccessionClick_FromNGUI to OnRecieveUserData and
 * Succession, and can end in DownloadAllDependencies, which reuses PopRetryDialog to start over
 * when a download fails.
 */
using UnityEngine;
using System.Collections;
using System;
using LitJson;
using System.Collections.Generic;

public class ConfigWindow : MonoBehaviour
{
	private const string YELLOW_BUTTON_NAME	= "bg_setting_btnyellow";
	private const string BLUE_BUTTON_NAME	= "bg_setting_btnblue";
	private const string GRAY_BUTTON_NAME	= "bg_setting_btnglay";
	
	private const string SOUND_ON_ICON_NAME	= "icon_voon";
	private const string SOUND_OFF_ICON_NAME = "icon_vooff";
	
	[SerializeField] private UITexture _thumbnail;
	[SerializeField] private UILabel _userNameLabel;
	[SerializeField] private UISprite _portraitButton;
	[SerializeField] private UISprite _landscapeButton;
	[SerializeField] private UISprite _bgmOnOffButton;
	[SerializeField] private UISprite _bgmOnOffIcon;
	[SerializeField] private UISprite _seOnOffButton;
	[SerializeField] private UISprite _seOnOffIcon;
	[SerializeField] private UISprite _bindFacebookButton;
	[SerializeField] private UILabel _bindFacebookLabel;
	[SerializeField] private UISprite _bindTwitterButton;
	[SerializeField] private UILabel _bindTwitterLabel;
	[SerializeField] private UISprite _successionButton;
	/// <summary>
	/// Static, so it outlives this window across the scene reload that the orientation buttons
	/// trigger.
	/// </summary>
	public static bool isChangeOrientation = false;
	
	/// <summary>
	/// PlaygieControllerの更新通知を登録します
	/// </summary>
	void OnEnable()
	{
		PlaygieController.asyncUpdateDisplayNameCallback += OnUpdateDisplayName;
		PlaygieController.asyncFetchDisplayNameCallback += OnGotDisplayName;
		PlaygieController.asyncUpdateIconCallback += OnUpdateIcon;
		PlaygieController.asyncFetchIconCallback += OnGotPlayerIcon;
		PlaygieController.asyncBindFacebookAccountCallback += OnBindFinishFacebook;
		PlaygieController.asyncBindTwitterAccountCallback += OnBindFinishTwitter;
	}
	
	/// <summary>
	/// PlaygieControllerの更新通知を解除します
	/// </summary>
	void OnDisable()
	{
		PlaygieController.asyncUpdateDisplayNameCallback -= OnUpdateDisplayName;
		PlaygieController.asyncFetchDisplayNameCallback -= OnGotDisplayName;
		PlaygieController.asyncUpdateIconCallback -= OnUpdateIcon;
		PlaygieController.asyncFetchIconCallback -= OnGotPlayerIcon;
		PlaygieController.asyncBindFacebookAccountCallback -= OnBindFinishFacebook;
		PlaygieController.asyncBindTwitterAccountCallback -= OnBindFinishTwitter;
	}
	
	/// <summary>
	/// 自分のアイコン取得して埋め込む
	/// </summary>
	IEnumerator GetPlayerIcon()
	{
		// Polls once per frame until the player is logged in, then shows the ID.
		while(!PlaygieController.isLoggedinMember())
		{
			yield return null;
		}
		string myId = PlaygieController.getMyPlaygieId();
		Helper.FindChildComponent<UILabel> (gameObject, "UserIdLabel").text = "ID:" + PlaygieController.getMyPlaygieId ();
		// A fetch is requested only when the icon isn't held yet. The loop below then waits for
		// it, however it arrives.
		if(!PlaygieController.checkIcon(myId)){
			PlaygieController.asyncFetchIcon(myId);
		}
		while(!PlaygieController.checkIcon(myId))
		{
			yield return null;
		}
		
		_thumbnail.mainTexture = PlaygieController.getIconTexture(myId);
		yield break;
	}
	
	void Start()
	{
		UpdateState();
		
		StartCoroutine(GetPlayerIcon());
	}
	
	void Update()
	{
		// Compares every frame, so a name changed anywhere in the save data shows up without a
		// callback.
		if (_userNameLabel.text != DataManager.SaveData.UserName) {
			_userNameLabel.text = DataManager.SaveData.UserName;
		}
	}
	
	void UpdateState()
	{
		// 縦配置のみ
		_portraitButton.GetComponent<UIButton>().isEnabled = !AppManager.IsPortrait();
		// 横配置のみ
		_landscapeButton.GetComponent<UIButton>().isEnabled = !AppManager.IsLandscape();
		
		// The button for the orientation in use turns yellow and is disabled; only the other one
		// stays pressable.
		_portraitButton.spriteName = (AppManager.IsPortrait()) ? YELLOW_BUTTON_NAME : GRAY_BUTTON_NAME;
		_landscapeButton.spriteName = (AppManager.IsLandscape()) ? YELLOW_BUTTON_NAME : GRAY_BUTTON_NAME;
		
		_bgmOnOffButton.spriteName = (AudioManager.EnableBgm) ? YELLOW_BUTTON_NAME : GRAY_BUTTON_NAME;
		_bgmOnOffIcon.spriteName = (AudioManager.EnableBgm) ? SOUND_ON_ICON_NAME : SOUND_OFF_ICON_NAME;
		_seOnOffButton.spriteName = (AudioManager.EnableSe) ? YELLOW_BUTTON_NAME : GRAY_BUTTON_NAME;
		_seOnOffIcon.spriteName = (AudioManager.EnableSe) ? SOUND_ON_ICON_NAME : SOUND_OFF_ICON_NAME;
		
		bool hasFacebook = PlaygieController.hasBindedFacebook();
		bool hasTwitter = PlaygieController.hasBindedTwitter();
		// Once an account is bound its button is grayed and disabled, so binding can't be started
		// again.
		_bindFacebookButton.GetComponent<UIButton>().isEnabled = !hasFacebook;
		_bindTwitterButton.GetComponent<UIButton>().isEnabled = !hasTwitter;
		_bindFacebookButton.spriteName = (hasFacebook) ? GRAY_BUTTON_NAME : BLUE_BUTTON_NAME;
		_bindTwitterButton.spriteName = (hasTwitter) ? GRAY_BUTTON_NAME : BLUE_BUTTON_NAME;
		_bindFacebookLabel.text = (hasFacebook) ? "Facebook連携済み" : "Facebook連携";
		_bindTwitterLabel.text = (hasTwitter) ? "Twitter連携済み" : "Twitter連携";
		
		// 引き継ぎ
		bool complete = DataManager.SaveData.DX2.IsSuccessionCompleted;
		// The takeover is allowed once: after completion the button stays gray and disabled.
		_successionButton.GetComponent<UIButton>().isEnabled = !complete;
		_successionButton.spriteName = (complete) ? GRAY_BUTTON_NAME : BLUE_BUTTON_NAME;
	}
	
	// --------------------------------------
	// 引き継ぎ
	// --------------------------------------
	
	private IEnumerator Succession(string source, Action finishCallback)
	{
		DX2SuccessionData data = new DX2SuccessionData(source);
		
		TitleSaveData saveData = DataManager.SaveData.DX2;
		// Merged into the DX2 title save held in memory; the callback below runs before the
		// coroutine's only yield.
		data.Marge(ref saveData);
		// すりかえるのはPlaygie側のユーザデータ内のDX2データダだけでいいので、
		// ローカルに保存はすんない
		
		Debug.Log("Succession Finish!!");
		
		if (finishCallback != null) {
			finishCallback();
		}
		
		yield return null;
	}
	
	void OnDownloadClick() {
		AudioManager.SeOut(SeDataIndex.SE_KETTEI);
		
		// Closes the download prompt first, so later dialogs are not stacked on it.
		CommonDialog.CloseForefront();
		DownloadAllDependencies();
	}
	
	void DownloadAllDependencies() {
		TitleSaveData saveData = DataManager.SaveData.DX2;
		List<StageInfo> stageList = DataManager.GetSeriesStageInfo(2);
		List<StageInfo> dList = new List<StageInfo>();
		List<ThemeInfo> needThemeList = new List<ThemeInfo>();
		Dictionary<string, int> needBgmMap = new Dictionary<string, int>();
		
		foreach(StageInfo stageInfo in stageList) {
			// Locked stages are skipped, so only content the player can already reach is
			// downloaded.
			if(saveData.IsUnlockStage(stageInfo.Stage) == false) {
				continue;
			}
			// The theme and BGM lists are passed by ref and grow across all stages, giving one
			// combined list for the single download below.
			DataManager.CheckCachedAllDependencies(stageInfo, ref needThemeList, ref needBgmMap);
			if(UIBundleLoader.IsCached(stageInfo) == false) {
				dList.Add(stageInfo); 
			}
			Debug.Log ("ResourcesLoad -> " + stageInfo.Stage);
		}
		
		// PopRetryDialog is the failure callback.
		StartCoroutine(DataManager.DownloadDependencies(dList, needThemeList, needBgmMap, PopRetryDialog));
	}
	
	void PopRetryDialog() {
		CommonDialog.CreateSelectable("リトライ", "戻る", "通信に失敗しました",
		              () => {
			AudioManager.SeOut(SeDataIndex.SE_KETTEI);
			
			CommonDialog.CloseForefront();
			// Retry rebuilds every list from scratch instead of reusing the failed run's lists;
			// "back" has no handler.
			DownloadAllDependencies();
			},
		              null,
		              true, false);
	}
	
	void OnUpdateDisplayName()
	{
		_userNameLabel.text = DataManager.SaveData.UserName;
	}
	
	void OnGotDisplayName(string name)
	{
		// The fetched name is saved locally before it is shown.
		DataManager.SaveData.UserName = name;
		DataManager.Save();
		
		_userNameLabel.text = DataManager.SaveData.UserName;
	}
	
	void OnUpdateIcon()
	{
		string myId = PlaygieController.getMyPlaygieId();
		
		//通知が自分のIDでない場合は処理しない
		if(PlaygieController.getMyPlaygieId() != myId){
			return;
		}
		
		_thumbnail.mainTexture = PlaygieController.getIconTexture(myId);
	}
	
	void OnGotPlayerIcon(string playgieId)
	{
		string myId = PlaygieController.getMyPlaygieId();
		
		//通知が自分のIDでない場合は処理しない
		if(myId != playgieId){
			return;
		}
		
		_thumbnail.mainTexture = PlaygieController.getIconTexture(playgieId);
	}
	
	void OnBindFinishFacebook()
	{
		// Clearing the flag stops CheckConnect from showing its delayed notice.
		isConnectingPlaygie = false;
		CommonDialog.CloseForefront();
		
		string myId = PlaygieController.getMyPlaygieId();
		PlaygieController.asyncFetchDisplayName(myId);
		// After binding, the name and icon are fetched again, the icon forcibly, since the linked
		// account may carry different ones.
		PlaygieController.asyncFetchIconForcibly(myId);
		Helper.FindChildComponent<UILabel> (gameObject, "UserIdLabel").text = "ID:" + PlaygieController.getMyPlaygieId ();
		
		UpdateState();
	}
	
	void OnBindFinishTwitter()
	{
		isConnectingPlaygie = false;
		CommonDialog.CloseForefront();
		
		string myId = PlaygieController.getMyPlaygieId();
		PlaygieController.asyncFetchDisplayName(myId);
		PlaygieController.asyncFetchIconForcibly(myId);
		Helper.FindChildComponent<UILabel> (gameObject, "UserIdLabel").text = "ID:" + PlaygieController.getMyPlaygieId ();
		
		UpdateState();
	}
	
	/// <summary>
	/// ユーザーデータの配信
	/// 引継ぎでデータがない時はここに来ない
	/// </summary>
	void OnRecieveUserData(string userData)
	{
		// Removes itself first, so each request is answered once.
		PlaygieController.asyncRecieveUserDataCallback -= OnRecieveUserData;
		
		CommonDialog.CloseForefront();
		
		// A null or empty reply means no data is stored, and the player is told to save it from
		// the other app first.
		if(String.IsNullOrEmpty(userData))
		{
			// データなかった！
			string message = "保存されているデータがありません\n\n※「チャリ走DX2」を起動し、\nデータ保存ボタンを押して下さい";
			CommonDialog.CreateConfirm("ＯＫ", message, null, true, true);
		}
		else
		{
			// 引継実行
			StartCoroutine(Succession(userData, () => {
				// 引継完了
				DataManager.SaveData.DX2.IsSuccessionCompleted = true;
				DataManager.SaveData.Save();
				UpdateState();
				
				string downloadMessage = "「チャリ走DX2」の\nコース解放状態を反映しました\n\n素材の一括ダウンロードを行いますか？\n\n※キャンセルしても\n個別にダウンロードできます";
				CommonDialog.CreateSelectable("する", "しない", downloadMessage, OnDownloadClick, null, true, true);
			}));
		}
	}	
	
	
	// --------------------------------------------------
	// tap
	// --------------------------------------------------
	public void OnUserSettingClick_FromNGUI() {
		AudioManager.SeOut(SeDataIndex.SE_KETTEI);
		UserConfigDialog.Create();
	}
	
	public void OnPortraitClick_FromNGUI() {
		// Both orientation handlers run identical steps; UpdateState enables only the button for
		// the orientation not in use.
		ConfigWindow.isChangeOrientation = true;
		AudioManager.SeOut(SeDataIndex.SE_CURSOR);
		//ローディングの停止処理
		TransactionManager.Show(false);
		AppManager.ChangeOrientation();
		// NGUI向きの変更
		CommonMenu.SyncOrientation();
		
		// Reloads the settings scene so its layout is rebuilt for the new orientation.
		AppManager.ChangeScene(SceneName.SceneConfig);
	}
	
	public void OnLandscapeClick_FromNGUI() {
		ConfigWindow.isChangeOrientation = true;
		AudioManager.SeOut(SeDataIndex.SE_CURSOR);
		//ローディングの停止処理
		TransactionManager.Show(false);
		AppManager.ChangeOrientation();
		// NGUI向きの変更
		CommonMenu.SyncOrientation();
		
		AppManager.ChangeScene(SceneName.SceneConfig);
	}
	
	public void OnBgmOnOffClick_FromNGUI() {
		AudioManager.SeOut(SeDataIndex.SE_CURSOR);
		AudioManager.SetBgmEnabled(!AudioManager.EnableBgm);
		// The BGM choice is also copied into its own save field before saving.
		DataManager.SaveData.SetBgmButtonEnable = AudioManager.EnableBgm;
		DataManager.Save();
		UpdateState();
	}
	
	public void OnSeOnOffClick_FromNGUI() {
		AudioManager.SetSeEnabled(!AudioManager.EnableSe);
		AudioManager.SeOut(SeDataIndex.SE_CURSOR);
		DataManager.Save();
		UpdateState();
	}
	
	bool isConnectingPlaygie;//ぷれするつーしんちゅ
	
	void StartConnectingPlaygie()
	{
	}
	
	void StartConnectingPlaygieTwitter()
	{
	}
	
	/// <summary>
	/// Shows the notice only if still connecting after the given number of seconds.
	/// </summary>
	IEnumerator CheckConnect(float time, string message)
	{
		yield return new WaitForSeconds(time);
		if (isConnectingPlaygie)
		{
			CommonDialog.CreateNotice(message, true, false);
		}
	}
	
	public void OnBindFacebookClick_FromNGUI() {
		// Offline taps play the cancel sound and start nothing.
		if (!AppManager.CheckOnline()) {
			AudioManager.SeOut(SeDataIndex.SE_CANCEL);
			return;
		}
		
		SeltabexGoogleAnalytics.SendScreen("/setting/facebook");
		
		StartConnectingPlaygie();
		
		AudioManager.SeOut(SeDataIndex.SE_KETTEI);
		PlaygieController.asyncBindFacebookAccount();
		// Shows the in-progress text until the bind callback's UpdateState replaces it.
		_bindFacebookLabel.text = "通信中";
	}
	
	public void OnBindTwitterClick_FromNGUI() {
		if (!AppManager.CheckOnline()) {
			AudioManager.SeOut(SeDataIndex.SE_CANCEL);
			return;
		}
		
		SeltabexGoogleAnalytics.SendScreen("/setting/twitter");
		
		StartConnectingPlaygieTwitter();
		
		AudioManager.SeOut(SeDataIndex.SE_KETTEI);
		PlaygieController.asyncBindTwitterAccount();
		_bindTwitterLabel.text = "通信中";
	}
	
	public void OnAchievementClick_FromNGUI() {
		AchievementManager.Auth();
		
		SeltabexGoogleAnalytics.SendScreen("/setting/goole-play-service");
		
		AudioManager.SeOut(SeDataIndex.SE_KETTEI);
		AchievementManager.ShowAchievementUI();
	}
	
	public void OnSuccessionClick_FromNGUI() {
		AudioManager.SeOut(SeDataIndex.SE_KETTEI);
		
		// Subscribed just before the request so the reply is caught; the notice opened here is
		// closed by OnRecieveUserData.
		PlaygieController.asyncRecieveUserDataCallback += OnRecieveUserData;
		PlaygieController.asyncRecieveUserData("dx2_data");
		CommonDialog.CreateNotice("通信中", false, false);
	}
	
	public void OnInformationClick_FromNGUI() {
		AudioManager.SeOut(SeDataIndex.SE_KETTEI);
		NoticeBoardDialog.Create();
	}
	
	public void OnTitleBackClick_FromNGUI() {
		AudioManager.SeOut(SeDataIndex.SE_CANCEL);
		AppManager.ShowScene(SceneName.SceneTitle, true, false);
	}
	
	public void OnHelpClick_FromNGUI() {
		AudioManager.SeOut(SeDataIndex.SE_KETTEI);
		HelpDialog.Create();
	}
}
