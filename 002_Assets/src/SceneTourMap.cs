/*
 * Drives the tour map screen. Once the database and cache are ready, Start picks the series, sizes
 * the 3D camera for the current orientation and initializes the matching TourMapStageList. It then
 * moves _treeRoot so that list's page is shown. Pages are zero-based and map to series as page +
 * 1. ChangePage stores the start and target x positions and queues WorkerChangePage on _worker,
 * which only Update advances. Start then scrolls to the current stage, waits for resources, plays
 * any pending route-open animation and shows unlock tutorials one at a time. Tour selection and
 * the parallel button write save data and reload the scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Binding;

/// <summary>
/// コース画面のコントローラ
/// </summary>
public class SceneTourMap : SceneBase
{
	
    #region FIELD
    /// <summary>
    /// Length in seconds of a page slide. At zero, WorkerChangePage breaks on the first pass that
    /// has any positive frame time, and the root jumps straight to _targetX.
    /// </summary>
    private const float DURATION = 0f;

	[SerializeField]
	private bool _debugGUI;

	[SerializeField]
	private ViewportCameraZCalculator _cameraCalculator;
	
	[SerializeField]
	private GameObject _openFxPrefab;
	
	[SerializeField]
	private GameObject _pathOpenFxPrefab;
	
	[SerializeField]
	private GameObject _friendIconPrefab;
	
	[SerializeField]
	private GameObject _treeRoot;
	
	/// <summary>
	/// One entry per series page, where index i is page i; GetTour, however, finds entries by their
	/// Series value rather than by index.
	/// </summary>
	[SerializeField]
	private List<TourMapStageList> _tourList;
	
	[SerializeField]
	private GameObject _tourChangeRoot;
	
	[SerializeField]
	private UISprite _parallelSprite;

	private Camera _camera;
	private Camera _camera3D;

    // MEMO:正方形にUIを表示する座布団と子オブジェクト
	private GameObject _scaler;
    private GameObject _headerLeft;
	private GameObject _hooterBottom;
	private GameObject _banner;
	private GameObject _inAppBanner;
	private GameObject _hooterMenuRoot;
	private GameObject _generalUIRoot;
	private GameObject _leftArrow;
	private GameObject _rightArrow;
	private TourSelectButton _tourSelectButton;

    private GameObject _parallelButton;
	private Sns _sns;

	private State _state;
	
	/// <summary>
	/// Set to +1 when sliding toward a lower page and -1 toward a higher one. WorkerChangePage
	/// multiplies both x values by it, so a single comparison covers both directions.
	/// </summary>
	private int _direction;
	/// <summary>
	/// _startX, _targetX and _elapsed are written by ChangePage and read on every pass of
	/// WorkerChangePage, so a new ChangePage changes the values a running slide uses.
	/// </summary>
	private float _startX;
	private float _targetX;
	private float _movePerSec;               // MEMO:未使用
	private float _elapsed;
	/// <summary>
	/// Zero-based page, kept between 0 and 2 by the flick handlers and equal to series - 1 after
	/// ChangeTour.
	/// </summary>
	private int _currentPage;
   
	private System.Action _guiMethod;

	/// <summary>
	/// SetOrientation sets this to 0.75 for portrait and 1.0 for landscape before Start reads it;
	/// any other orientation keeps the serialized value.
	/// </summary>
	[SerializeField]
	private float _mapScaleRate = 1.0f;

	/// <summary>
	/// Runs the queued coroutines and is advanced only from Update, so page slides progress only
	/// while this component updates.
	/// </summary>
	private WorkerManager _worker = new WorkerManager();
	#endregion

	#region METHOD
	/// <summary>
	/// Produce static screen shot and create sns create dialog.
	/// </summary>
	public static void CreateStageOpenPublishDialog()
	{
		float height = 114;
		// 1 - 114 / 1280 = 0.9109375, so the portrait capture covers the full width and that
		// fraction of the height; landscape captures the whole screen.
		float rate = 1f - height / 1280;
		//一時保存的な意味のtempキャプチャー…画面占有率
		Rect capture = AppManager.IsPortrait() ? new Rect(0, 0, 1, rate) : new Rect(0,0,1,1);
		Texture2D temp = null;
		Helper.CaptureScreen(AppManager.CurrentSceneObject.GetComponent<SceneBase>(), out temp, capture);
		
		StageOpenSns.Create(temp);
	}

	#region DX内容

	public void SetTourChangeEnabled(bool enabled)
	{
		_tourChangeRoot.SetActive(enabled);
	}
	#endregion

	private void Awake()
	{
		// With the debug flag set, the object deactivates itself before any lookups, so Start
		// never runs.
		if (_debugGUI)
		{
			this.gameObject.SetActive(false);
			return;
		}

		// Every reference below is found by child name, so these names must match the scene
		// hierarchy.
		_camera            = Helper.FindChildComponent<Camera>(this.gameObject, "Camera", true);
		_camera3D          = Helper.FindChildComponent<Camera>(this.gameObject, "3DCamera", true);
		_scaler            = Helper.FindChild(this.gameObject, "UIGrid", true);
		_headerLeft        = Helper.FindChild(this.gameObject, "HeaderLeft", true);
        _hooterBottom      = Helper.FindChild(this.gameObject, "HooterBottom", true);
		_banner            = Helper.FindChild(this.gameObject, "Banner", true);
		_inAppBanner       = Helper.FindChild(this.gameObject, "InAppBanner", true);
		_hooterMenuRoot    = Helper.FindChild(this.gameObject, "HooterButtons", true);
		_generalUIRoot     = Helper.FindChild(this.gameObject, "General", true);
		_leftArrow         = Helper.FindChild(this.gameObject, "LeftArrow", true);
		_rightArrow        = Helper.FindChild(this.gameObject, "RightArrow", true);
		_tourSelectButton  = Helper.FindChildComponent<TourSelectButton>(this.gameObject, "TourSelectButton", true);
    }

	private IEnumerator Start()
	{
		// Waits frame by frame until both the database and Unity's cache are ready.
		while (!DataManager.IsReadyDatabase || !Caching.ready)
		{
			yield return 0;
		}

		// The debug override applies only when the scene was entered with no previous scene name
		// and the debug singleton exists and is enabled. Otherwise only series is reset from
		// LastPlaySeries, and stageNo and courseNo keep the values set before loading, for example
		// by SceneTitle.OnStartClick_FromNGUI or OnTourSelect.
		if (string.IsNullOrEmpty(AppManager.PrevSceneName) && SingletonMonoBehaviour<SceneTourMapDebug>.Instance != null && SceneTourMapDebug.EnabledDebug)
		{
			//デバッグ指定
			TransactionManager.Show(false);

			DataManager.Volatile.IsRouteOpen = SceneTourMapDebug.RouteOpenDebug;
			MainGame.series                  = SceneTourMapDebug.Series;
			MainGame.stageNo                 = SceneTourMapDebug.Stage;
			MainGame.courseNo                = SceneTourMapDebug.Course;
		}
		else
		{
			//通常初期化
			TitleSaveData title = DataManager.SaveData.GetTitle(DataManager.SaveData.LastPlaySeries);

			//Tourを再設定 最後にプレイしたSeriesを読み込む
			MainGame.series = DataManager.SaveData.LastPlaySeries;
		}
		
		_state = State.Idol;
		_tourSelectButton.OnSelect = OnTourSelect;
       
	    DataManager.Volatile.UpdateUnlockedMedalTotal();
		CommonMenu.UpdateCoinLabel(true);
		CommonMenu.UpdateReviveLabel();
		Debug.Log("Have " + DataManager.Volatile.MedalTotal + " Medals");
		Debug.Log("Tour Init As -> DX" + MainGame.series + " " + MainGame.stageNo + "-" + MainGame.courseNo);
		// Must run before the camera height below, because it sets the _mapScaleRate that the
		// height uses.
		SetOrientation(AppManager.Orientation);

		if (AppManager.IsPortrait())
		{
			// With the portrait scale of 0.75 this gives 1280 / 0.75 ≈ 1706.7.
			_cameraCalculator.Height = 1280 * (1.0f / _mapScaleRate);					// なんで1280？ AppManager.GameWidth * (AppManager.GameHeight / (float)AppManager.GameWidth)
		}
		else
		{
			// Scales the base height by how the screen's aspect compares with 16:9. A 1920x1080
			// screen gives a rate of 1 and a height of 775, while 2532x1170 gives about 0.462 /
			// 0.5625 ≈ 0.82 and a height of about 637.
			float aspect = Screen.height / (float)Screen.width;
			float baseAspect = 0.5625f;
			float aspectRate = aspect / baseAspect;

			float height = 775;
			_cameraCalculator.Height = aspectRate * height * (1.0f / _mapScaleRate);
			Helper.AddPosY(_camera3D.gameObject, -76);	// 16:9サイズでの調整
		}

		yield return StartCoroutine(DataManager.CacheDependencies(1, 2));

		StageInfo targetStage = DataManager.GetStageInfo(MainGame.series, MainGame.stageNo);
		// The target list is initialized before ChangeTour, which sets the page to series - 1 and
		// queues the slide to it.
		GetTour(MainGame.series).Initialize(targetStage, _mapScaleRate);
		//↑ここでスクロールできる座布団作成
        //スクロール処理中に対象が見当たらない問題が発生したのは、Update内の追加ワーカーを削除して、ここに移動したら解決した。なんでじゃ
		ChangeTour(MainGame.series);

		if (TutorialDialog.EnableDX1Extra())
		{
			// When the extra tour is unlocked, the button sprite depends on whether the target
			// stage is parallel; otherwise the greyed sprite is used.
			_parallelSprite.spriteName = targetStage.IsParallel() ? "btn_tourselect_dx1" : "btn_tourselect_dx1ex";
		}
		else
		{
			_parallelSprite.spriteName = "btn_tourselect_dx1ex_g";
		}

		yield return 0;
		yield return 0;

		TourMapStageList targetTour = GetTour(MainGame.series);
		// Scrolls to the stage's Order, then keeps the transaction overlay up until the list
		// reports its resources ready.
		targetTour.ScrollTo(targetStage.Order);

		Debug.Log("Start -> Wait resource ready.");
		while (!targetTour.IsReady())
		{
            yield return 0;
        }
		Debug.Log("End -> Wait resource ready.");

        TransactionManager.Hide();
		
		AudioManager.DirectBgmOut(2, BgmDataIndex.TITLE, 0);

		bool isPopTutorial = false;

		// The route flag is cleared right after the animation starts, so a later reload does not
		// replay it. The route opened leads to the next course: after course 2, it opens course 3.
		if (DataManager.Volatile.IsRouteOpen)
		{
			_state = State.RouteOpenAnimation;
			StartRouteOpenAnimation(MainGame.series, MainGame.stageNo, MainGame.courseNo + 1);
			DataManager.Volatile.IsRouteOpen = false;
		}

		List<StageInfo>    stageList = DataManager.GetSeriesStageInfo(MainGame.series);
		TitleSaveData      targetTitle = DataManager.SaveData.GetTitle(MainGame.series);
		bool               isUnlockableAny = false;
		foreach (StageInfo info in stageList)
		{
			if (targetTitle.IsClearPreviousStage(info.Stage))
			{
				isUnlockableAny = true;
			}
		}

		if (TutorialDialog.EnableDX1Second())
		{
			bool isOpenTutorial = true;

			// CheckAndPopDialog comes before the || so that it is called even after an earlier
			// tutorial popped. The coroutine waits here until the callback clears the flag, so
			// each enabled tutorial finishes before the next one is checked.
			isPopTutorial = TutorialDialog.CheckAndPopDialog(TutorialID.DX1SecondUnlock, () => isOpenTutorial = false) || isPopTutorial;
			while (isOpenTutorial) { yield return null; }
		}
        // ある程度遊んでからDX2出現（チュートリアル周りの制限に引っかかる部分は除外）
        if (TutorialDialog.EnableDX2Tour())
        {
            bool isOpenTutorial = true;

            isPopTutorial = TutorialDialog.CheckAndPopDialog(TutorialID.DX2Unlock, () => isOpenTutorial = false) || isPopTutorial;
            while (isOpenTutorial) { yield return null; }
        }

        // 裏ステージ出現時のチュートリアル
        if (TutorialDialog.EnableDX3Tour())
		{
			bool isOpenTutorial = true;

			isPopTutorial = TutorialDialog.CheckAndPopDialog(TutorialID.DX3Unlock, () => isOpenTutorial = false) || isPopTutorial;
			while (isOpenTutorial) { yield return null; }
		}
        
        // DX1パラレルWから出現する隠しコースのチュートリアル
        if (TutorialDialog.EnableDX1Extra())
		{
			bool isOpenTutorial = true;

			isPopTutorial = TutorialDialog.CheckAndPopDialog(TutorialID.ExtraStage, () => isOpenTutorial = false) || isPopTutorial;
			while (isOpenTutorial) { yield return null; }
		}

		if (TutorialDialog.EnableDX2Extra())
		{
			bool isOpenTutorial = true;

			isPopTutorial = TutorialDialog.CheckAndPopDialog(TutorialID.ExtraStage2, () => isOpenTutorial = false) || isPopTutorial;
			while (isOpenTutorial) { yield return null; }
		}

		if (TutorialDialog.EnableDX3Extra())
		{
			bool isOpenTutorial = true;

			isPopTutorial = TutorialDialog.CheckAndPopDialog(TutorialID.ExtraStage3, () => isOpenTutorial = false) || isPopTutorial;
			while (isOpenTutorial) { yield return null; }
		}

		// The notice runs only when no tutorial popped on this visit. LastNoticeDate limits it to
		// once per elapsed-day check, and the friend play log is refreshed at the same time.
		if (!isPopTutorial)
		{
			// 遊び方（TV告知ガイド）のポップアップ
			if (TutorialDialog.EnableDX2Tour() || TutorialDialog.EnableDX3Tour())
			{
				if (DataManager.CheckDayPastFromLastNotice())
				{
					DataManager.SaveData.LastNoticeDate = System.DateTime.Now;
					DataManager.UpdateFriendPlayLog(DataManager.CreatePlayLogList(), true);
				}
			}
		}
	}

    private void OnEnable()
	{
		ADGController.hide("all");

		// Series 2 sends "/dx2"; a series of 0 or less sends nothing.
		if (MainGame.series > 0)
		{
			SeltabexGoogleAnalytics.SendScreen("/dx" + MainGame.series.ToString());
		}

		AdfurikunController.PrepareAd();
	}

	private void OnDisable()
	{

	}

	private void Update()
	{
	    
		_worker.Update();
	}

	private IEnumerator WorkerChangePage()
	{
		// With _direction -1 the condition holds while curPos >= _targetX, and with +1 while
		// curPos <= _targetX. In practice the loop ends through the elapsed check.
		float curPos = _treeRoot.transform.localPosition.x;
		while (curPos * _direction <= _targetX * _direction)
		{
			_elapsed += Time.deltaTime;							// 新しいelapsedを計算する(1フレームの経過時間)
			float distance = _targetX - _startX;
			float duration = DURATION;
			float modulus = distance / (duration * duration);

			float tRev = duration - _elapsed;
			float mRev = modulus * tRev * tRev;
			float move = distance - mRev;
			if (_elapsed > duration)
			{
				break;
			}
			Helper.SetPosX(_treeRoot, _startX + move);
			yield return 0;
		}

		// After the slide, the root is snapped exactly to the target, only the current page stays
		// active, and the arrows are hidden at the ends: no left arrow on page 0 and no right
		// arrow on the last page.
		Helper.SetPosX(_treeRoot, _targetX);
		for (int i = 0; i < _tourList.Count; ++i)
		{
			_tourList[i].gameObject.SetActive(i == _currentPage);
		}

		_leftArrow.SetActive(_currentPage != 0);
		_rightArrow.SetActive(_currentPage != _tourList.Count - 1);
	
		
		yield return 0;
	}

	private void SetOrientation(AppManager.AppOrientation orientation)
	{
        // Landscape or Potrait
        Vector2 tourSelectPosition = new Vector2(0, 0);
        Vector2 badgeAnchor        = new Vector2(0, 57);
        GameObject hooterMenu      = _headerLeft;
        Vector2 parallelPosition   = new Vector2(100, -169);
		float rad                  = (90 - _camera3D.fieldOfView / 2) * Mathf.Deg2Rad;

        // This scale divides both the camera height and the page offsets, so changing it moves
        // every page position.
        if (orientation == AppManager.AppOrientation.Portrait)
        {
            _mapScaleRate = 0.75f;//ピンポイントで画面サイズあわせ。
        }
        else if (orientation == AppManager.AppOrientation.Landscape)
		{
			_mapScaleRate = 1.0f;
			tourSelectPosition = new Vector2(-360, -116);
			badgeAnchor		 = new Vector2(280, 54);
			hooterMenu		 = _hooterBottom;
			parallelPosition = new Vector2(-496, 208);
		}

		// Each stage list applies its own orientation layout.
		for (int i = 0; i < _tourList.Count; ++i)
		{
			_tourList[i].RotateOrientation();
		}
	}

    private void RotateOrientation()
	{
		// Toggles the orientation, reapplies the scale, then snaps to the current page without
		// animating, because the page offsets depend on the new scale.
		AppManager.ChangeOrientation();
		SetOrientation(AppManager.Orientation);
		ChangePageImmediate(_currentPage);
	}

    private void ChangePage(int page)
    {
        // All pages are activated so that neighbouring pages stay visible during the slide;
        // WorkerChangePage hides all but the current page afterwards.
        foreach (TourMapStageList tour in _tourList)
        {
            tour.gameObject.SetActive(true);
        }

        if (AppManager.IsPortrait())
        {
            // Each portrait page is GameWidth * 1.3333334 / 0.75 ≈ 1.778 GameWidth wide, so page 1
            // sits at about -1.778 GameWidth.
            _targetX = -1 * AppManager.GameWidth * 1.3333334f * (1.0f / _mapScaleRate) * page;
        }
        else
        {
            // Each landscape page is one GameWidth at scale 1.0, so page 2 sits at -2 GameWidth.
            _targetX = -1 * AppManager.GameWidth * (1.0f / _mapScaleRate) * page;
        }

		_startX = _treeRoot.transform.localPosition.x;

        _movePerSec = (_targetX - _startX) / DURATION;
        // Resetting _elapsed restarts the timing that WorkerChangePage compares with DURATION.
        _elapsed = 0.0f;

        _worker.AddWorker(WorkerChangePage());
    }

    private void ChangePageImmediate(int page)
    {
        // Unlike ChangePage, only the target page is activated and no worker is queued; the root
        // and the arrows are set at once.
        for (int i = 0; i < _tourList.Count; ++i)
        {
            _tourList[i].gameObject.SetActive(i == page);
        }

        if (AppManager.IsPortrait())
        {
            _targetX = -1 * AppManager.GameWidth * 1.3333334f * (1.0f / _mapScaleRate) * page;
        }
        else
        {
            _targetX = -1 * AppManager.GameWidth * (1.0f / _mapScaleRate) * page;
        }

        Helper.SetPosX(_treeRoot, _targetX);

        _leftArrow.SetActive(page != 0);
        _rightArrow.SetActive(page != _tourList.Count - 1);
    }

    private TourMapStageList GetCurrentTour()
	{
		// Page 0 maps to series 1.
		return GetTour(_currentPage + 1);
	}

	private TourMapStageList GetTour(int series)
	{
		TourMapStageList node = null;

		// A linear scan that returns the last entry whose Series matches, or null when none does.
		foreach (TourMapStageList mapStageList in _tourList)
		{
			if (mapStageList.Series == series)
			{
				node = mapStageList;
			}
		}

		return node;
	}
    public void UpdateState()
	{
		foreach (TourMapStageList mapStageList in _tourList)
		{
			mapStageList.UpdateState();
		}
	}
    public void StartRouteOpenAnimation(int series, int stage, int course)
	{
		TourMapStageList tourMap = GetTour(series);
		tourMap.StartRouteOpenAnimation(stage, course);
	}

    public GameObject CreateStageOpenFXObject(GameObject parent = null)
    {
        // When no parent is given, the effect is created under this scene's object.
        return AppManager.Instantiate(_openFxPrefab, parent ?? gameObject, true);
    }

    public RouteOpenFX CreateRouteOpenFXObject(GameObject parent = null)
    {
        return AppManager.Instantiate(_pathOpenFxPrefab, parent ?? gameObject, true).GetComponent<RouteOpenFX>();
    }

     void OnTourSelect(int series)
	{
		// セーブデータを更新する。
		DataManager.SaveData.LastPlaySeries = series;
		MainGame.series = DataManager.SaveData.LastPlaySeries;
		MainGame.stageNo = DataManager.SaveData.GetTitle(series).LastSelectStage;
        // LastSelectCourse is indexed by stage minus one, so stage 3 reads entry 2. The reload
        // then runs Start again with the new series.
        MainGame.courseNo = DataManager.SaveData.GetTitle(series).LastSelectCourse[MainGame.stageNo - 1];
        
        // シーン再読み込み
        AppManager.ReloadScene();
    }

	private void ChangeTour(int series)
	{
		int next = series - 1;
		// Moving from page 2 to series 1 gives next = 0, which is below 2, so the direction is +1.
		_direction = next < _currentPage ? 1 : -1;
		_currentPage = next;
		ChangePage(_currentPage);
	}

	public void OnFlickLeft()
	{
		// Moves up to page 2 at most. On page 2 the counter is restored and the method returns
		// without a slide.
		_currentPage++;

		if (_currentPage > 2)
		{
			_currentPage = 2;
			return;
		}
		_direction = -1;
		ChangePage(_currentPage);
	}

	public void OnFlickRight()
	{
		// Moves down to page 0 at most. On page 0 the counter is restored and the method returns
		// without a slide.
		_currentPage--;

		if (_currentPage < 0)
		{
			_currentPage = 0;
			return;
		}
		_direction = 1;
		ChangePage(_currentPage);
	}

	public void OnChangeOrientation()
	{
		RotateOrientation();
	}

	public void OnSceneChangeClick_FromNGUI()
	{
		// Leaves for the debug boot scene.
		AppManager.ChangeScene(SceneName.SceneDebugBoot);
	}

	public void OnParallelClick_FromNGUI()
	{
		AudioManager.SeOut(SeDataIndex.SE_KETTEI);

		if (TutorialDialog.EnableDX1Extra())
		{
			//セーブデータの再生ステージをParallelに更新する
			StageInfo.StageType type = _tourList[0].IsParallel() ? StageInfo.StageType.Parallel : StageInfo.StageType.Hidden;
			StageInfo info = DataManager.GetFirstOrderStageInfo(MainGame.series, type);
			TitleSaveData saveData = DataManager.SaveData.GetTitle(info.Series);
			DataManager.SaveData.LastPlaySeries = info.Series;
			saveData.LastSelectStage = info.Stage;
			saveData.LastSelectCourse[info.Stage - 1] = 1;
			AppManager.ReloadScene(); 
		}
		else
		{
			//解放されてなかったらダイアログを読み込む
			TourLockDialog.Create(5, null);
		}
	}
    #endregion
	#region enum
	/// <summary>
	/// Start sets Idol, then RouteOpenAnimation when a route reveal is pending.
	/// </summary>
	private enum State
	{
		WaitForInitialize,
		Idol,
		RouteOpenAnimation,
		StageOpenAnimation,

	}

	#endregion

	private void OnGUI()
    {
    }

    private void GUIMenu()
    {
	}
}
