/*
 * Builds the collaboration list screen. Once the database is ready, Start calls Init, which picks
 * the stage entries from save data and feature flags. Init then switches the scroll direction,
 * clip region, dialog anchor and list head between their portrait and landscape values, and
 * creates one pane per entry along the scroll axis. Each pane is given its stage enum value and
 * the shared dialog anchor. Enabling and disabling the scene shows and hides an ad slot under the
 * "collabo" key, and enabling it also sends an analytics screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SceneCollabo : SceneBase
{
	[SerializeField]
	private GameObject _dialogAnchor;

	[SerializeField]
	private GameObject _portraitPanePrefab;

	[SerializeField]
	private GameObject _landscapePanePrefab;

	[SerializeField]
	private GameObject _spacerPrefab;

	[SerializeField]
	private Vector3 _portraitAnchorPos;

	[SerializeField]
	private Vector3 _landscapeAnchorPos;

	[SerializeField]
	private Rect _portraitClippingArea;

	[SerializeField]
	private Rect _landscapeClippingArea;

	[SerializeField]
	private Vector3 _portraitListHead;

	[SerializeField]
	private Vector3 _landscapeListHead;

	private GameObject _listHead;

	private UIScrollView _scrollView;

	private UIPanel _scrollPanel;

	private List<CollaboPane> _paneList = new List<CollaboPane>();

	private List<CollaboPane.StageName> _stageList = new List<CollaboPane.StageName>();

	private void Awake()
	{
		this._listHead = Helper.FindChild(base.gameObject, "ListHeadPoint", true);
		// Both the scroll view and its panel are looked up on the same "ScrollPane" child.
		this._scrollView = Helper.FindChildComponent<UIScrollView>(base.gameObject, "ScrollPane", true);
		this._scrollPanel = Helper.FindChildComponent<UIPanel>(base.gameObject, "ScrollPane", true);
	}

	private IEnumerator Start()
	{
		while (!DataManager.IsReadyDatabase)
		{
			yield return 0;
		}
		this.Init(AppManager.IsPortrait());
		TransactionManager.Hide();
		yield break;
	}

	private void Init(bool isPortrait)
	{
		// This is read before any unlocking below; the capsule entry needs both the "Capsule" flag
		// and DX1 stage 24 unlocked.
		bool isStage24Unlocked = DataManager.SaveData.DX1.IsUnlockStage(24);
		// With the "Q" flag set, the q entry goes first in the list and DX3 stage 17 is unlocked,
		// which is the stage SceneCollaboMap treats as Q.
		if (DataManager.GetFlagChecker("Q"))
		{
			DataManager.SaveData.DX3.UnlockStage(17);
			DataManager.SaveData.Q1_Unlocked = true;
			DataManager.SaveData.Q2_Unlocked = true;
			this._stageList.Add(CollaboPane.StageName.q);
		}
		this._stageList.Add(CollaboPane.StageName.moon);
		DataManager.SaveData.DX3.UnlockStage(20);
		this._stageList.Add(CollaboPane.StageName.shinchan);
		this._stageList.Add(CollaboPane.StageName.gaim);
		this._stageList.Add(CollaboPane.StageName.tatsuzin);
		if (DataManager.GetFlagChecker("Capsule") && isStage24Unlocked)
		{
			this._stageList.Add(CollaboPane.StageName.capsule);
		}
		this._scrollView.movement = ((!isPortrait) ? UIScrollView.Movement.Horizontal : UIScrollView.Movement.Vertical);
		Rect rect = (!isPortrait) ? this._landscapeClippingArea : this._portraitClippingArea;
		this._scrollPanel.baseClipRegion = new Vector4(rect.x, rect.y, rect.width, rect.height);
		Helper.SetPos(this._dialogAnchor, (!isPortrait) ? this._landscapeAnchorPos : this._portraitAnchorPos);
		Helper.SetPos(this._listHead, (!isPortrait) ? this._landscapeListHead : this._portraitListHead);
		GameObject panePrefab = (!isPortrait) ? this._landscapePanePrefab : this._portraitPanePrefab;
		// Init appends to the lists on each call, so it must run only once. Panes step 368 to the
		// right in landscape or 260 down in portrait, so entry 3 sits at (1104, 0) or at (0,
		// -780).
		for (int i = 0; i < this._stageList.Count; i++)
		{
			GameObject paneObject = AppManager.Instantiate(panePrefab, this._scrollView.gameObject, true);
			CollaboPane pane = paneObject.GetComponent<CollaboPane>();
			float x = (!isPortrait) ? ((float)i * 368f) : 0f;
			float y = (!isPortrait) ? 0f : ((float)i * -260f);
			pane.Init(this._stageList[i], this._dialogAnchor);
			Helper.SetPos(paneObject, x, y);
			this._paneList.Add(pane);
		}
	}

	private void OnEnable()
	{
		ADGController.show("collabo");
		SeltabexGoogleAnalytics.SendScreen("/collabo");
	}

	private void OnDisable()
	{
		ADGController.hide("collabo");
	}
}
