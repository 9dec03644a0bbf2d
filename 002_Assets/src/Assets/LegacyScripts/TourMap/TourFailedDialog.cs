/**
* @brief ツアーモード：ゴールに到達することが出来なかった場合に表示するダイアログ
*/
using System;
using UnityEngine;

/// <summary>
/// Created from the prefab at PREFAB_PATH by Create. While the dialog is enabled, Update calls
/// UpdateState every frame, so the revive count, the revive button tint and the progress marker
/// follow the save data and Progress.
/// </summary>
public class TourFailedDialog : ScaleInDialog {
	// 自Prefabへのパス
	private const string PREFAB_PATH = "Prefabs/Game/TourFailed";
	[SerializeField]
	private GameObject _seltabex = null;
	[SerializeField]
	private GameObject _seltabexStart = null;
	[SerializeField]
	private GameObject _seltabexGoal = null;
	[SerializeField]
	private UILabel _progressLabel = null;
	[SerializeField]
	private UILabel _reviveLabel = null;
	[SerializeField]
	private UIButton _returnButton = null;
	[SerializeField]
	private UIButton _retryButton = null;

	/// <summary>
	/// The Progress setter keeps this within 0 to 1. For example, 0.5 puts _seltabex midway between
	/// the start and goal markers and shows "50%".
	/// </summary>
	private float _progress = 0.0f;
	private bool _isReviveTutorial = false;

	/**
	* @brief 進捗、０～１
	*/
	public float Progress {
		get { return _progress; }
		set {
			var progress = Mathf.Clamp(value, 0.0f, 1.0f);
			// Equal values are skipped, so nothing is repositioned. For example, 1.7 clamps to 1,
			// and if _progress is already 1, UpdateProgress does not run.
			if(progress != _progress) {
				_progress = progress;
				UpdateProgress();
			}
		}
	}

	void Awake(){
		// The revive button sprite and label are dimmed to 30% grey when no revive item is held,
		// and white otherwise. UpdateState repeats this check once the dialog is enabled.
		if(DataManager.SaveData.GetItemCount(ItemData.ID_REVIVE) < 1){
			Helper.FindChildComponent<UISprite>(gameObject,"btnkumo",true).color = new Color(0.3f,0.3f,0.3f,1.0f);
			Helper.FindChildComponent<UILabel>(gameObject,"kumolabel",true).color = new Color(0.3f,0.3f,0.3f,1.0f);
		}
		else{
			Helper.FindChildComponent<UISprite>(gameObject,"btnkumo",true).color = Color.white;
			Helper.FindChildComponent<UILabel>(gameObject,"kumolabel",true).color = Color.white;
		}
	}

	/**
	* @brief 生成
	*/
	public static TourFailedDialog Create(GameObject parent = null) {
		var prefabPath = PREFAB_PATH;
		var instance = Helper.Instantiate(prefabPath, parent ?? AppManager.CurrentSceneObject);
		var component = instance.GetComponent<TourFailedDialog>();

		return component;
	}

	void OnEnable(){
		ADGController.hide("all");
		ADGController.show("tour_result");
		if(ADGController.isShowInterstitial() == true){
			ADGController.show("tour_result_inter");
		}
		// When the Miss tutorial pops, one revive item is added and saved at once. The exit and
		// retry buttons are then disabled and switched to their "_g" sprites.
		_isReviveTutorial = TutorialDialog.CheckAndPopDialog(TutorialID.Miss);
		if(_isReviveTutorial) {
			DataManager.SaveData.AddItem(ItemData.ID_REVIVE, 1, 99);
			DataManager.Save();
		}
		var sprSufix = _isReviveTutorial ? "_g" : string.Empty;
		_returnButton.isEnabled = !_isReviveTutorial;
		_retryButton.isEnabled = !_isReviveTutorial;
		_returnButton.GetComponent<UISprite>().spriteName = "btn_pause_exit" + sprSufix;
		_retryButton.GetComponent<UISprite>().spriteName = "btn_pause_retry" + sprSufix;

		// Called here so the count and tint are correct before the first Update.
		UpdateState();

		AdfurikunController.PrepareAd();
	}

	void OnDisable(){
		ADGController.hide("tour_result");
	}

	void Update () {
		UpdateState();
	}

	public void UpdateState(){
		_reviveLabel.text = "" + DataManager.SaveData.GetItemCount(ItemData.ID_REVIVE);
		if(DataManager.SaveData.GetItemCount(ItemData.ID_REVIVE) < 1){
			Helper.FindChildComponent<UISprite>(gameObject,"btnkumo",true).color = new Color(0.3f,0.3f,0.3f,1.0f);
			Helper.FindChildComponent<UILabel>(gameObject,"kumolabel",true).color = new Color(0.3f,0.3f,0.3f,1.0f);
		}
		else{
			Helper.FindChildComponent<UISprite>(gameObject,"btnkumo",true).color = Color.white;
			Helper.FindChildComponent<UILabel>(gameObject,"kumolabel",true).color = Color.white;
		}

		UpdateProgress();
	}

	private void UpdateProgress() {
		// The marker's x is interpolated linearly between the start and goal markers' local x.
		// With start -200, goal 200 and progress 0.25, size is 400 and posX is -100.
		var size = _seltabexGoal.transform.localPosition.x - _seltabexStart.transform.localPosition.x;
		var posX = _seltabexStart.transform.localPosition.x + size * _progress;
		Helper.SetPosX(_seltabex, posX);
		// The cast truncates, so a progress of 0.999 shows "99%", not "100%".
		_progressLabel.text = string.Empty + (int)(_progress * 100.0f) + "%";
	}

	/**
    * @brief NGUIから呼ばれる、「 」ボタン押下時のイベントハンドラ
    */
	public void OnReviveClick_FromNGUI() {
		// A click is ignored when no revive item is held, matching the grey tint.
		if(DataManager.SaveData.GetItemCount(ItemData.ID_REVIVE) < 1){
			return;
		}

		MainGameButtonSender.OnReviveClick();
	}

	/**
    * @brief NGUIから呼ばれる、「 」ボタン押下時のイベントハンドラ
    */
	public void OnBackClick_FromNGUI() {	SeltabexGoogleAnalytics.sendEvent_PlayTour_Retire(SeltabexGoogleAnalytics.getMapCourseStageUri());	MainGameButtonSender.OnBackClick();
	}

	/**
    * @brief NGUIから呼ばれる、「ステージをやり直す」ボタン押下時のイベントハンドラ
    */
	public void OnRetryClick_FromNGUI() {
		MainGameButtonSender.OnRetryClick();
	}
}
