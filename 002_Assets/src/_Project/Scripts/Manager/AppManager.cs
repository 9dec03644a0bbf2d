/*
 * Keeps one persistent manager object that owns app-wide state: scene switching, screen
 * orientation and resolution, menu button visibility, plus helpers for purchases, network checks
 * and config values. Awake builds the prefab children and calls Initialize, which sizes the
 * screen, restores the saved orientation and records the starting scene root. ChangeScene replaces
 * everything with a single-mode load, while ShowScene either reactivates a cached root or loads
 * the scene additively. Both paths go through LoadLevelInternal or LoadLevelAdditiveInternal,
 * which move the Prev/Current/Next names and hand AsyncSceneLoad to ProgressWorker. Update
 * advances ProgressWorker each frame, and when a load is done AsyncSceneLoad applies the hide and
 * delete flags, re-finds the root and clears IsSceneChanging. Every static property reads and
 * writes fields of the single Instance, so all callers share that one object's state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json; 
using LitJson;

public class AppManager : SingletonMonoBehaviour<AppManager> {

	/// <summary>
	/// 挙動確認用でデバッグのオンオフを切り分け
	/// </summary>
	[SerializeField]
	public bool debugEnabled;
	
	[SerializeField]
	public bool orientationDebug;

	/// <summary>
	/// Takes effect only when debugEnabled is also true, in which case Initialize calls
	/// Caching.CleanCache.
	/// </summary>
	[SerializeField]
	public bool clearResourceCache;

	[SerializeField]
	public bool offlineTest;

	[SerializeField]
	public bool lowResoTest;

    /// <summary>
    /// Selects the base URL returned by ServerPath; a value other than Release or Develop makes
    /// ServerPath log an error and return an empty string.
    /// </summary>
    [SerializeField]
    public AppConst.SeverType server;

    public enum AppOrientation {
		Portrait,
		Landscape
	}

    public static int ThemeNorvoriaCorabo = 51;

	/// <summary>
	/// Initialize overwrites this from the saved orientation, so the inspector value holds only
	/// until then.
	/// </summary>
	[SerializeField]
	public AppOrientation _orientation; 

	/// <summary>
	/// プレハブを格納した場所
	/// Scriptsディレクトリが基底
	/// </summary>
	[SerializeField]
	public string prefabPathBase = "Prefabs/";

	/// <summary>
	/// Instantiated as children of this object in Awake when instantiatesWhenAwake is set; null
	/// entries are skipped, and a prefab whose name already matches a child is not created again.
	/// </summary>
	[SerializeField]
	public GameObject[] prefabs;

	/// <summary>
	/// 起動時にフックするコンテナ
	/// </summary>
	[SerializeField]
	public bool instantiatesWhenAwake = true;

	/// <summary>
	/// シーンのルートを管理するリスト
	/// </summary>
	private List<GameObject> _sceneObjects = new List<GameObject>();
	
	/// <summary>
	/// 現在のシーンオブジェクト
	/// </summary>
	private GameObject _currentSceneObject;
	
	/// <summary>
	/// カレントシーンの一つ手前に遷移していたシーンオブジェクト
	/// </summary>
	private GameObject _hideTargetObject = null;

	/// <summary>
	/// シーンオブジェクトの参照オペレータ
	/// </summary>
	private AsyncOperation _operation;

	/// <summary>
	/// 現在のシーン名
	/// </summary>
	private string _currentSceneName = string.Empty;

	/// <summary>
	/// 次のシーン名
	/// </summary>
	private string _nextSceneName = string.Empty;

	/// <summary>
	/// 一つ前のシーン名
	/// </summary>
	private string _prevSceneName = string.Empty;
	
	/// <summary>
	/// プログレス管理用
	/// </summary>
	private WorkerManager _progressWorker = new WorkerManager();
	
	/// <summary>
	/// ロードのバックグラウンド処理が完了時の挙動
	/// </summary>
	/// <value><c>true</c> if hide stack flag; otherwise, <c>false</c>.</value>
	private bool _hideStackFlag = false;
	/// <summary>
	/// ロードのバックグラウンド処理が完了時の挙動
	/// </summary>
	/// <value><c>true</c> if delete stack flag; otherwise, <c>false</c>.</value>
	private bool _deleteStackFlag = false;
	/// <summary>
	/// シーン移動中はtrue
	/// </summary>
	/// <value><c>true</c> if is scene changing; otherwise, <c>false</c>.</value>
	private bool _isSceneChanging = false;

	/// <summary>
	/// ゲーム開始トリガーを引いたかどうか
	/// </summary>
	private bool _isStartTriggered = false;
	
	/// <summary>
	/// ゲームサイズ(画面回転でサイズ変更)
	/// </summary>
	private int _gameWidth = 720;
	/// <summary>
	/// Game size swaps with orientation: ToPortrait sets 720x1280 and ToLandscape sets 1280x720.
	/// </summary>
	private int _gameHeight = 1280;
	/// <summary>
	/// Landscape uses 1 and portrait uses AppConst.PortraitGameViewport; this initial value only
	/// lasts until Initialize applies an orientation.
	/// </summary>
	private float _gameViewport = 0.875f;

    /// <summary>
    /// Factor from physical pixels to the reference size, set by InitResolution; a 1080x1920
    /// portrait screen gives 1280/1920 ≈ 0.667.
    /// </summary>
    private float _screenScaleRate = 1f;
    
	/// <summary>
	/// Physical size times ScreenScaleRate, so 1080x1920 becomes 720x1280.
	/// </summary>
	private int _screenWidth = 720;
	private int _screenHeight = 1280;
    /// <summary>
    /// Short and long sides are kept apart from width and height so orientation changes can call
    /// SetResolution with the dimensions swapped.
    /// </summary>
    private int _screenShortSide = 720;
    private int _screenLongSide = 1280;

    /// <summary>
    /// True only when InitResolution lowered the resolution (rate below 1); ToPortrait and
    /// ToLandscape then reapply a resolution after each rotation.
    /// </summary>
    private bool _isManageResolution = false;

    private bool _isLowResolution = false;

	/// <summary>
	/// Last scene name passed to ChangeScene or ShowScene; ShowScene returns at once when asked for
	/// this same name again.
	/// </summary>
	private string _selectedSceneName = string.Empty;

	/// <summary>
	/// Index into the course's HelpIDs used by StartGame; it steps 0, 1 and then wraps back to 0.
	/// </summary>
	private int _helpIndex;

	/// <summary>
	/// StartGame sets this to true just before switching to the main game scene.
	/// </summary>
	public static bool IsNeedHelp;

	/// <summary>
	/// 戻るボタンの親
	/// </summary>
	private GameObject _menuBackButtonObj;
	/// <summary>
	/// 初回購入復元ボタンの親
	/// </summary>
	private GameObject _menuRestoreButtonObj;

	/// <summary>
	/// 設定ボタン本体
	/// </summary>
	private MenuConfigButton _configButton;

	private UILabel _menuCoinLabel;

	#region Properties
	/// <summary>
	/// Each static property forwards to a field of the singleton instance, and the private setters
	/// mean only AppManager changes that state.
	/// </summary>
	public static List<GameObject> SceneObjects {
		get { return SingletonMonoBehaviour<AppManager>.Instance._sceneObjects; }
		private set { SingletonMonoBehaviour<AppManager>.Instance._sceneObjects = value; }
	}
	
	public static GameObject CurrentSceneObject {
		get { return SingletonMonoBehaviour<AppManager>.Instance._currentSceneObject; }
		private set { SingletonMonoBehaviour<AppManager>.Instance._currentSceneObject = value; }
	}

	public static GameObject HideTargetObject {
		get { return SingletonMonoBehaviour<AppManager>.Instance._hideTargetObject; }
		private set { SingletonMonoBehaviour<AppManager>.Instance._hideTargetObject = value; }
	}

	

	#region Scene Name Accessor
	public static string CurrentSceneName {
		get { return SingletonMonoBehaviour<AppManager>.Instance._currentSceneName; }
		private set { SingletonMonoBehaviour<AppManager>.Instance._currentSceneName = value; }
	}

	public static string NextSceneName {
		get { return SingletonMonoBehaviour<AppManager>.Instance._nextSceneName; }
		private set { SingletonMonoBehaviour<AppManager>.Instance._nextSceneName = value; }
	}

	public static string PrevSceneName {
		get { return SingletonMonoBehaviour<AppManager>.Instance._prevSceneName; }
		private set { SingletonMonoBehaviour<AppManager>.Instance._prevSceneName = value; }
	} 
	#endregion
	
	public static WorkerManager ProgressWorker {
		get { return SingletonMonoBehaviour<AppManager>.Instance._progressWorker; }
		private set { SingletonMonoBehaviour<AppManager>.Instance._progressWorker = value; }
	}

	public static AsyncOperation Operation {
		get { return SingletonMonoBehaviour<AppManager>.Instance._operation; }
		private set { SingletonMonoBehaviour<AppManager>.Instance._operation = value; }
	}

	#region Menu Accessor
	public static MenuConfigButton ConfigButton {
		get { return SingletonMonoBehaviour<AppManager>.Instance._configButton; }
		private set { SingletonMonoBehaviour<AppManager>.Instance._configButton = value; }
	}

	public static GameObject MenuBackButtonObj {
		get { return SingletonMonoBehaviour<AppManager>.Instance._menuBackButtonObj; }
		private set { SingletonMonoBehaviour<AppManager>.Instance._menuBackButtonObj = value; }
	}

	public static GameObject MenuRestoreButtonObj {
		get { return SingletonMonoBehaviour<AppManager>.Instance._menuRestoreButtonObj; }
		private set { SingletonMonoBehaviour<AppManager>.Instance._menuRestoreButtonObj = value; }
	}

	#endregion

	/// <summary>
	/// Read by AsyncSceneLoad: when true, the previous root (HideTargetObject) is hidden once the
	/// new scene finishes loading.
	/// </summary>
	public static bool HideStackFlag {
		get { return SingletonMonoBehaviour<AppManager>.Instance._hideStackFlag; }
		private set { SingletonMonoBehaviour<AppManager>.Instance._hideStackFlag = value; }
	}
	
	/// <summary>
	/// Read by AsyncSceneLoad: when true, the old current root is destroyed after an additive
	/// reload of the same scene.
	/// </summary>
	public static bool DeleteStackFlag {
		get { return SingletonMonoBehaviour<AppManager>.Instance._deleteStackFlag; }
		private set { SingletonMonoBehaviour<AppManager>.Instance._deleteStackFlag = value; }
	}
	
	/// <summary>
	/// Guards against overlapping transitions; set by ChangeScene or ShowScene and cleared when
	/// AsyncSceneLoad finishes or ShowScene reactivates a cached root.
	/// </summary>
	public static bool IsSceneChanging {
		get { return SingletonMonoBehaviour<AppManager>.Instance._isSceneChanging; }
		private set { SingletonMonoBehaviour<AppManager>.Instance._isSceneChanging = value; }
	}

	/// <summary>
	/// Blocks a second StartGame until a load lands on SceneMainGame, where AsyncSceneLoad clears
	/// it.
	/// </summary>
	public static bool IsStartTriggered {
		get { return SingletonMonoBehaviour<AppManager>.Instance._isStartTriggered; }
		private set { SingletonMonoBehaviour<AppManager>.Instance._isStartTriggered = value; }
	}
	
	public static AppOrientation Orientation {
		get { return SingletonMonoBehaviour<AppManager>.Instance._orientation; }
		private set { SingletonMonoBehaviour<AppManager>.Instance._orientation = value; }
	}

	public static int GameWidth {
		get { return SingletonMonoBehaviour<AppManager>.Instance._gameWidth; }
		private set { SingletonMonoBehaviour<AppManager>.Instance._gameWidth = value; }
	}
	
	public static int GameHeight {
		get { return SingletonMonoBehaviour<AppManager>.Instance._gameHeight; }
		private set { SingletonMonoBehaviour<AppManager>.Instance._gameHeight = value; }
	}
	
	public static float GameViewport {
		get { return SingletonMonoBehaviour<AppManager>.Instance._gameViewport; }
		private set { SingletonMonoBehaviour<AppManager>.Instance._gameViewport = value; }
	}
	
	public static float ScreenScaleRate {
		get { return SingletonMonoBehaviour<AppManager>.Instance._screenScaleRate; }
		private set { SingletonMonoBehaviour<AppManager>.Instance._screenScaleRate = value; }
	}

	public static int ScreenWidth {
		get { return SingletonMonoBehaviour<AppManager>.Instance._screenWidth; }
		private set { SingletonMonoBehaviour<AppManager>.Instance._screenWidth = value; }
	}
	
	public static int ScreenHeight {
		get { return SingletonMonoBehaviour<AppManager>.Instance._screenHeight; }
		private set { SingletonMonoBehaviour<AppManager>.Instance._screenHeight = value; }
	}

    public static int ScreenShortSide {
        get { return SingletonMonoBehaviour<AppManager>.Instance._screenShortSide; }
        private set { SingletonMonoBehaviour<AppManager>.Instance._screenShortSide = value; }
    }

    public static int ScreenLongSide {
        get { return SingletonMonoBehaviour<AppManager>.Instance._screenLongSide; }
        private set { SingletonMonoBehaviour<AppManager>.Instance._screenLongSide = value; }
    }

    public static bool IsManageResolution {
        get { return SingletonMonoBehaviour<AppManager>.Instance._isManageResolution; }
        private set { SingletonMonoBehaviour<AppManager>.Instance._isManageResolution = value; }
    }

    public static bool IsLowResolution
    {
        get { return SingletonMonoBehaviour<AppManager>.Instance._isLowResolution; }
        private set { SingletonMonoBehaviour<AppManager>.Instance._isLowResolution = value; }
    }

	#endregion


	/// <summary>
	/// Runs setup only when CheckInstance returns true. Prefabs are created before Initialize, and
	/// DontDestroyOnLoad keeps this object alive through the single-mode loads made by ChangeScene.
	/// </summary>
	void Awake()
	{
		if (CheckInstance()) {
			if (instantiatesWhenAwake && this.prefabs != null) {
				foreach (GameObject prefab in this.prefabs) {
					if (prefab == null)
						continue;
					this.GetInstanceOf(prefab);
				}
			}
			Initialize();
			DontDestroyOnLoad(this.gameObject);
		} 
	}

	/// <summary>
	/// Finds the menu buttons by name in this object's hierarchy, then sets menu visibility for the
	/// starting scene.
	/// </summary>
	void Start() {
		_menuBackButtonObj = Helper.FindChild(gameObject, "BackButton", true);
        _menuRestoreButtonObj = Helper.FindChild(gameObject, "RestoreButton", true);
		AppSceneChangeProc();
	}

	/// <summary>
	/// AsyncSceneLoad is not started with StartCoroutine; it is only handed to ProgressWorker,
	/// which is updated here once per frame.
	/// </summary>
	void Update() {
		ProgressWorker.Update ();
	}
	
	/// <summary>
	/// Unity passes true when the app is paused: local notifications are cleared on resume and
	/// GatyaManager.SetNotification runs on pause.
	/// </summary>
	void OnApplicationPause(bool status) {
		if (!status){
			PlaygieController.clearLocalNotification();
		} else {
			GatyaManager.SetNotification();
		}
	}
	
	/// <summary>
	/// Save data is written before ADGController.finish is called.
	/// </summary>
	void OnApplicationQuit() {
        DataManager.Save();
        ADGController.finish();
	}
	
	/// <summary>
	/// InitResolution must run before the orientation is applied, because ToPortrait and
	/// ToLandscape read IsManageResolution and the short and long sides it sets.
	/// </summary>
	void Initialize() {
		Application.targetFrameRate = 60;

        InitResolution();

		// The saved integer is cast to AppOrientation; applying it below also writes it back and
		// saves.
		Orientation = (AppOrientation)DataManager.SaveData.Orientation;

		if (debugEnabled == true && clearResourceCache == true) {
			Caching.CleanCache();
		}
		
		if (IsPortrait()) {
            ToPortrait();
        } else {
            ToLandscape();
        }
		
		// The scene root is expected to be a GameObject named after the scene; the same lookup
		// rule is used by SyncCurrentRoot.
		CurrentSceneName = Application.loadedLevelName;
		CurrentSceneObject = GameObject.Find(CurrentSceneName);
		SceneObjects.Add (CurrentSceneObject);
		
		SeltabexGoogleAnalytics.Initialize();
	}

    /// <summary>
    /// Scales the physical screen so its height maps to 1280 in portrait or 720 in landscape, then
    /// lowers the resolution only if the screen is larger than that. Example: a portrait 1440x2560
    /// screen gives rate 0.5, a 720x1280 reference size, a SetResolution(720, 1280) call and
    /// IsManageResolution set to true, while a 720x1280 screen gives rate 1 and is left alone.
    /// </summary>
    private void InitResolution() 
    {
        bool isPortrait = (Screen.orientation == ScreenOrientation.Portrait
            || Screen.orientation == ScreenOrientation.PortraitUpsideDown);

        ScreenScaleRate = (float)(isPortrait ? 1280 : 720) / (float) Screen.height;
		ScreenWidth = (int) (Screen.width * ScreenScaleRate);
		ScreenHeight = (int) (Screen.height * ScreenScaleRate);
        ScreenShortSide = Mathf.Min(ScreenWidth, ScreenHeight);
        ScreenLongSide = Mathf.Max(ScreenWidth, ScreenHeight);

        if (ScreenScaleRate < 1.0f) {
            Screen.SetResolution(ScreenWidth, ScreenHeight, true, 15);
            IsManageResolution = true;
        } else {
            IsManageResolution = false;
        }

        // Low resolution means both sides fit inside 640x960 in either orientation: 640x960 and
        // 960x640 qualify, 750x1334 does not.
        IsLowResolution = (Screen.width <= 640 &&
                           Screen.height <= 960) ||
                          (Screen.width <= 960 &&
                           Screen.height <= 640);

        Debug.Log("Init Resolution: " + ScreenWidth + "x" + ScreenHeight + ", Rate -> " + ScreenScaleRate);
    }

	/// <summary>
	/// Returns the short-to-long aspect ratio divided by 9:16 (0.5625), using the Orientation flag
	/// to decide which ratio to use. Example: portrait 1080x2160 gives 0.5 / 0.5625 ≈ 0.889, and a
	/// 16:9 screen gives 1.
	/// </summary>
	public static float GetShortSideScaleRate(){
		float resoRate = (float) Screen.width / (float) Screen.height;
		float defHd720Rate = 0.5625f;
		float rate = ((IsPortrait()) ? resoRate : 1.0f / resoRate) / defHd720Rate;
		return rate;
	}
	
	public static void ChangeScene(SceneName scene)
	{
		ChangeScene(scene.ToString());
	}
	
	/// <summary>
	/// Full replacement load: the call is ignored while another change is in progress. SceneObjects
	/// is cleared because a single-mode load unloads the earlier scene roots. The hide and delete
	/// flags are reset so AsyncSceneLoad only re-finds and records the new root. The menu update
	/// runs right after the load starts, when CurrentSceneName already holds the target.
	/// </summary>
	public static void ChangeScene(string scene)
	{
		if (IsSceneChanging)
			return;
		
		IsSceneChanging = true;
		SingletonMonoBehaviour<AppManager>.Instance._selectedSceneName = scene;
		HideStackFlag = false;
		DeleteStackFlag = false;
		SceneObjects.Clear();
		
		NextSceneName = scene;
		LoadLevelInternal();
		
		AppSceneChangeProc();
	}

	/// <summary>
	/// With no target set, the current root is hidden. Its CloseScene runs before it is
	/// deactivated, and it stays in SceneObjects so a later ShowScene can reactivate it.
	/// </summary>
	public static void HideScene()
	{
		if (HideTargetObject == null)
			HideTargetObject = CurrentSceneObject;
		AbstractSceneBase scene = HideTargetObject.GetComponent<AbstractSceneBase>();
		if (scene != null)
			scene.CloseScene();

		HideTargetObject.SetActive(false);
		HideTargetObject = null;
		HideStackFlag = false;
	}

	/// <summary>
	/// Drops the first SceneObjects entry named like the current scene, breaking at once because
	/// changing a list during foreach would throw. The root is renamed before Destroy because Unity
	/// destroys it only at the end of the frame, and SyncCurrentRoot must find the newly loaded
	/// copy with the same name instead.
	/// </summary>
	private static void DeleteScene(){
		foreach (GameObject obj in AppManager.SceneObjects) {
			if (obj.name == CurrentSceneName) {
				AppManager.SceneObjects.Remove(obj);
				break;
			}
		}
		
		CurrentSceneObject.name = "DeleteMarkedScene";
		GameObject.Destroy(CurrentSceneObject);
		DeleteStackFlag = false;
	}

	public static void ShowScene(SceneName sceneName, bool withHideCurrent = true, bool forceUpdate = false)
	{
		ShowScene(sceneName.ToString(), withHideCurrent, forceUpdate);
	}
	
	/// <summary>
	/// Stacks scenes: a cached root is reactivated, otherwise the scene is loaded additively. With
	/// withHideCurrent the old root is hidden, right away for a cached root or after loading for a
	/// new one. Without it, the new scene is layered over the old root and the transition guard is
	/// not set. With forceUpdate, the cached entry is dropped so the scene is loaded fresh. Asking
	/// for the current scene only refreshes the menu.
	/// </summary>
	public static void ShowScene(string sceneName, bool withHideCurrent = true, bool forceUpdate = false)
	{
		// 同一シーンの連続Show防止
		if (0 < SingletonMonoBehaviour<AppManager>.Instance._selectedSceneName.Length
			&& SingletonMonoBehaviour<AppManager>.Instance._selectedSceneName == sceneName)
		{
			return;
		}
		if (withHideCurrent) {
			// With no current root there is nothing to stack on, so this falls back to a full
			// ChangeScene.
			if (CurrentSceneObject == null) { 
				AppManager.ChangeScene(sceneName);
				return;
			}
			if (IsSceneChanging) { 
				return;
			}
			IsSceneChanging = true;
		}
		SingletonMonoBehaviour<AppManager>.Instance._selectedSceneName = sceneName;
		
		GameObject target = null;
		foreach(GameObject obj in AppManager.SceneObjects) {
			if (obj.name == sceneName) {
				// Removing the entry leaves target null, which sends the request down the additive
				// load path below.
				if (forceUpdate && CurrentSceneName != sceneName) {
					AppManager.SceneObjects.Remove(obj);
					break;
				}
				// Reactivates the cached root, clears any HideFlags on it and ends the transition
				// at once, since no load is needed.
				obj.SetActive(true);
				obj.hideFlags = HideFlags.None;
				IsSceneChanging = false;                
				target = obj;
				break;
			}
		}
		
		HideStackFlag = withHideCurrent;

		if(CurrentSceneName != sceneName){
			if (HideStackFlag) {
				// Remembered so HideScene, called from AsyncSceneLoad, hides this root once the
				// new scene has loaded.
				HideTargetObject = CurrentSceneObject;
				TransactionManager.Show(false);
			}
			
			if(target == null){
				NextSceneName = sceneName;
				AppManager.LoadLevelAdditiveInternal();
			} else {
			    if (HideStackFlag) {
			     	HideScene();
			    }
				// Cached path: switches immediately, hiding the old root first, then calls
				// OpenScene on the reactivated one and moves the names so PrevSceneName holds the
				// scene being left.
				AbstractSceneBase scene = target.GetComponent<AbstractSceneBase>();
				scene.OpenScene();
				CurrentSceneObject = target;
				PrevSceneName = CurrentSceneName;
				CurrentSceneName = sceneName;
				NextSceneName = string.Empty;
			}
		}
		
		AppManager.AppSceneChangeProc();
	}

	/// <summary>
	/// Loads a fresh additive copy of the current scene, and DeleteStackFlag makes AsyncSceneLoad
	/// destroy the old root afterwards. Because the next name equals the current one, the names are
	/// not moved and PrevSceneName is kept. Unlike ChangeScene and ShowScene, this does not check
	/// IsSceneChanging.
	/// </summary>
	public static void ReloadScene(bool asLongWaitLoad = false) {
		if (asLongWaitLoad) {
			TransactionManager.ShowAsLongWait();
		} else {
			TransactionManager.Show (false);
		}

		AppManager.NextSceneName = AppManager.CurrentSceneName;
		AppManager.DeleteStackFlag = true;
		AppManager.LoadLevelAdditiveInternal ();
	}

	/// <summary>
	/// Goes back through ShowScene, so the previous scene is hidden-and-shown like any other and is
	/// ignored when it matches the last selected name.
	/// </summary>
	public static void BackScene ()
	{
		ShowScene(PrevSceneName);
	}

	public static void ShowBackButton() {
		MenuBackButtonObj.SetActive(true);
	}

    public static void HideBackButton()
    {
        MenuBackButtonObj.SetActive(false);
    }

    /// <summary>
    /// The restore button may not exist in the hierarchy, so visibility is changed only when Start
    /// found it.
    /// </summary>
    public static void ShowRestoreButton() {
        Debug.Log("Appmanager ShowRestoreButton ");
        if (MenuRestoreButtonObj != null){
            MenuRestoreButtonObj.SetActive(true);
        }
    }

    public static void HideRestoreButton()
    {
        Debug.Log("Appmanager HideRestoreButton ");
        if (MenuRestoreButtonObj != null){
            MenuRestoreButtonObj.SetActive(false);
        }
    }

	/// <summary>
	/// 通常のゲーム開始ならこっちを呼ぶ
	/// </summary>
	/// <param name="isRetry">If set to <c>true</c> is retry.</param>
    public static void StartGameScene(bool isRetry = false) {
		// Each flag that is set triggers an AddItem call with a count of -1 and a limit of 30.
		// Afterwards the game starts at cost 0.
		if(MainGame.IsHoppingSeltabex){
			DataManager.SaveData.AddItem(104, -1, 30);
		}
	
		if(MainGame.IsTankSeltabex){
			DataManager.SaveData.AddItem(109, -1, 30);
		}
		
		if(MainGame.IsHandleSeltabex){
			DataManager.SaveData.AddItem(106, -1, 30);
		}
		
		if(MainGame.IsWrightBroSeltabex){
			DataManager.SaveData.AddItem(108, -1, 30);
		}

        StartGame(0, isRetry);
    }

	/// <summary>
	/// ゲーム開始
	/// AppManagerのメソッド内でシーン遷移もごちゃごちゃしてる
	/// </summary>
    private static void StartGame(int cost, bool isRetry) {
        // A repeated start request is ignored until the main game scene has loaded.
        if(IsStartTriggered){
            return;
        }

        IsStartTriggered = true;

		AudioManager.SeOut(SeDataIndex.SE_COURSE_KETTEI);

		// A first start resets the help index so the loading screen shows HelpIDs[0]; a retry
		// continues from where the index was left.
		if(isRetry == false){
				SingletonMonoBehaviour<AppManager>.Instance._helpIndex = 0;
		}
		
		if(MainGame.IsGrandPrix == false){
			CourseInfo courseInfo = DataManager.GetCourseInfo(MainGame.series, MainGame.stageNo, MainGame.courseNo);			
			// Shows the current help ID and then advances the index, wrapping above 1. A start
			// shows entry 0 with the index at 1, a retry shows entry 1 and the index wraps to 0,
			// so HelpIDs needs at least two entries once retries happen.
			TransactionManager.Show(true, courseInfo.HelpIDs[SingletonMonoBehaviour<AppManager>.Instance._helpIndex++]);
			SingletonMonoBehaviour<AppManager>.Instance._helpIndex = (SingletonMonoBehaviour<AppManager>.Instance._helpIndex > 1) ? 0 : SingletonMonoBehaviour<AppManager>.Instance._helpIndex;
		} else {
			TransactionManager.Show(true);
		}
		
		// The BGM is stopped only on a fresh start; a retry keeps it playing.
		if(isRetry == false){
			AudioManager.StopBgm(0);
			Debug.Log("GameStart -> BgmStop");
		}
		
		DataManager.Save();

		IsNeedHelp = true;

		ChangeScene(SceneName.SceneMainGame);
	}
	
	// シーンがUnityEditor上の起点状態と、実遷移の状態が矛盾しているとき
	// 参照を維持するために更新
	public static void SyncCurrentRoot()
	{
		// Re-finds the root by scene name; if no object has that name, the existing reference is
		// kept.
		GameObject obj = GameObject.Find (CurrentSceneName);
		if (obj != null) {
			CurrentSceneObject = obj;
		}
	}

	/// <summary>
	/// Without a parent, the new object goes under the current scene root, so it belongs to that
	/// scene's hierarchy.
	/// </summary>
	public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, GameObject parent = null, bool parentBasePos = true)
	{
		if (parent == null) {
			parent = CurrentSceneObject;
		}
		return Helper.InstantiateWithParent (original, position, rotation, parent, parentBasePos);
	}
	
	public static GameObject Instantiate(GameObject original, GameObject parent = null, bool parentBasePos = true)
	{
		if (parent == null) {
			parent = CurrentSceneObject;
		}
		return Helper.InstantiateWithParent (original, parent, parentBasePos);
	}

    /// <summary>
    /// Maps the server field to a base URL; an unmatched value logs an error and returns an empty
    /// string.
    /// </summary>
    public static string ServerPath {
        get {
            switch (Instance.server) {
                case AppConst.SeverType.Release:
                    return "http://app.game-server.example/newdx/v0.4";
                case AppConst.SeverType.Develop:
                    return "http://dev.app.game-server.example/newdx/v0.4";
            }
            Debug.LogError("Inivalid ServerType");
            return(string.Empty);
        }
    }

	public static bool IsPortrait()
	{
		return Orientation == AppOrientation.Portrait;
	}
	
	public static bool IsLandscape()
	{
		return Orientation == AppOrientation.Landscape;
	}
	
	/// <summary>
	/// Toggles between the two orientations and returns the new one.
	/// </summary>
	public static AppOrientation ChangeOrientation()
	{
		if (IsPortrait()) {
			ToLandscape();
		} else if(IsLandscape()) {
			ToPortrait();
		}
		return Orientation;
	}
	
	/// <summary>
	/// Sets the portrait game size and viewport, forces the screen to Portrait and, when
	/// InitResolution lowered the resolution, reapplies it with the short side as width. The choice
	/// is then saved immediately, which also happens when Initialize calls this.
	/// </summary>
	private static void ToPortrait()
	{
		GameWidth = 720;
		GameHeight = 1280;
		GameViewport = AppConst.PortraitGameViewport;
		
		Orientation = AppOrientation.Portrait;

		Screen.orientation = ScreenOrientation.Portrait;

        if (IsManageResolution) {
            Screen.SetResolution(ScreenShortSide, ScreenLongSide, true, 15);
        }

		DataManager.SaveData.Orientation = (int)Orientation;
		DataManager.Save();
        DumpScreenSize();
	}

	/// <summary>
	/// Mirror of ToPortrait: the game size is 1280x720 with viewport 1, the screen is forced to
	/// LandscapeLeft and the long side is used as width.
	/// </summary>
	private static void ToLandscape()
	{
		GameWidth = 1280;
		GameHeight = 720;
		GameViewport = 1f;

		Orientation = AppOrientation.Landscape;

		Screen.orientation = ScreenOrientation.LandscapeLeft;

        if (IsManageResolution) {
            Screen.SetResolution(ScreenLongSide, ScreenShortSide, true, 15);
        }

		DataManager.SaveData.Orientation = (int)Orientation;
		DataManager.Save();
        DumpScreenSize();
	}
	
	/// <summary>
	/// Writes the screen size, available resolutions, current resolution and dpi to the log as one
	/// block.
	/// </summary>
	public static void DumpScreenSize() {
		string dump = "_/_/_/ Screen _/_/_/_/_/_/_/_/_/_/_/_/\n";
		dump += "ScreenSize: " + Screen.width + " x " + Screen.height + "\n";
		Resolution[] resos = Screen.resolutions;
		int index = 0;
		foreach (Resolution res in resos) {
			dump += "Resolution[" + index + "]: " + res.width + " x " + res.height + "\n";
			index++;
		}
		dump += "CurrentResolution: " + Screen.currentResolution.width + " x " + Screen.currentResolution.height + "\n";
		dump += "dpi: " + Screen.dpi +"\n";
		dump += ("_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/");
		Debug.Log(dump);
	}
	
	/// <summary>
	/// Matches CurrentSceneName against enum names. The menu is hidden in boot, splash, title and
	/// the main game, and the coin label is hidden in four menu scenes. The restore-button list is
	/// empty, so EnableRestoreButton is set to false for every scene. UpdateButtonState then
	/// applies the settings.
	/// </summary>
	private static void AppSceneChangeProc()
	{
        SceneName[] hideMenuSceneNames = {
            SceneName.SceneBoot, SceneName.SceneSplash, 
            SceneName.SceneTitle, SceneName.SceneMainGame
        };
		
		SceneName[] hideCoinLabelSceneNames = {
			SceneName.SceneGrandprixMenu, SceneName.SceneCollabo,
			SceneName.SceneShop, SceneName.SceneConfig
		};
		
		SceneName[] visibleRestoreButtonScenes = { };
		
		bool isHideMenuScene = false;
		bool isHideCoinLabelScene = false;
		bool isVisibleRestoreButtonScene = false;
		foreach (SceneName menu in hideMenuSceneNames) {
			if (AppManager.CurrentSceneName == menu.ToString()) {
				isHideMenuScene = true;
			}
		}

		foreach (SceneName menu in hideCoinLabelSceneNames) {
			if (AppManager.CurrentSceneName == menu.ToString()) {
				isHideCoinLabelScene = true;
			}
		}

		foreach (SceneName menu in visibleRestoreButtonScenes) {
			if (AppManager.CurrentSceneName == menu.ToString()) {
				isVisibleRestoreButtonScene = true;
			}
		}
		
		CommonMenu.Visible = (!isHideMenuScene);
		CommonMenu.EnableCoinLabel = (!isHideCoinLabelScene);
		CommonMenu.EnableRestoreButton = (isVisibleRestoreButtonScene);
		
		CommonMenu.UpdateButtonState();
	}
	
	/// <summary>
	/// Names are moved only when the target differs, so reloading the same scene keeps
	/// PrevSceneName. Operation holds only the latest load, and AsyncSceneLoad polls that shared
	/// property, not an operation of its own.
	/// </summary>
	private static void LoadLevelInternal()
	{
		if (CurrentSceneName != NextSceneName) {
			PrevSceneName = CurrentSceneName;
			CurrentSceneName = NextSceneName;
		}
		NextSceneName = string.Empty;
		
		Operation = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(CurrentSceneName);
		ProgressWorker.AddWorker(AsyncSceneLoad());
	}

	/// <summary>
	/// Same name handling as LoadLevelInternal, but the earlier scene stays loaded, so its root can
	/// later be hidden or destroyed by the flags.
	/// </summary>
	private static void LoadLevelAdditiveInternal()
	{
		if (CurrentSceneName != NextSceneName) {
		    PrevSceneName = CurrentSceneName;
		    CurrentSceneName = NextSceneName;
		}
		NextSceneName = string.Empty;
		
		Operation = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(CurrentSceneName, LoadSceneMode.Additive);
		ProgressWorker.AddWorker(AsyncSceneLoad());
	}

	/// <summary>
	/// Waits for Operation to finish, then hides the previous root and deletes the reloaded one as
	/// the flags ask. Only after that does it re-find the root by name and record it, so the
	/// renamed old root is not picked up. The guard is cleared last, and unused assets are
	/// released.
	/// </summary>
	private static IEnumerator AsyncSceneLoad()
	{
		while (!Operation.isDone) {
			yield return null;
		}
		
		if(HideStackFlag){
			HideScene();
		}
		
		if(DeleteStackFlag){
			DeleteScene();
		}
		
		AppManager.SyncCurrentRoot();
		AppManager.SceneObjects.Add (CurrentSceneObject);
		IsSceneChanging = false;
		
		// Reaching the main game allows the next StartGame call.
		if (CurrentSceneName == SceneName.SceneMainGame.ToString()) { 
			IsStartTriggered = false;
		}

		Resources.UnloadUnusedAssets ();

        yield break;
	}

	/// <summary>
	/// Reuses a child of this object with the prefab's name if one exists, so a prefab already
	/// placed under the manager is not duplicated.
	/// </summary>
	private GameObject GetInstanceOf(GameObject prefab)
	{
		GameObject obj = Helper.FindChild (this.gameObject, prefab.name, false);
		if (obj == null) {
			obj = CreateInstance(prefab);
		}
		return obj;
	}
	
	#region Prefab Handler
	/// <summary>
	/// The clone is given the prefab's name, dropping Unity's "(Clone)" suffix, so later name
	/// lookups in GetInstanceOf find it.
	/// </summary>
	private GameObject CreateInstance(GameObject prefab)
	{
		GameObject obj = (GameObject)GameObject.Instantiate (prefab);
		obj.name = prefab.name;
		obj.transform.parent = this.transform;
		return obj;
	}
	#endregion

	#region Use Network
	/// <summary>
	/// When offline, shows an OK confirm dialog saying communication failed and asking the user to
	/// retry where reception is better, and returns false.
	/// </summary>
	public static bool CheckOnline() 
	{
		if (!IsOnline()) {
			CommonDialog.CreateConfirm("ＯＫ", 
				"通信に失敗しました。\n" +
				"電波状況の良い場所で\n" +
				"再度お試し下さい。",
				null, 
				true, 
				false
			);
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Checks only Unity's reachability status, not whether a server answers.
	/// </summary>
	public static bool IsOnline() 
	{
		return !(Application.internetReachability == NetworkReachability.NotReachable);
	}
	
	#endregion
	
	/// <summary>
	/// エフェクトや関連論理動作中でもこの関数を使ってダイアログが出現中かどうかを判定する
	/// </summary>
	/// <returns><c>true</c> if this instance is showing dialog; otherwise, <c>false</c>.</returns>
	public static bool IsShowingDialog() {
		// True when a common dialog is active or the SeltabexStockButton dialog exists and is
		// active in the hierarchy.
		if (CommonDialog.IsExistActiveDialog()) {
			return true;
		}
		if (SeltabexStockButton.ShowingDialog != null && SeltabexStockButton.ShowingDialog.activeInHierarchy) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Downscales by an integer factor based on the short side over 480. Example: 1920x1080 gives
	/// 1080/480 = 2, so 960x540. Max(1, …) keeps the factor at least 1 when only the long side
	/// exceeds 480, as with 600x400, where 400/480 is 0. Null is returned unchanged.
	/// </summary>
	public static Texture2D ShapeIconTexture(Texture2D tex) {
		if (tex == null) {
			return tex;
		}
            
		if (tex.width > 480 || tex.height > 480) {
			int rate = Mathf.Max(1, ((tex.width < tex.height) ? tex.width : tex.height) / 480);
			tex = Helper.ResizeTexture(tex, tex.width / rate, tex.height / rate);
		}
		return tex;
	}
	
	public static void SetMenuButtonEnable(bool enable) {
		MenuBackButton.IsEnable = enable;
		SeltabexStockButton.IsEnable = enable;	
		MenuRestoreButton.IsEnable = enable;	
	}
	
	/// <summary>
	/// ItemType 0 reads Param as comma-separated "id-count" pairs: "3-5,7-1" adds 5 of item 3 and 1
	/// of item 7, each capped by ItemData.MaxCountMap. Every other handled type adds one of
	/// info.ID, capped at 999. Type 2 also reads Param as a stage ID and unlocks that stage, and
	/// type 5 marks the tour as purchased. Any other type does nothing. int.Parse throws on
	/// malformed pairs.
	/// </summary>
	public static void ItemPurchasedEffect(ShopItemInfo info){
		if(info.ItemType == 0){
			string[] param = info.Param.Split(',');
			foreach(string para in param){
				int itemid = int.Parse(para.Split(new Char[] { '-' })[0]);
				int itemnum = int.Parse(para.Split(new Char[] { '-' })[1]);
				DataManager.SaveData.AddItem(itemid, itemnum, ItemData.MaxCountMap[itemid]);
				SeltabexGoogleAnalytics.sendEvent_BuyItem(itemid.ToString(), SeltabexGoogleAnalytics.getMapCourseStageUri(), itemnum);
			}
		}else if(info.ItemType == 1){//おもちゃ
			DataManager.SaveData.AddItem(info.ID, 1, 999);
			SeltabexGoogleAnalytics.sendEvent_BuyItem(info.ID.ToString(), SeltabexGoogleAnalytics.getMapCourseStageUri(), 1);
		}else if(info.ItemType == 2){//追加コース
			DataManager.SaveData.AddItem(info.ID, 1, 999);
			DataManager.SaveData.StagePurchasedFlagMap[info.ProductID] = true;
			StageInfo stageinfo = DataManager.GetStageInfoFromId(int.Parse(info.Param));
			DataManager.SaveData.GetTitle(stageinfo.Series).UnlockStage(stageinfo.Stage);
			SeltabexGoogleAnalytics.sendEvent_BuyItem(info.ID.ToString(), SeltabexGoogleAnalytics.getMapCourseStageUri(), 1);
		}else if(info.ItemType == 5){//おもいでツアー
            DataManager.SaveData.AddItem(info.ID, 1, 999);
			DataManager.SaveData.TourPurchasedFlagMap[info.ProductID] = true;
			SeltabexGoogleAnalytics.sendEvent_BuyItem(info.ID.ToString(), SeltabexGoogleAnalytics.getMapCourseStageUri(), 1);
		}else if(info.ItemType == 3){//リボン
			DataManager.SaveData.AddItem(info.ID, 1, 999);
			SeltabexGoogleAnalytics.sendEvent_BuyItem(info.ID.ToString(), SeltabexGoogleAnalytics.getMapCourseStageUri(), 1);
		}else if(info.ItemType == 4){//チャリチャンネル
			DataManager.SaveData.AddItem(info.ID, 1, 999);
			SeltabexGoogleAnalytics.sendEvent_BuyItem(info.ID.ToString(), SeltabexGoogleAnalytics.getMapCourseStageUri(), 1);
		}
	}
	
	/// <summary>
	/// Stage numbers of 100 and above are treated as add-on stages.
	/// </summary>
	public static bool IsAddonStage(int stage){
		return stage >= 100;
	}

	public static bool isCollaboGP()
	{
		return DataManager.GetFlagChecker("isCollaboGP");
	}

	/// <summary>
	/// An empty config value yields 0; a non-numeric value makes Convert.ToInt32 throw
	/// FormatException.
	/// </summary>
	public static int getScoreCollaboGP()
	{
		string value = DataManager.GetConstData("collaboGPScore");
		if(value.Length > 0){
			return Convert.ToInt32(value);
		}

		return 0;
	}
	public static int getTalbetoIdCollaboGP()
	{
		string value = DataManager.GetConstData("collaboGPPlaygiID");
		if(value.Length > 0){
			return Convert.ToInt32(value);
		}

		return 0;
	}

	/// <summary>
	/// Returns 0 until the database is ready, so the config value is never read too early.
	/// </summary>
	public static int getAdgInterInterval() 
	{
		if (DataManager.IsReadyDatabase == false) {
			return 0;
		}
		string value = DataManager.GetConstData("ADGInter_Interval");
		if(value.Length > 0){
			return Convert.ToInt32(value);
		}
		return 0;
	}
}
