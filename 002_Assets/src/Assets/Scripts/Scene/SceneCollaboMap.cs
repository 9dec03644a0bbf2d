/*
 * Drives the map screen for the stage in SelectedStageID. Start waits for the database and the
 * asset cache, copies the stage's name, series, stage and last course into MainGame, sizes the
 * camera for the orientation, initialises the stage list and scrolls it to the page holding the
 * last course. Orientation changes go through SetOrientation, which sets the map scale before the
 * stage list rotates. While the stage is the Q one, Start and then every Update look for a way to
 * set Q2_Unlocked and save it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SceneCollaboMap : SceneBase
{
	private const float DURATION = 0.3f;

	private const string BG_PATHNAME_FORMAT = "TourMap/Background/TextureDX{0}_MapSelectBG";

	[SerializeField]
	private ViewportCameraZCalculator _cameraCalculator;

	[SerializeField]
	private GameObject _pathOpenFxPrefab;

	[SerializeField]
	private GameObject _friendIconPrefab;

	[SerializeField]
	private TourMapStageList _stageList;

	/// <summary>
	/// Awake uses this only when SelectedStageID is still 0, so opening the scene directly shows
	/// this stage.
	/// </summary>
	[SerializeField]
	private int _debugStageID = 1024;

	private WorkerManager _worker = new WorkerManager();

	private Camera _camera;

	private GameObject _scaler;

	private GameObject _headerLeft;

	private GameObject _hooterBottom;

	private GameObject _banner;

	private GameObject _inAppBanner;

	private GameObject _hooterMenuRoot;

	private UITexture _background;

	private Sns _sns;

	private int _direction;

	private float _startX;

	private float _targetX;

	private float _movePerSec;

	private float _elapsed;

	private int _currentPage;

	private float _mapScaleRate = 1f;

	/// <summary>
	/// This is static, so a value chosen before loading this scene is kept across the scene change.
	/// </summary>
	public static int SelectedStageID { get; set; }

	private void Awake()
	{
		this._camera = Helper.FindChildComponent<Camera>(base.gameObject, "Camera", true);
		this._scaler = Helper.FindChild(base.gameObject, "Scaler", true);
		this._headerLeft = Helper.FindChild(base.gameObject, "HeaderLeft", true);
		this._hooterBottom = Helper.FindChild(base.gameObject, "HooterBottom", true);
		this._banner = Helper.FindChild(base.gameObject, "Banner", true);
		this._inAppBanner = Helper.FindChild(base.gameObject, "InAppBanner", true);
		this._hooterMenuRoot = Helper.FindChild(base.gameObject, "HooterButtons", true);
		this._background = Helper.FindChildComponent<UITexture>(base.gameObject, "Background", true);
		this._sns = base.gameObject.AddComponent<Sns>();
		if (SceneCollaboMap.SelectedStageID == 0)
		{
			SceneCollaboMap.SelectedStageID = this._debugStageID;
		}
	}

	private IEnumerator Start()
	{
		while (!DataManager.IsReadyDatabase || !Caching.ready)
		{
			yield return 0;
		}
		StageInfo info = DataManager.GetStageInfoFromId(SceneCollaboMap.SelectedStageID);
		MainGame.mapName = info.Name;
		MainGame.series = info.Series;
		MainGame.stageNo = info.Stage;
		// Stage numbers are 1-based, so stage 1 reads element 0 of LastSelectCourse.
		MainGame.courseNo = DataManager.SaveData.GetTitle(info.Series).LastSelectCourse[MainGame.stageNo - 1];
		// Series 3 stage 17 is the DX3 stage that SceneCollabo unlocks under the "Q" flag.
		MainGame.IsQ = (info.Series == 3 && info.Stage == 17);
		DataManager.Volatile.UpdateUnlockedMedalTotal();
		CommonMenu.UpdateCoinLabel(true);
		CommonMenu.UpdateReviveLabel();
		// This must run before the camera height is computed, because it sets _mapScaleRate.
		this.SetOrientation(AppManager.Orientation);
		if (AppManager.IsPortrait())
		{
			// Portrait uses scale 0.75, which gives a height of 1280 / 0.75 ≈ 1706.7.
			this._cameraCalculator.Height = 1280f / this._mapScaleRate;
		}
		else
		{
			// The height grows with the screen's height-to-width ratio measured against 0.5625:
			// 1920x1080 gives a rate of 1 and a height of 775, while 2400x1080 gives 0.8 and 620.
			float aspect = (float)Screen.height / (float)Screen.width;
			float baseAspect = 0.5625f;
			float aspectRate = aspect / baseAspect;
			float baseHeight = 775f;
			this._cameraCalculator.Height = aspectRate * baseHeight / this._mapScaleRate;
			Helper.AddPosY(this._cameraCalculator.gameObject, -76f);
		}
		this._stageList.Initialize(info, this._mapScaleRate);
		this._background.mainTexture = (Resources.Load(string.Format("TourMap/Background/TextureDX{0}_MapSelectBG", 2)) as Texture2D);
		yield return 0;
		yield return 0;
		TitleSaveData titleData = DataManager.SaveData.GetTitle(info.Series);
		int lastPlayCourse = titleData.LastSelectCourse[info.Stage - 1];
		Debug.Log("LastPlayCourse -> " + lastPlayCourse + ", StageID: " + info.Id);
		// Courses 1 to 5 are on page 0 and later courses are on page 1, so course 7 scrolls to
		// page 1.
		this._stageList.ScrollTo((lastPlayCourse <= 5) ? 0 : 1);
		while (!this._stageList.IsReady())
		{
			yield return 0;
		}
		TransactionManager.Hide();
		if (DataManager.Volatile.IsRouteOpen)
		{
			DataManager.Volatile.IsRouteOpen = false;
		}
		// This is a one-time unlock: once Q2_Unlocked is set and saved, both this check and the
		// one in Update stop firing.
		if (DataManager.GetFlagChecker("Q") && MainGame.IsQ && !DataManager.SaveData.Q2_Unlocked)
		{
			bool isInstalled = DeepLinkManager.CheckInstalledPackage("jp.co.lanvivia.physics");
			if (isInstalled)
			{
				DataManager.SaveData.Q2_Unlocked = true;
				DataManager.Save();
			}
		}
		AudioManager.DirectBgmOut(2, BgmDataIndex.TITLE, 0);
		SeltabexGoogleAnalytics.SendScreen("/" + info.Name);
		yield break;
	}

	private void OnEnable()
	{
		AdManager.OnShowResultBanner();
		ADGController.show("collabo_map");
	}

	private void OnDisable()
	{
		AdManager.HideBanner();
		ADGController.hide("collabo_map");
	}

	private void Update()
	{
		this._worker.Update();
		if (MainGame.IsQ && !DataManager.SaveData.Q2_Unlocked && DeepLinkManager.existFile(DeepLinkManager.Q_COLLABO_UNLOCK_2))
		{
			DataManager.SaveData.Q2_Unlocked = true;
			DataManager.Save();
		}
	}

	private void SetOrientation(AppManager.AppOrientation orientation)
	{
		// Any other orientation value keeps the previous scale, which is 1 on the first call.
		if (orientation == AppManager.AppOrientation.Portrait)
		{
			this._mapScaleRate = 0.75f;
		}
		else if (orientation == AppManager.AppOrientation.Landscape)
		{
			this._mapScaleRate = 1f;
		}
		this._stageList.RotateOrientation();
	}

	private void RotateOrientation()
	{
		AppManager.ChangeOrientation();
		this.SetOrientation(AppManager.Orientation);
	}

	public void UpdateState()
	{
		this._stageList.UpdateState();
	}

	public void OnChangeOrientation()
	{
		this.RotateOrientation();
	}

	private void StartRouteOpenAnimation(int stage, int course)
	{
		this._stageList.StartRouteOpenAnimation(stage, course);
	}

	public RouteOpenFX CreateRouteOpenFXObject(GameObject parent = null)
	{
		// With no parent given, the effect is created under this scene's own object.
		GameObject fxObject = AppManager.Instantiate(this._pathOpenFxPrefab, parent ?? base.gameObject, true);
		return fxObject.GetComponent<RouteOpenFX>();
	}
}
