/*
 * Shows a confirmation window before a grand prix race, where the player can toggle owned items,
 * pick another theme and start the race. Create instantiates the prefab, parents it and calls
 * Init, which sets the title label and queues the stage-title coroutine on the worker that Update
 * advances every frame. The NGUI button handlers flip item flags on MainGame, open purchase or
 * skin dialogs, and refresh the description label. Start copies the race settings into MainGame
 * and loads the game scene, while Close plays the tween backwards so that OnTweenFinish destroys
 * the window.
 */
using UnityEngine;
using System.Collections;

public class GrandprixConfirmDialog : MonoBehaviour
{
	/// <summary>
	/// Indices into the per-item arrays; the cursor at index i is the child named itemcursor{i+1},
	/// so IDX_HOPPING uses itemcursor1.
	/// </summary>
	private const int IDX_HOPPING = 0;
	private const int IDX_HANDLE = 1;
	private const int IDX_WRIGHT_BRO = 2;
	private const int IDX_TANK = 3;
	private const int ITEM_BUTTON_NUM = 4;

	[SerializeField]
	private TweenScale Tweener;
	[SerializeField]
	private UILabel _grandprixTitleLabel;

	private UIButton[] _itemButton = new UIButton[ITEM_BUTTON_NUM];
	private UILabel[] _itemNumLabel = new UILabel[ITEM_BUTTON_NUM];
	private GameObject[] _itemCursor = new GameObject[ITEM_BUTTON_NUM];
	private UITexture _stageTitleTex;
	private UILabel _itemDescription;
	private ThemeInfo _themeInfo;
	/// <summary>
	/// Holds coroutines added with AddWorker; they only progress because Update calls
	/// _worker.Update each frame.
	/// </summary>
	private WorkerManager _worker = new WorkerManager();
	private ActionHandler _nextAction;
	/// <summary>
	/// Set only by Close, so OnTweenFinish can tell the reverse (closing) tween from the opening
	/// one and destroy the window only then.
	/// </summary>
	private bool _closeTrigger;

	public Texture RmcOnTexture;
	public Texture RmcOffTexture;

	void Awake() {
		_stageTitleTex = Helper.FindChildComponent<UITexture>(this.gameObject, "stagetitle");
		_itemDescription = Helper.FindChildComponent<UILabel>(this.gameObject, "itemdescription");
		for (int i = 0; i < ITEM_BUTTON_NUM; ++i) {
			_itemCursor[i] = Helper.FindChild(this.gameObject, string.Format("itemcursor{0}", i + 1));
		}
	}

	void Update() {
		_worker.Update();
	}

	/// <summary>
	/// With no parent given, the window is attached to AppManager.CurrentSceneObject.
	/// </summary>
	public static GrandprixConfirmDialog Create(ThemeInfo themeInfo, GameObject parent = null) {
		string path = "Prefabs/Common/GPWindow";
		GrandprixConfirmDialog window = Helper.Instantiate<GrandprixConfirmDialog>(path);
		Helper.SetParent(window.gameObject, parent ?? AppManager.CurrentSceneObject);
		window.Init(themeInfo);
		return window;
	}

	public void Init(ThemeInfo themeInfo) {
		_themeInfo = themeInfo;

		if (DataManager.IsReadyDatabase) {
			// GrandPrix Title
			_grandprixTitleLabel.text = DataManager.CurrentGrandPrixInfo.Title;
		}
		else {
			// ローカルでの表示
			_grandprixTitleLabel.text = "LOCAL GP";
		}

		// Runs before the title texture arrives; ChangeStageTitle sizes the widget again once the
		// texture is set.
		_stageTitleTex.MakePixelPerfect();
		_worker.AddWorker(ChangeStageTitle (themeInfo));

		// アイテム状態更新
		UpdateState();

		// portrait想定の画面表示
		if (AppManager.IsPortrait())
		{
			Helper.SetPos(this.gameObject, new Vector3(0f, -70f));
		}
	}

	void UpdateState() {
		SaveData data = DataManager.SaveData;

		int hoppingRaceNum = data.GetItemCount(104);
		int hoppingRaceCapGotNum = data.GetItemCount(109);
		int handleNum = data.GetItemCount(106);
		int handleCapGotNum = data.GetItemCount(108);
		bool isGotHoppingRaceCap = data.GetItemCount(105) > 0;
		bool isGotHandleCap = data.GetItemCount(107) > 0;
		bool isHoppingRaceUse = hoppingRaceNum > 0 || isGotHoppingRaceCap;
		bool isHoppingRaceCapUse = false;
		
		bool isHandleUse = handleNum > 0 || isGotHandleCap;
		bool isHandleCapUse = false;
	}

	/// <summary>
	/// A null theme loads the bundled random-stage title from Resources. If the bundle loader
	/// reports an error, the coroutine ends and the previous texture stays.
	/// </summary>
	IEnumerator ChangeStageTitle(ThemeInfo themeInfo) {
		Texture2D texture = null;

		if (themeInfo != null) {
			StageInfo stageInfo = DataManager.GetStageInfoFromTheme(themeInfo);
			UIBundleLoader loader = new UIBundleLoader(stageInfo);
			while(!loader.IsDone) {
				yield return null;
			}

			if(loader.Error != null) {
				yield break;
			}

			texture = loader.Bundle.Title;
		}
		else {
			var data = Resources.Load("Grandprix/TextureRandomStageTitle") as TextAsset;
			texture = Helper.TextureFromByte(data, TextureFormat.ARGB32, false);
		}

		_stageTitleTex.mainTexture = texture;
		_stageTitleTex.MakePixelPerfect();
		// The texture is shown at 60% of its pixel-perfect size, so 400x100 becomes 240x60, with
		// the result truncated to an int.
		_stageTitleTex.width = (int)(_stageTitleTex.width * 0.6f);
		_stageTitleTex.height = (int)(_stageTitleTex.height * 0.6f);
	}

