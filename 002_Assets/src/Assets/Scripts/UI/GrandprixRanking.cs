/*
 * Builds the grand-prix ranking panel. Start fills the scroll list with one row for each entry in
 * the cached friend ranking, shows or hides the collaboration score area, and writes the saved
 * high score, while Update rewrites the title and time-limit labels every frame. The play button
 * first sends a user with no name to the config dialog, sometimes starts a collaboration-theme
 * race directly, and otherwise calls the action set through PlayClickCallback.
 * DownloadNorvoriaDependencies hides the list while it fetches the collaboration stage and shows
 * it again on success, and on failure it offers a retry dialog.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class GrandprixRanking : MonoBehaviour
{
	[SerializeField]
	private GameObject _listItemPrefab;
	[SerializeField]
	private GameObject _headerPane;
	[SerializeField]
	private GameObject _rankingPane;
	[SerializeField]
	private GameObject _myBestPane;
	[SerializeField]
	private GameObject _playButton;
	[SerializeField]
	private UIScrollView _scrollList;
	[SerializeField]
	private UILabel _titleLabel;
	[SerializeField]
	private UILabel _raceLimitLabel;
	[SerializeField]
	private UILabel _myBestLabel;

	private Action _playClickCallback;
	private DateTime _currentTermEnd = new DateTime();
	
	/// <summary>
	/// Write-only: the owner sets this action, and OnPlayClick_FromNGUI calls it when neither
	/// special case applies.
	/// </summary>
	public Action PlayClickCallback {
		set { _playClickCallback = value; }
	}

	private void ClickScoreBtn ()
	{
		AudioManager.SeOut (SeDataIndex.SE_KETTEI);
		CommonDialog.CloseForefront ();
		DataManager.Save ();
	}

	void Start() {
		// When this is true the collaboration stage is fetched if it isn't cached, and the success
		// callback shows the list again because the download hid it.
		if (DataManager.GetDxGatya ("Norvoria")) {
			DownloadNorvoriaDependencies(() => {
				_scrollList.gameObject.SetActive(true);
			});
		}

		System.Collections.ArrayList a = FriendRankingManager.CurrentFriendRanking;

		// The alert shows when the user is not logged in or there is no ranking, but rows are
		// still built whenever ranking data exists.
		if (!PlaygieController.isLoggedinMember () || a == null) {
			Helper.FindChildComponent<UILabel> (this.gameObject, "AlertLabel").text = "データが取得できませんでした";
		}
		int count = 0;
		if (a != null) {
			foreach (Binding.cRanking ranking in a) {
				RankingListItem item = Helper.Instantiate<RankingListItem> (_listItemPrefab, _scrollList.gameObject);
				// Rows are stacked 70 units apart going down, so the third entry (count 2) sits at
				// y = -140.
				Helper.SetPosY (item.gameObject, count * -70f);
				item.InitWithData (ranking);
				count ++;
			}
		}
		
		string currentTermEnd = PlaygieController.getCurrentRankingTimeLimitOriginal();
		// An empty limit string leaves _currentTermEnd at the default DateTime, and any other
		// value sets it to seven days after the current local time and fills the labels at once
		// instead of waiting for the first Update.
		if (currentTermEnd == string.Empty) {
			_myBestLabel.text = "----/--/-- --:--:--";
		} else {
			_currentTermEnd = CreateDummyTermDate();
			SetLabelsFromEndDate(_currentTermEnd);
		}

		// if cha is under annouce
		if (AppManager.isCollaboGP()) {
			// set label
			string collaboscore = AppManager.getScoreCollaboGP().ToString() + "m";
			Helper.FindChildComponent<UILabel>(this.gameObject, "ScoreCollabo").text = collaboscore;
			// set visible true
			Helper.FindChildComponent<UISprite>(this.gameObject, "IconCollabo").gameObject.SetActive(true);
			Helper.FindChildComponent<UILabel>(this.gameObject, "ScoreCollabo").gameObject.SetActive(true);
		}
		else {
			// set label position
			Helper.FindChildComponent<UILabel>(this.gameObject, "TitleLabel").transform.localPosition = new Vector3(0, 14, 0);
			Helper.FindChildComponent<UILabel>(this.gameObject, "LimitLabel").transform.localPosition = new Vector3(0, -25, 0);
			// set visible false
			Helper.FindChildComponent<UISprite>(this.gameObject, "IconCollabo").gameObject.SetActive(false);
			Helper.FindChildComponent<UILabel>(this.gameObject, "ScoreCollabo").gameObject.SetActive(false);
		}
		// The high score is shown in metres.
		_myBestLabel.text = string.Empty + DataManager.SaveData.Highscore + "m";
	}

	private void Update()
	{
		// Rewritten every frame, so the limit label follows whatever PlaygieController returns at
		// that moment.
		SetLabelsFromEndDate(_currentTermEnd);
	}

	private void SetLabelsFromEndDate(DateTime termEndDate)
	{
		if (DataManager.IsReadyDatabase) {
			_titleLabel.text = DataManager.CurrentGrandPrixInfo.Title;
		}
		else {
			_titleLabel.text = "GrandPrix";
		}
		
		_raceLimitLabel.text = PlaygieController.getCurrentRankingTimeLimit();
	}

	private DateTime CreateDummyTermDate()
	{
		return DateTime.Now + new TimeSpan(7, 0, 0, 0);
	}

	public void OnPlayClick_FromNGUI() {
		AudioManager.SeOut(SeDataIndex.SE_KETTEI);
		// A user with no name is sent to UserConfigDialog first, and ShowScrollList is subscribed
		// to close so the play click is retried once a name exists.
		if (DataManager.SaveData.UserName.Length == 0) {
			HideScrollList();
			UserConfigDialog.Create();
			UserConfigDialog.closeCallback += ShowScrollList;
		} else if (DataManager.GetDxGatya ("Norvoria") && UnityEngine.Random.Range(0, 5) == 2 && DataManager.SaveData.LastSelectSkin == 0) {

			// Reached with a one-in-five chance, since Random.Range(0, 5) returns 0 to 4 and must
			// be 2, and only when the "Norvoria" flag is set and no skin is selected.
			StageInfo _stageInfo = DataManager.GetStageInfo (3, AppManager.ThemeNorvoriaCorabo);
			Debug.Log (_stageInfo.MapName + "/" + _stageInfo.Version);

			// If the stage is not cached, it is downloaded and the click handler runs again, which
			// rolls the random check anew and may take another branch.
			if (!UIBundleLoader.IsCached (_stageInfo)) {
				DownloadNorvoriaDependencies(() => {
					OnPlayClick_FromNGUI ();
				});
			} else {
				MainGame.IsGrandPrix = true;
				MainGame.series = 3;
				MainGame.IsBoss = false;
				MainGame.thisTheme = AppManager.ThemeNorvoriaCorabo;
				MainGame.stageNo = 0;
				MainGame.courseNo = 0;
				MainGame.IsCapsule = false;
				MainGame.IsRider = false;
				MainGame.IsCrayon = false;
				bool isPenReset = AppManager.CurrentSceneName == SceneName.SceneMainGame.ToString();
				AppManager.StartGameScene (isPenReset);
			}

		} else if (_playClickCallback != null) {
			_playClickCallback();
		}

		// Runs on every click whatever branch was taken, including each nested call from a retry.
		AdfurikunController.PrepareAd();
	}

	public void HideScrollList() {
		_scrollList.gameObject.SetActive(false);
	}

	public void ShowScrollList() {
		_scrollList.gameObject.SetActive(true);
		// Unsubscribes so that a later closing of the config dialog does not trigger this again.
		UserConfigDialog.closeCallback -= ShowScrollList;
		if (DataManager.SaveData.UserName.Length != 0) {
			OnPlayClick_FromNGUI();
		}
	}

	void DownloadNorvoriaDependencies(System.Action SucCallback)
	{
		StageInfo _stageInfo = DataManager.GetStageInfo (3, AppManager.ThemeNorvoriaCorabo);
		List<StageInfo> downloadList = new List<StageInfo> ();
		List<ThemeInfo> dependencyNotThemeList = new List<ThemeInfo> ();
		Dictionary<string, int> dependencyNotBundleList = new Dictionary<string, int> ();
		// Fills the missing-theme and missing-bundle collections through the ref parameters.
		DataManager.CheckCachedAllDependencies (_stageInfo, ref dependencyNotThemeList, ref dependencyNotBundleList);

		if (!UIBundleLoader.IsCached (_stageInfo)) {
			downloadList.Add (_stageInfo);
		}

		// A download starts only when the stage itself is not cached, and missing dependencies
		// alone start nothing and do not call SucCallback.
		if (downloadList.Count > 0) {
			HideScrollList();
			StartCoroutine (DataManager.DownloadDependencies (downloadList, 
												 dependencyNotThemeList, 
			                                     dependencyNotBundleList, 
			                                     PopRetryDialog,
			                                     SucCallback));
		}
	}

	void PopRetryDialog() {
		// Retry closes this dialog and repeats the download, showing the list again on success,
		// and the second button has no action.
		CommonDialog.CreateSelectable("リトライ", "戻る",
		                              "通信に失敗しました", () => {
			AudioManager.SeOut(SeDataIndex.SE_KETTEI);
			CommonDialog.CloseForefront();
			DownloadNorvoriaDependencies(() => {
				_scrollList.gameObject.SetActive(true);
			});
		}, null, true);
	}
}
