/*
 * Drives one course button on the tour map. Awake instantiates the pane prefab as a child and
 * looks up its parts, and Init binds the pane to a CourseInfo, decides whether the course is
 * unlocked and shows its coins and number. SetToggle maps a toggle state to Normal, Active or
 * Disable, and SetState swaps the flag sprite and input to match. LateUpdate moves the number down
 * while the active sprite shows. A click either opens the collabo link dialog when canPlay_Q
 * refuses the course, or calls OnCourseClick and sends a screen view.
 */
using UnityEngine;

/**
* @brief コース選択ペイン
*/
public class TourMapCoursePane : MonoBehaviour {
	// フラグ数字を下げるピクセル数
	private const int FLAG_DOWN_BY_PUSH = -13;
	// フラグ数字のファイル名の書式
	private const string FLAG_NUM_FILE_FORMAT = "mapnum_{0:D2}";
	// フラグスプライトのスプライト名
	private const string NORMAL_FLAG_SPRITE_NAME = "icon_mapbtn";
	private const string ACTIVE_FLAG_SPRITE_NAME = "icon_mapbtn_select";
	private const string DISABLE_FLAG_SPRITE_NAME = "icon_mapbtn_lock";

	/**
	* @brief 状態
	*/
	public enum State {
		Normal = 0,	//!< 通常
		Active,		//!< アクティブ
		Disable,	//!< 無効
	}

	//!< コースペインのプレハブ
	[SerializeField]
	private GameObject _coursePanePrefab = null;
	//!< コールバック
	[SerializeField]
	private System.Collections.Generic.List<EventDelegate> _onClick = null;
	//!< ルートGameObject
	private GameObject _paneRoot = null;
	//!< ベーススプライト
	private UISprite _baseSprite = null;
	//!< フラグ数字
	private UISprite _flagNumSprite = null;
	//!< ボタンコンポーネント
	private UIButton _button = null;
	//!< コライダー
	private BoxCollider _collider = null;
	//!< エフェクトスケールトゥイーンスケール
	private TweenScale _effScaleTweener = null;
	//!< エフェクトアルファトゥイーン
	private TweenAlpha _effAlphaTweener = null;

	//!< 状態
	private State _state = State.Normal;
	//!< 前回のフラグスプライトのスプライト名（フラグ番号の位置調整に使用）
	private string _prevFlagSprite = string.Empty;
	//!< コイン数のスプライトの配列
	private UISprite[] _coinSprites = new UISprite[3];
	//!< 対応するコース情報
	private CourseInfo _info;
	//!< フラグ番号補正前の座標
	private float _flagNumNormalPos = 0.0f;
	//!< コースペインが解放されているか
	private bool _isUnlocked = false;

	/**
	* @brief コールバック（NGUI 用）
	*/
	public System.Collections.Generic.List<EventDelegate> OnClick {
		get { return _onClick; }
	}

	/**
	* @brief コールバック（プログラム用）
	*/
	public delegate void CourseSelectCallback(CourseInfo courseInfo);
	public CourseSelectCallback OnCourseClick {
		get; set;
	}

	/**
	* @brief 対応するコース情報
	*/
	public CourseInfo Info {
		get { return _info; }
	}

	/**
	* @brief 一度でもキャッシュ済みかどうか
	*/
	public bool IsCached {
		// Read only by UpdateState, where false keeps the pane locked.
		get; set;
	}
	
	// Called when the instance is going to use
	void Awake () {
		// リソースを生成する
		_paneRoot = AppManager.Instantiate(_coursePanePrefab, gameObject, true);

		// リソースからコンポーネントを探す
		_baseSprite = _paneRoot.GetComponent<UISprite>();
		// Looks up children named Coin1 to Coin3, one per slot of the three-element array.
		for(var i = 0; i < _coinSprites.Length; ++i) {
			_coinSprites[i] = Helper.FindChildComponent<UISprite>(_paneRoot, string.Format("Coin{0}", i + 1));
		}
		_flagNumSprite = Helper.FindChildComponent<UISprite>(_paneRoot, "FlagNumber");
		_button = _paneRoot.GetComponent<UIButton>();
		_collider = _paneRoot.GetComponent<BoxCollider>();
		_effScaleTweener = Helper.FindChildComponent<TweenScale>(gameObject, "Effect");
		_effAlphaTweener = Helper.FindChildComponent<TweenAlpha>(gameObject, "Effect");
	}
	