	void ToPlayScene() {
		// With no theme chosen, falls back to DataManager.GetShowableTheme, which must not return
		// null because its Id is read below.
		ThemeInfo nextTheme = _themeInfo ?? DataManager.GetShowableTheme();

		MainGame.IsGrandPrix = true;
		MainGame.series = 3;
		MainGame.IsBoss = false;
		MainGame.thisTheme = nextTheme.Id;
		MainGame.stageNo = 0;
		MainGame.courseNo = 0;
		MainGame.IsCapsule = false;
		MainGame.IsRider = false;
		MainGame.IsCrayon = false;
		Debug.Log("Theme: " + MainGame.thisTheme);
		// The pen reset is requested only when the current scene is already the main game scene.
		bool isPenReset = AppManager.CurrentSceneName == SceneName.SceneMainGame.ToString();
		AppManager.StartGameScene(isPenReset);
	}

	void Close() {
		_closeTrigger = true;
		Tweener.PlayReverse();
	}

	/// <summary>
	/// Called by SkinSelectDialog. A null theme saves 0 as LastSelectSkin and makes the title
	/// coroutine show the random-stage texture.
	/// </summary>
	void SkinSelectedCallback(ThemeInfo themeInfo) {
		_themeInfo = themeInfo;
		
		int freeSkinId = 0;
		if (_themeInfo != null) {
			freeSkinId = _themeInfo.Id;
		}
		
		DataManager.SaveData.LastSelectSkin = freeSkinId;
		_worker.AddWorker(ChangeStageTitle(themeInfo));
	}

	/////////// button
	public void OnCloseClick_FromNGUI() {
		AudioManager.SeOut(SeDataIndex.SE_CANCEL);
		Close();
	}

	public void OnHoppingClick_FromNGUI() {

		SaveData save = DataManager.SaveData;
		int hoppingRaceNum = save.GetItemCount(104);
		bool hasHoppingRaceOrPenguin = hoppingRaceNum > 0 || save.GetItemCount(105) > 0;

		if (hasHoppingRaceOrPenguin) {
				AudioManager.SeOut(SeDataIndex.SE_CURSOR);
				// The hopping flag toggles, and switching it on also clears the WrightBro flag and
				// its cursor, so both are never on at once.
				MainGame.IsHoppingSeltabex = !MainGame.IsHoppingSeltabex;
				_itemCursor[IDX_HOPPING].SetActive (MainGame.IsHoppingSeltabex);
				if (MainGame.IsHoppingSeltabex) {
					MainGame.IsWrightBroSeltabex = false;
					_itemCursor[IDX_WRIGHT_BRO].SetActive(MainGame.IsWrightBroSeltabex);
				}
		}
		else {
			AudioManager.SeOut(SeDataIndex.SE_KETTEI);
			// Without the item, a purchase dialog opens and UpdateState is passed as its callback.
			ItemPurchaseDialog.Create(112, UpdateState);
		}
		
		_itemDescription.text = DataManager.GetShopItemInfo(104).Description;
	}

	public void OnHandleClick_FromNGUI() {

		SaveData save = DataManager.SaveData;
		int handleNum = save.GetItemCount(106);
		bool hasHandleOrPenguin = handleNum > 0 || save.GetItemCount(107) > 0;
		
		if (hasHandleOrPenguin) {
			AudioManager.SeOut(SeDataIndex.SE_CURSOR);
			MainGame.IsHandleSeltabex = !MainGame.IsHandleSeltabex;
			_itemCursor[IDX_HANDLE].SetActive (MainGame.IsHandleSeltabex);
		}
		else {
			AudioManager.SeOut(SeDataIndex.SE_KETTEI);
			ItemPurchaseDialog.Create(113, UpdateState);
		}		

		// The description is updated whether the item was toggled or a purchase was offered.
		_itemDescription.text = DataManager.GetShopItemInfo(106).Description;
	}

	/// <summary>
	/// This button only plays an error sound and shows the item description; it sets no flag.
	/// </summary>
	public void OnTankClick_FromNGUI() {
		AudioManager.SeOut(SeDataIndex.SE_ERROR);
		_itemDescription.text = DataManager.GetShopItemInfo(109).Description;
	}
	
	public void OnWrightBroClick_FromNGUI() {
		AudioManager.SeOut(SeDataIndex.SE_ERROR);
		_itemDescription.text = DataManager.GetShopItemInfo(108).Description;
	}

	public void OnSkinChangeClick_FromNGUI() {
		AudioManager.SeOut(SeDataIndex.SE_KETTEI);
		SkinSelectDialog selectDialog = SkinSelectDialog.Create();
		selectDialog.Callback = SkinSelectedCallback;
	}
	
	public void OnStartClick_FromNGUI() {
		AudioManager.SeOut(SeDataIndex.SE_COURSE_KETTEI);
		ToPlayScene();
	}

	public void OnTweenFinish_FromNGUI() {
		// The tween finishes on both open and close, so the destroy step is guarded by
		// _closeTrigger.
		if (_nextAction != null) 	_nextAction();		
		if (_closeTrigger) {
			Tweener.ResetToBeginning();
			DestroyImmediate(this.gameObject);
		}
	}

	private delegate void ActionHandler();
}
