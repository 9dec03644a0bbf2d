/*
 * Drives the end-of-run dialog for grand prix mode. Create instantiates the prefab for the current
 * orientation and returns its component. Callers then set Runs, IsHighScore, the behind target,
 * ReviveEnabled and ResultCapture. Each time the object is enabled it may grant an item for a
 * tutorial, lock the exit and retry buttons, refresh the revive count and swap ad placements. NGUI
 * button handlers either forward to MainGameButtonSender while recording on MainGame whether a
 * revive was used, or build share text.
 */
using UnityEngine;

public class GrandprixResultDialog : ScaleInDialog
{
	private const string PORTRAIT_PREFAB_PATH = "Prefabs/Game/GrandprixResult";
	private const string LANDSCAPE_PREFAB_PATH = "Prefabs/Game/GrandprixResult_Landscape";

	[SerializeField]
	private UILabel _reviveLabel;

	[SerializeField]
	private GameObject _highScoreRoot;

	[SerializeField]
	private UILabel _runsLabel;

	[SerializeField]
	private GameObject _behindRoot;

	[SerializeField]
	private PlaygieUserIcon _behindIcon;

	[SerializeField]
	private UILabel _behindLabel;

	[SerializeField]
	private UIButton _reviveButton;

	[SerializeField]
	private UIButton _returnButton;

	[SerializeField]
	private UIButton _retryButton;

	private int _runs;
	private bool _isHighScore;
	private bool _hasBehindTarget;
	private Texture2D _resultCapture;

	private bool _isReviveTutorial;
	private bool _isMaxWin;
	private int _diffScore;

	/// <summary>
	/// The first placeholder takes the target's name and the second takes the remaining distance.
	/// </summary>
	private const string BEHIND_MESSAGE_FORMAT = "{0}さんの記録まで\nあと{1}メートル!!";

	private const string FEED_MESSAGE_FORMAT = "新チャリ走DX！グランプリに挑戦！！\n{0}ｍまで到達！！\n{1}\nこの記録超えられる？";

	public int Runs {
		get {
			return _runs;
		}
		set {
			// Because _runs starts at 0, assigning 0 first never writes the label, so the prefab's
			// own text stays.
			if (value != _runs) {
				_runs = value;
				_runsLabel.text = string.Empty + _runs + "m";
			}
		}
	}

	public bool IsHighScore {
		get {
			return _isHighScore;
		}
		set {
			// Unlike Runs, this toggles the root on every assignment, even when the value is
			// unchanged.
			_isHighScore = value;
			_highScoreRoot.SetActive (_isHighScore);
		}
	}

	void Awake()
	{
		// With fewer than one revive item, the button sprite and label are dimmed to 0.3 grey.
		// UpdateState repeats this check later.
		if (DataManager.SaveData.GetItemCount(ItemData.ID_REVIVE) < 1) {
			Helper.FindChildComponent<UISprite>(this.gameObject, "ReviveButton").color = new Color(0.3f, 0.3f, 0.3f, 1);
			Helper.FindChildComponent<UILabel>(this.gameObject, "ReviveLabel").color = new Color(0.3f, 0.3f, 0.3f, 1);
		}
		else {
			Helper.FindChildComponent<UISprite>(this.gameObject, "ReviveButton").color = Color.white;
			Helper.FindChildComponent<UILabel>(this.gameObject, "ReviveLabel").color = Color.white;
		}
	}

	public static GrandprixResultDialog Create(GameObject parent = null)
	{
		string prefabPath = AppManager.IsPortrait() ? PORTRAIT_PREFAB_PATH : LANDSCAPE_PREFAB_PATH;
		// When no parent is given, the dialog attaches to the current scene object.
		GameObject dialogObj = Helper.Instantiate (prefabPath, parent ?? AppManager.CurrentSceneObject);
		GrandprixResultDialog dialog = dialogObj.GetComponent<GrandprixResultDialog> ();
		return dialog;
	}

	public void SetBehindTarget(Binding.cRanking behindTarget)
	{
		bool skipMessage = false;
		if (!skipMessage) {
			// An empty id shows the player's own icon and a new-record message instead of a
			// distance.
			if (string.IsNullOrEmpty(behindTarget.friend.playgieId)) {
				_behindIcon.Initialize (PlaygieController.getMyPlaygieId());
				_behindLabel.text = "おめでとうございます！ \n新記録です！！";
			} else {
				_behindIcon.Initialize (behindTarget.friend.playgieId);
				// Runs must already be set. For example, a score of 1200 and 950 runs gives 250.
				int diff = behindTarget.score - _runs;
				_behindLabel.text = string.Format (BEHIND_MESSAGE_FORMAT, behindTarget.friend.name, diff);
			}
		}
		
		_behindRoot.SetActive (true);
		// Setting this flag keeps the root visible when UpdateState later runs.
		_hasBehindTarget = true;
	}

	public bool ReviveEnabled {
		get {
			// activeSelf reads the button's own flag, so a hidden parent does not change the
			// result.
			return _reviveButton.gameObject.activeSelf;
		}
		set {
			_reviveButton.gameObject.SetActive (value);
		}
	}