	// Called per frame
	void LateUpdate () {
		// Acts only when the flag sprite name differs from the last frame, whether SetState
		// changed it or OnClick_FromNGUI set it directly. The number's Y comes from
		// _flagNumNormalPos, which Init records.
		if(_baseSprite.spriteName != _prevFlagSprite) {
			// フラグ番号の位置を変更する
			switch(_baseSprite.spriteName) {
			case NORMAL_FLAG_SPRITE_NAME:
				Helper.SetPosY(_flagNumSprite.gameObject, _flagNumNormalPos);
				break;
			case ACTIVE_FLAG_SPRITE_NAME:
				// With the active sprite the number sits 13 units below its recorded position,
				// e.g. a recorded Y of 40 becomes 27.
				Helper.SetPosY(_flagNumSprite.gameObject, _flagNumNormalPos + FLAG_DOWN_BY_PUSH);
				break;
			case DISABLE_FLAG_SPRITE_NAME:
				Helper.SetPosY(_flagNumSprite.gameObject, _flagNumNormalPos);
				break;
			}
			// 比較対象を更新しておく
			_prevFlagSprite = _baseSprite.spriteName;
		}
	}

	/**
	* @brief 初期化
	*/
	public void Init(int series, int stage, int course, CourseSelectCallback callback = null) {
		Init(DataManager.GetCourseInfo(series, stage, course), callback);
	}

	public void Init(CourseInfo info, CourseSelectCallback callback = null) {
		_info = info;
		// Nothing is set up unless Series is positive, though the CourseInfo is still stored so
		// Info returns it.
		if(info.Series > 0)
		{
			var saveData = DataManager.SaveData.GetTitle(_info.Series);

			// コールバックを設定する
			OnCourseClick = callback;

			// フラグ番号の位置を記録しておく
			_flagNumNormalPos = _flagNumSprite.gameObject.transform.localPosition.y;

			// 状態を確定させる
			//（ステージは開放されている＆最初のステージ or 前のステージがクリア済み）
			var isUnlockedStage = saveData.IsUnlockStage(info.Stage);
			// Course 1 needs only its stage unlocked. Any other course also needs the previous
			// course of the same stage cleared, e.g. course 3 of stage 4 needs stage 4 unlocked
			// and 4-2 cleared.
			_isUnlocked = isUnlockedStage && (_info.Course == 1 || saveData.IsClear(_info.Stage, _info.Course - 1));

			// ボタンのコールバックを登録しておく
			_button.onClick = _onClick;

			// コインの状態を更新する
			var coinNum = DataManager.SaveData.GetTitle(_info.Series).GetCourseCoinCount (_info.Stage, _info.Course);
			// Shows as many coin sprites as the saved count for this course.
			SetCoin(coinNum);

			// The D2 format pads the course number to two digits, so course 3 uses sprite
			// mapnum_03.
			_flagNumSprite.spriteName = string.Format(FLAG_NUM_FILE_FORMAT, _info.Course);
			SetEffect(false);
			
			// Each initialised pane with a positive series overwrites this shared setting, so the
			// button ends up enabled only if the last such pane is series 3, stage 17.
			if(info.Series != 3 || info.Stage != 17){
				CommonMenu.EnebleDetailCollaboButton = false;
			}
			else{
				CommonMenu.EnebleDetailCollaboButton = true;
			}
		}
	}

	// 状態を更新する
	public void UpdateState () {
		var saveData = DataManager.SaveData.GetTitle(_info.Series);
		var isUnlockedStage = saveData.IsUnlockStage(_info.Stage);
		// Uses the same rule as Init but also needs IsCached, so a pane never marked as cached is
		// left locked.
		_isUnlocked = IsCached && isUnlockedStage && (_info.Course == 1 || saveData.IsClear(_info.Stage, _info.Course - 1));

	}

	/**
	* @brief UIToggleでの表示切り替え
	*/
	public void SetToggle(bool toggleOn) {
		var state = toggleOn ? State.Active : State.Normal;
		// A locked pane always shows Disable, whatever the toggle says.
		if(!_isUnlocked) {
			state = State.Disable;
		}
		SetState(state);
	}

