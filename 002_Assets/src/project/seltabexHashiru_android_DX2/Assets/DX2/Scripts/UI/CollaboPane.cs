/*
 * Shows one collaboration stage as a pane, locked or open, and drives what happens when it is
 * tapped. Init maps the stage name to a stage ID, looks up the stage and its optional shop item,
 * and works out the lock state that UpdateState draws. Tapping a locked pane opens a purchase or
 * link dialog. Tapping an open pane either jumps to the collaboration map or first downloads
 * missing bundles. CheckCachedAllDependencies fills the shared theme and BGM lists that the
 * DownloadDependencies coroutine then works through, so it must run before every download.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Init must run before Start, since UpdateState reads _stageInfo, which only Init sets.
/// </summary>
public class CollaboPane : MonoBehaviour
{
	// ----------------------------------------
	public enum StageName {
		moon,
		q,
		tatsuzin,
		gaim,
		shinchan,
		capsule
	}

	private const int STAGE_ID_CAPSULE	= 1024;
	private const int STAGE_ID_GAIM		= 2021;
	private const int STAGE_ID_SHINCHAN	= 2022;
	private const int STAGE_ID_TATSUJIN	= 2023;
	private const int STAGE_ID_Q		= 3017;
	private const int STAGE_ID_MOON	    = 3020;
	
	// ------------------------------------------------
	// consants for NGUI
	// ------------------------------------------------
	// Sprite of thumbnail : img_collabo_{ STAGE_NAME }
	private const string THUMBNAIL_SPRTIE_FORMAT	= "img_collabo_{0}";
	// Sprite of Stage title : title_collabo_{ STAGE_NAME }
	private const string TITLE_SPRTIE_FORMAT		= "title_collabo_{0}";
	
	/// <summary>
	/// The enum member's own text is the key for both sprite names, so a new member needs sprites
	/// named after it.
	/// </summary>
	[SerializeField] private StageName _stageName = StageName.tatsuzin;
	[SerializeField] private bool _locked = false;
	[SerializeField] private UISprite _thumbnail;
	[SerializeField] private UISprite _stageTitle;
	[SerializeField] private UILabel _coinLabel;
	[SerializeField] private GameObject _lockedAssets;
	[SerializeField] private GameObject _openedAssets;
	
	// ブロック化したステージのStageInfoとShopItemInfo
	private StageInfo _stageInfo;
	/// <summary>
	/// Null when the stage has no shop item; such a stage is never locked by purchase state.
	/// </summary>
	private ShopItemInfo _shopInfo;
	
	// ダイアログをポップするときにアンカーにするGameObject
	private GameObject _dialogAnchor;
	
	// ロック解除ダイアログ
	private StagePurchaseDialog _dialog;
	// 依存データダウンロード後にシーン遷移するかどうか
	private bool _isStackSceneChange = false;

	// ダウンロード対象のテーマ情報
	private List<ThemeInfo> _needThemeList = new List<ThemeInfo>();
	// ダウンロード対象のBGM情報
	private Dictionary<string, int> _needBgmMap = new Dictionary<string, int>();
	
	// --------------------------------------------------
	// このブロック化したステージの初期化メソッド
	// --------------------------------------------------
	public void Init(StageName stageName, GameObject dialogAnchor)
	{
		// GetStageInfoFromId is expected to find the stage; every later step reads _stageInfo
		// without a null check.
		_stageName = stageName;
		
		// ブロック化したステージの対応するStageInfoとShopItemInfoを取得する
		_stageInfo = DataManager.GetStageInfoFromId(GetStageId(stageName));
		_shopInfo = DataManager.GetShopItemInfoFromSpecialStageID(_stageInfo.Id);
		
		// ダイアログのアンカー
		_dialogAnchor = dialogAnchor;
		
		if (_shopInfo != null) {
			Debug.Log("ProductID -> " + _shopInfo.ProductID);
		} else {
			Debug.Log("Non Purchasable Stage -> ID: " + _stageInfo.Id);
		}
		
		// A stage is locked only if it has a shop item whose product ID is not yet marked
		// purchased in the save data.
		_locked = (_shopInfo != null && !DataManager.SaveData.StagePurchasedFlagMap[_shopInfo.ProductID]);
		
		// キュー避暑用特殊処理
		if (_stageInfo.Id == STAGE_ID_Q)
		{
			// For the Q stage the purchase rule is replaced by the saved Q1_Unlocked flag, and
			// CheckQCollabo may then unlock it at once.
			_locked = !DataManager.SaveData.Q1_Unlocked;
			CheckQCollabo();
		}
		
		UpdateState();
	}
	
	void Start() {
		UpdateState();
	}
	
	void UpdateState()
	{
		// ロック状態に関わらず、ステージのアイコンとステージタイトルは表示する
		_thumbnail.spriteName = string.Format(THUMBNAIL_SPRTIE_FORMAT, _stageName.ToString());
		_stageTitle.spriteName = string.Format(TITLE_SPRTIE_FORMAT, _stageName.ToString());
		_lockedAssets.SetActive(_locked);
		_openedAssets.SetActive(!_locked);
		
		// コインの枚数表記を更新しておく
		_coinLabel.text = string.Empty + DataManager.SaveData.GetTitle(_stageInfo.Series).GetStageCoinCount(_stageInfo.Stage);
	}
	
	void Update()
	{
		// Polls every frame, but only while locked and only for the Q stage, until an unlock
		// source appears.
		if (_locked)
		{
			// キュー限定の特別処理 ////////////////////
			if (_stageInfo.Id == STAGE_ID_Q)
			{
				if (DataManager.SaveData.Q1_Unlocked)
				{
					_locked = false;
					UpdateState();
				}
				else
				{
					// 開放ファイルがあるか判定する
					if (DeepLinkManager.existFile(DeepLinkManager.Q_COLLABO_UNLOCK_1))
					{
						// Finding the unlock file makes the unlock permanent: the flag, stage 17
						// of the DX3 title and a save are all written before the pane redraws.
						DataManager.SaveData.Q1_Unlocked = true;
						// コースも解放
						DataManager.SaveData.DX3.UnlockStage(17);
						DataManager.Save();
						
						_locked = false;
						UpdateState();
					}
				}
			}
			////////////////////////////////////////////
		}
	}
	
	void OnClickLocked()
	{
		// ギャム、しんちゃんは購入ダイアログ同様の特殊処理を行う
		if (_stageName == StageName.gaim || _stageName == StageName.shinchan)
		{
			// These two stages get the purchase dialog with the movie callback as well; the other
			// stages get it with no movie callback.
			_dialog = StagePurchaseDialog.Create(_shopInfo,
				_thumbnail.spriteName, _stageTitle.spriteName,
				OnPurchase, OnViewMovie,
				_dialogAnchor
			);
			return;
		}
		
		// q特別処理
		if(DataManager.GetFlagChecker("Q") == true && _stageName == StageName.q) {
			CheckQCollabo();
			CollaboLinkDialog dialog = CollaboLinkDialog.Create();
			return;
		}
		
		// 購入ダイアログをポップする
		_dialog = StagePurchaseDialog.Create(
			_shopInfo,
			_thumbnail.spriteName, _stageTitle.spriteName,
			OnPurchase,
			null,
			_dialogAnchor
		);
	}
	
	void OnClickOpened()
	{
		// CheckCachedAllDependencies also refills the theme and BGM lists that
		// DownloadDependencies reads.
		if (CheckCachedAllDependencies(_stageInfo)) {
			SceneCollaboMap.SelectedStageID = GetStageId(_stageName);
			AppManager.ShowScene(SceneName.SceneCollaboMap, true, true);
		} else {
			// Tells the coroutine to open the map itself once every bundle has arrived.
			_isStackSceneChange = true;
			StartCoroutine(DownloadDependencies());
		}
	}
	
	// --------------------------------------------------
	// タッチ時処理
	// --------------------------------------------------
	public void OnClick_FromNGUI() {
		if (_locked) {
			AudioManager.SeOut(SeDataIndex.SE_KETTEI);
			OnClickLocked();
		} else {
			AudioManager.SeOut(SeDataIndex.SE_KETTEI);
			OnClickOpened();
		}
	}
	
	// --------------------------------------------------
	// 購入ボタンを押したら購入を行う
	// --------------------------------------------------
	void OnPurchase()
	{
		// Offline taps do nothing at all, not even the click sound.
		if (AppManager.CheckOnline())
		{
			AudioManager.SeOut(SeDataIndex.SE_KETTEI);
			CommonDialog.CreateNotice("通信中...", false, false);
			// Both handlers are subscribed for each purchase, and each handler removes both, so
			// one purchase's result is handled once and never again.
			PurchaseManager.OnPurchaseComplete += OnPurchaseComplete;
			PurchaseManager.OnPurchaseError += OnPurchaseError;
			PurchaseManager.Purchase(_shopInfo.ProductID);
		}
	}
	
	void OnPurchaseComplete(string productId, DateTime purchaseTime)
	{
		// preferencesに購入状態を書く
		DataManager.SaveData.StagePurchasedFlagMap[_shopInfo.ProductID] = true;
		
		// Marking the product bought is not enough; the stage is also unlocked in its series'
		// title save.
		DataManager.SaveData.GetTitle(_stageInfo.Series).UnlockStage(_stageInfo.Stage);
		DataManager.Save();
		
		PurchaseManager.OnPurchaseComplete -= OnPurchaseComplete;
		PurchaseManager.OnPurchaseError -= OnPurchaseError;
		_locked = false;
		_dialog.Close();
		CommonDialog.CloseForefront();
		
		// The return value is ignored; the call only rebuilds the need lists for the download that
		// follows. The pane redraws when that download finishes.
		CheckCachedAllDependencies(_stageInfo);
		StartCoroutine(DownloadDependencies());
	}
	
	void OnPurchaseError()
	{
		PurchaseManager.OnPurchaseComplete -= OnPurchaseComplete;
		PurchaseManager.OnPurchaseError -= OnPurchaseError;
		// The forefront dialog here is the notice opened in OnPurchase, reused to show the
		// failure.
		CommonDialog.GetForefront().SetConfirm("ＯＫ", "購入に失敗しました。", null, true);
	}
	
	IEnumerator DownloadDependencies()
	{
		// ネットにつながってない時は何もしない
		if (!AppManager.CheckOnline()) {
			_isStackSceneChange = false;
			yield break;
		}
		
		// ダウンロード進捗度表示用ダイアログ
		LoadingProgressDialog dialog = LoadingProgressDialog.Create();
		// File count is the UI bundle plus each theme and each BGM; the course bundle is weighted
		// for progress but not counted as a file.
		int totalFiles = 1 + _needThemeList.Count + _needBgmMap.Count;
		float weightUI		= 300.0f;
		float weightCourse	= 10.0f;
		float weightTheme	= 800.0f;
		float weightBgm		= 1200.0f;
		// With one theme and one BGM the total is 300 + 10 + 800 + 1200 = 2310, so UI gets about
		// 0.13, course about 0.004, theme about 0.35 and BGM about 0.52 of the bar, summing to
		// 1.0.
		float weightTotatl = weightUI + weightCourse + _needThemeList.Count * weightTheme + _needBgmMap.Count * weightBgm;
		// 重み係数の総和を1.0とした時の、それぞれのダウンロード素材の係数(0.0-1.0)
		float weightRateUI		= weightUI / weightTotatl;
		float weightRateCourse	= weightCourse / weightTotatl;
		float weightRateTheme	= weightTheme / weightTotatl;
		float weightRateBgm		= weightBgm / weightTotatl;
		float progress = 0.0f; // 全体の進捗度 実際は重み付けがされているパラメータを最終的に足したもの(0.0-1.0)
		dialog.FileTotal = totalFiles;
		
		DateTime beginTime = DateTime.Now;
		string uri = "/" + _stageInfo.Name;
		
		// Stage UI ---------------- //
		UIBundleLoader ubl = new UIBundleLoader(_stageInfo);
		while (!ubl.IsDone) {
			// While a bundle loads, the bar shows the progress already banked plus that bundle's
			// own fraction times its share.
			dialog.Progress = progress + ubl.Progress * weightRateUI;
			yield return null;
		}
		
		if (ubl.Error != null) {
			TimeSpan diff;
			diff = new TimeSpan(DateTime.Now.Ticks-beginTime.Ticks);
			// Elapsed time is measured from beginTime, so every event reports seconds since the
			// whole download began, not since this bundle began.
			SeltabexGoogleAnalytics.sendEvent_DataDowonload_Miss(uri + "/ui", (long)diff.TotalSeconds);
			
			// Each failure clears the scene-change flag before offering a retry, so a retried
			// download finishes without opening the map.
			_isStackSceneChange = false;
			dialog.Close();
			PopRetryDialog();
			yield break;
		}
		
		TimeSpan diff2;
		diff2 = new TimeSpan(DateTime.Now.Ticks-beginTime.Ticks);
		SeltabexGoogleAnalytics.sendEvent_DataDowonload_Success(uri + "/ui", (long)diff2.TotalSeconds);
		
		progress += weightRateUI;
		dialog.Progress = progress;
		dialog.FileProgress = dialog.FileProgress + 1;
		
		// Course Data ----------------//
		CourseBundleLoader cbl = new CourseBundleLoader(_stageInfo);
		while (!cbl.IsDone) {
			dialog.Progress = progress + cbl.Progress * weightRateCourse;
			yield return null;
		}
		
		if (cbl.Error != null) {
			TimeSpan diff;
			diff = new TimeSpan(DateTime.Now.Ticks-beginTime.Ticks);
			SeltabexGoogleAnalytics.sendEvent_DataDowonload_Miss(uri + "/course", (long)diff.TotalSeconds);
			
			_isStackSceneChange = false;
			dialog.Close();
			PopRetryDialog();
			yield break;
		}
		
		TimeSpan diff3;
		diff3 = new TimeSpan(DateTime.Now.Ticks-beginTime.Ticks);
		SeltabexGoogleAnalytics.sendEvent_DataDowonload_Success(uri + "/course", (long)diff3.TotalSeconds);
		
		progress += weightRateCourse;
		dialog.Progress = progress;
		
		// Theme Data ----------------//
		foreach (ThemeInfo themeInfo in _needThemeList)
		{
			ThemeBundleLoader tbl = new ThemeBundleLoader(themeInfo);
			while (!tbl.IsDone) {
				dialog.Progress = progress + tbl.Progress * weightRateTheme;
				yield return null;
			}
			
			if (tbl.Error != null) {
				TimeSpan diff;
				diff = new TimeSpan(DateTime.Now.Ticks-beginTime.Ticks);
				SeltabexGoogleAnalytics.sendEvent_DataDowonload_Miss(uri + "/theme", (long)diff.TotalSeconds);
				
				_isStackSceneChange = false;
				dialog.Close();
				PopRetryDialog();
				yield break;
			}
			
			TimeSpan diff4;
			diff4 = new TimeSpan(DateTime.Now.Ticks-beginTime.Ticks);
			SeltabexGoogleAnalytics.sendEvent_DataDowonload_Success(uri + "/theme", (long)diff4.TotalSeconds);
			
			progress += weightRateTheme;
			dialog.Progress = progress;
			dialog.FileProgress = dialog.FileProgress + 1;
		}
		
		// BGM Data ------------------ //
		foreach (KeyValuePair<string, int> pair in _needBgmMap) {
			BgmBundleLoader bbl = new BgmBundleLoader(pair.Key, pair.Value);
			while (!bbl.IsDone) {
				dialog.Progress = progress + bbl.Progress * weightRateBgm;
				yield return null;
			}
			
			if (bbl.Error != null) {
				TimeSpan diff;
				diff = new TimeSpan(DateTime.Now.Ticks-beginTime.Ticks);
				SeltabexGoogleAnalytics.sendEvent_DataDowonload_Miss(uri + "/bgm", (long)diff.TotalSeconds);
				
				_isStackSceneChange = false;
				dialog.Close();
				PopRetryDialog();
				yield break;
			}
			
			TimeSpan diff5;
			diff5 = new TimeSpan(DateTime.Now.Ticks-beginTime.Ticks);
			SeltabexGoogleAnalytics.sendEvent_DataDowonload_Success(uri + "/bgm", (long)diff5.TotalSeconds);
			
			progress += weightRateBgm;
			dialog.Progress = progress;
			dialog.FileProgress = dialog.FileProgress + 1;
		}
		
		// Finish -------------------//
		dialog.Progress = 1.0f;
		// Waits one frame so the full bar is drawn before the dialog closes.
		yield return null;
		dialog.Close();
		
		UpdateState();
		
		// 依存データダウンロード後にシーン遷移を行うフラグチェック
		if (_isStackSceneChange) {
			// Short pause after closing the dialog before the scene change.
			yield return new WaitForSeconds(0.12f);
			_isStackSceneChange = false;
			SceneCollaboMap.SelectedStageID = GetStageId(_stageName);
			AppManager.ShowScene(SceneName.SceneCollaboMap, true, true);
		}
	}
	
	void PopRetryDialog()
	{
				// Retry closes this dialog and reruns the coroutine with the need lists as they
				// stand; they are not rebuilt first.
				CommonDialog.CreateSelectable("リトライ", "戻る", "通信に失敗しました",
				                              () => {
					CommonDialog.CloseForefront();
					StartCoroutine(DownloadDependencies());
				},
				              () => { CommonDialog.CloseForefront(); }, true, false);
	}
	
	void OnViewMovie()
	{
		// Default video for stages other than the two handled below.
		string uri = "https://youtu.be/QftD1TsKmrs";
		
		if (_stageName == StageName.gaim) {
			// https://www.youtube.com/watch?v=ZP0DQ0l09Ew
			uri = "https://youtu.be/ZP0DQ0l09Ew";
		} else if (_stageName == StageName.shinchan) {
			// https://www.youtube.com/watch?v=WYHAACwroAk
			uri = "https://youtu.be/WYHAACwroAk";
		}
		
		Application.OpenURL(uri);
	}
	
	// --------------------------------------------------
	// 依存データがキャッシュされているか判定する
	// --------------------------------------------------
	bool CheckCachedAllDependencies(StageInfo info)
	{
		// The course list comes from _stageInfo, while the cache checks below use the info
		// argument.
		List<CourseInfo> courseList = DataManager.GetStageCourseInfo(_stageInfo);
		Dictionary<int, ThemeInfo> themeMap = new Dictionary<int, ThemeInfo>();
		Dictionary<string, int> bgmMap = new Dictionary<string, int>();
		bool isCachedUI = true;
		bool isCachedCourse = true;
		bool isCachedTheme = true;
		bool isCachedBgm = true;
		
		// Cleared on every call, so the lists only ever reflect the latest check.
		_needThemeList.Clear();
		_needBgmMap.Clear();
		
		// UI ------------------------
		isCachedUI = UIBundleLoader.IsCached(info);
		
		// Course ---------------------
		isCachedCourse = CourseBundleLoader.IsCached(info);
		
		// 対象のステージに紐づくコースリストを取得する
		// コースリストに紐づくテーマリストを取得する
		foreach (CourseInfo courseInfo in courseList) {
			// Deduplicates by theme ID: courses using themes 3, 3 and 5 give two theme lookups.
			if (!themeMap.ContainsKey(courseInfo.Theme)) {
				themeMap.Add(courseInfo.Theme, DataManager.GetThemeInfo(courseInfo.Theme));
			}
		}
		
		foreach (ThemeInfo themeInfo in themeMap.Values) {
			// Keyed by BGM name; when two themes share a name, the first theme's version is the
			// one checked and downloaded.
			if (!bgmMap.ContainsKey(themeInfo.BgmName)) {
				bgmMap.Add(themeInfo.BgmName, themeInfo.Version);
			}
			
			if (!ThemeBundleLoader.IsCached(themeInfo)) {
				isCachedTheme = false;
				_needThemeList.Add(themeInfo);
			}
		}
		
		// テーマリストからBGM名をキーにバージョン情報を取得する
		foreach (KeyValuePair<string, int> pair in bgmMap) {
			if (!BgmBundleLoader.IsCached(pair.Key, pair.Value)) {
				isCachedBgm = false;
				_needBgmMap.Add(pair.Key, pair.Value);
			}
		}
		
		return (isCachedUI && isCachedCourse && isCachedTheme && isCachedBgm);
	}
	
	int GetStageId(StageName stageName)
	{
		switch (stageName)
		{
		case StageName.capsule		:	return STAGE_ID_CAPSULE;
		case StageName.gaim			:	return STAGE_ID_GAIM;
		case StageName.shinchan		:	return STAGE_ID_SHINCHAN;
		case StageName.tatsuzin		:	return STAGE_ID_TATSUJIN;
		case StageName.q			:	return STAGE_ID_Q;
		case StageName.moon			:	return STAGE_ID_MOON;
		}
		
		// Every enum member is mapped above, so only a value outside the enum gets here; it logs
		// and yields 0.
		Debug.LogError("Unknown StageName -> " + stageName.ToString());
		return 0;
	}
	
	void CheckQCollabo() {
		if(DataManager.SaveData.Q1_Unlocked){
			// Already unlocked, so the package check is skipped.
			return;
		}
		
		// If the named package is installed on the device, the Q stage is unlocked for good: both
		// Q flags, DX3 stage 17 and a save.
		bool isInstalledPackage = DeepLinkManager.CheckInstalledPackage("jp.co.liica.physics");
		if(isInstalledPackage == true) {
			_locked = false;
		 	DataManager.SaveData.Q1_Unlocked = true;
			DataManager.SaveData.Q2_Unlocked = true;
			DataManager.SaveData.DX3.UnlockStage(17);
			DataManager.Save();
			UpdateState();
		}
	}
}