	public Texture2D ResultCapture {
		get {
			return _resultCapture;
		}
		set {
			_resultCapture = value;
		}
	}

	void OnEnable()
	{
		_isReviveTutorial = TutorialDialog.CheckAndPopDialog (TutorialID.Miss, null);
	
		// The granted item is saved immediately, before UpdateState reads the count, so the label
		// includes it.
		if (_isReviveTutorial) {
			DataManager.SaveData.AddItem (102, 1, 99);
			DataManager.Save ();
		}
		
		string suffix = _isReviveTutorial ? "_g" : string.Empty;
		// During the tutorial only revive stays usable; exit and retry switch to their "_g"
		// sprites.
		_returnButton.isEnabled = !_isReviveTutorial;
		_retryButton.isEnabled = !_isReviveTutorial;
		_returnButton.GetComponent<UISprite> ().spriteName = "btn_pause_exit" + suffix;
		_retryButton.GetComponent<UISprite> ().spriteName = "btn_pause_retry" + suffix;
		UpdateState();

		// ADGの状態を更新
		ADGController.hide("all");
		ADGController.show("grandprix_result");
		
		if (ADGController.isShowInterstitial())
		{
			ADGController.show("grandprix_result_inter");
		}

		AdfurikunController.PrepareAd();
	}

	void OnDisable()	{
		// Only the banner placement is hidden here.
		ADGController.hide("grandprix_result");
	}

	string CreateFeedMessage(int runs, bool withHashTag = false)
	{
		string mesUrl = "https://play.google.com/store/apps/details?id=com.solrefen.charisodx&hl=ja";
		string mesTag = "\n#chariso #チャリ走";
		// The distance fills the first placeholder and the store link the second; hashtags are
		// appended only when withHashTag is set.
		string message = string.Format (FEED_MESSAGE_FORMAT, runs, mesUrl) + (withHashTag ? mesTag : string.Empty);
		return message;
	}

	public void UpdateState()
	{
		_reviveLabel.text = string.Empty + DataManager.SaveData.GetItemCount(ItemData.ID_REVIVE);
		_behindRoot.SetActive(_hasBehindTarget);

		if (DataManager.SaveData.GetItemCount(ItemData.ID_REVIVE) < 1) {
			Helper.FindChildComponent<UISprite>(this.gameObject, "ReviveButton").color = new Color(0.3f, 0.3f, 0.3f, 1);
			Helper.FindChildComponent<UILabel>(this.gameObject, "ReviveLabel").color = new Color(0.3f, 0.3f, 0.3f, 1);
		}
		else {
			Helper.FindChildComponent<UISprite>(this.gameObject, "ReviveButton").color = Color.white;
			Helper.FindChildComponent<UILabel>(this.gameObject, "ReviveLabel").color = Color.white;
		}
	}
	
	public void OnTwitterFeedClick_FromNGUI() {
		AudioManager.SeOut(SeDataIndex.SE_KETTEI);
		string post = CreateFeedMessage(Runs, true);
		// A non-null stored message replaces the generated text entirely, distance included.
		if (DataManager.GetTwitter_AndroidMessage() != null) {
			post = DataManager.GetTwitter_AndroidMessage();
		}
		
		Debug.Log(post);
		TwitterUtils.Post(post, string.Empty, ResultCapture, true);
		SeltabexGoogleAnalytics.sendEvent_SNS_Share("Twitter", SeltabexGoogleAnalytics.getMapUri());
	}

	public void OnLineFeedClick_FromNGUI() {
		AudioManager.SeOut(SeDataIndex.SE_KETTEI);
		string post = CreateFeedMessage(Runs);
		if (DataManager.GetLINE_AndroidMessage() != null) {
			post = DataManager.GetLINE_AndroidMessage();
		}
		
		Debug.Log(post);
		// The text is UTF-8 escaped into the query string and opened outside the app.
		string url = "http://line.naver.jp/R/msg/text/?" + WWW.EscapeURL(post, System.Text.Encoding.UTF8);
		Application.OpenURL(url);
		SeltabexGoogleAnalytics.sendEvent_SNS_Share("Line", SeltabexGoogleAnalytics.getMapUri());
	}

	public void OnReviveClick_FromNGUI()
	{
		// A dimmed button still receives clicks, but this check ignores them.
		if (DataManager.SaveData.GetItemCount (102) < 1)
			return;

		MainGameButtonSender.OnReviveClick ();
		// Back and retry reset this flag to false.
		MainGame.usedReviveItem = true;
	}

	public void OnBackClick_FromNGUI()
	{
		MainGameButtonSender.OnBackClick ();
		MainGame.usedReviveItem = false;
	}

	public void OnRetryClick_FromNGUI()
	{
		MainGameButtonSender.OnRetryClick ();
		MainGame.usedReviveItem = false;
	}

	public void OnColseTwitterDialogClick_FromNGUI()
	{
		Helper.FindChild (this.gameObject, "TwitterDialog").SetActive (false);
	}

	public void OnRmcAppClick_FromNGUI()
	{
		AudioManager.SeOut(SeDataIndex.SE_KETTEI);
		Application.OpenURL ("https://rmc.jalnerel.jp/");
	}
}