	// 状態を設定する
	private void SetState(State state) {
		// Asking for the current state again does nothing.
		if(state == _state) {
			return;
		}

		var spriteName = string.Empty;
		switch(state) {
		case State.Normal:
			spriteName = NORMAL_FLAG_SPRITE_NAME;
			break;

		case State.Active:
			spriteName = ACTIVE_FLAG_SPRITE_NAME;
			break;
		case State.Disable:
			spriteName = DISABLE_FLAG_SPRITE_NAME;
			break;
		}

		// アクティブ状態でのみ有効
		_collider.enabled = !(state == State.Disable);
		_button.enabled = !(state == State.Disable);

		// 状態を更新する
		_baseSprite.spriteName = spriteName;
		// The course number is hidden only while the pane is disabled. Leaving Active also stops
		// the effect.
		_flagNumSprite.gameObject.SetActive(!(state == State.Disable));
		if(state != State.Active) {
			SetEffect(false);
		}
		_state = state;
	}

	// コインを設定する（0～3）
	private void SetCoin(int num) {
		for(int i = 0; i < _coinSprites.Length; ++i) {
			// Coin i+1 shows when i < num: num 2 shows Coin1 and Coin2, 0 hides all, and anything
			// above 3 shows all three.
			_coinSprites[i].gameObject.SetActive(i < num);
		}
	}

	/**
	* @brief エフェクトを有効にする
	*/
	public void SetEffect(bool enable) {
		if(enable) {
			// アクティブの状態でないとエフェクトは見えない
			_effScaleTweener.gameObject.SetActive(true);
			// Both tweens are rewound before they play, so the effect restarts from the beginning
			// each time it is enabled. Disabling only hides the object.
			_effScaleTweener.ResetToBeginning();
			_effAlphaTweener.ResetToBeginning();
			_effScaleTweener.PlayForward();
			_effAlphaTweener.PlayForward();
		}
		else {
			_effScaleTweener.gameObject.SetActive(false);
		}
	}

	/**
	* @brief コラボステージのコースがプレイ可能か（解放フラグで判定）
	*/
	public bool canPlay_Q(CourseInfo info){
		// Returns false only when the Q flag checker is on and the course is series 3, stage 17
		// with its half still locked. Courses 1 to 5 need Q1_Unlocked and later courses need
		// Q2_Unlocked; every other course returns true.
		return !(DataManager.GetFlagChecker("Q") && info.Series == 3 && info.Stage == 17 && ((info.Course <= 5 && !DataManager.SaveData.Q1_Unlocked) || (info.Course > 5 && !DataManager.SaveData.Q2_Unlocked)));
	}

	/**
	* @brief NGUIから呼ばれる、クリックイベント
	*/
	public void OnClick_FromNGUI() {
		// 効果音を鳴らす
		AudioManager.SeOut(SeDataIndex.SE_KETTEI);

		var stageInfo = DataManager.GetStageInfo(_info.Series, _info.Stage);
		
		if(!canPlay_Q(_info)){//141020 クロスロード解放条件
			// A refused course opens the link dialog and stops here, so no callback runs and no
			// screen view is sent.
			var collaboDialog = CollaboLinkDialog.Create();
			return;
		}

		// 状態を設定する
		_baseSprite.spriteName = ACTIVE_FLAG_SPRITE_NAME;

		// コールバックを呼ぶ
		if(OnCourseClick != null) {
			Debug.Log("Click Course: ID -> " + _info.ID);
			OnCourseClick(_info);
			// Screen views are sent only when a callback is set. Collabo maps use the map name and
			// others the series number, e.g. MainGame.series 2 with course 4-3 gives
			// /dx2/couse-select/4-3.
			if(MainGame.IsCollabo()){
				SeltabexGoogleAnalytics.SendScreen("/" + MainGame.mapName  + "/couse-select/" + _info.Stage + "-" + _info.Course);
			}else{
				SeltabexGoogleAnalytics.SendScreen("/dx" + MainGame.series + "/couse-select/" + _info.Stage + "-" + _info.Course);
			}
		}
	}
}
