/*
 * Dialog that shows a grid of the bikes the player owns, highlights the current one and shows its
 * name and description. Each pane calls SelectBike on click. SelectBike stores the choice through
 * GatyaManager, refreshes the panes and label, and updates the tour map's mask.
 */
using System.Collections.Generic;
using UnityEngine;

public class BikeSelectDialog : ScaleInDialog {
	private const int DialogDefaultDepth = 15;// 表示優先度バックグラウンド

	public GameObject ScrollPane;
	public UILabel label;


	List<BikeSelectPane> panes;

	/// <summary>
	/// Depth is the number of existing CommonDialog objects plus 15, so a new dialog stacks above
	/// open ones; the fixed object name is what BikeSelectPane finds it by.
	/// </summary>
	public static BikeSelectDialog CreateDialog () {
		int dialogDepth = FindObjectsOfType<CommonDialog>().Length;
		string paneName = "Prefabs/Gatya/BikeSelectDialog";
		GameObject dialogObj = Helper.InstantiateWithParent(paneName, AppManager.CurrentSceneObject, false);
		BikeSelectDialog dialog = dialogObj.GetComponent<BikeSelectDialog>();
		UIPanel panel = dialog.gameObject.GetComponent<UIPanel>();
		panel.depth = dialogDepth + DialogDefaultDepth;
		dialog.name = "BikeSelectDialog";
		return dialog;
	}

	// Use this for initialization
	void Start () {
		// 所持バイク表示パネル生成
		string paneName = "Prefabs/Gatya/BikePane";
		int paneNum = 0;
		// Sized for the default bike -1 plus ids 0 to 24, the 26 ids the loop below checks.
		int[] bikeIds = new int[GatyaManager.BIKE_ID_LENGTH + 1];
		for (int i = -1; i < 25; i++) {
			if (GatyaManager.IsBikeAvailable(i)) {
				bikeIds[paneNum] = i;
				paneNum++;
			}
		}
		panes = new List<BikeSelectPane>();
		int ROW_NUM = 3;
		for (var i = 0; i < paneNum; i++) {
			GameObject go = Helper.InstantiateWithParent(paneName, ScrollPane, false);
			// Three panes per row, 160 units apart; for example, pane 4 lands in column 1, row 1
			// at (0, -40).
			go.transform.localPosition = new Vector3( -160 + 160 * (i % ROW_NUM), 120 -160 *  Mathf.FloorToInt(i / ROW_NUM));
			BikeSelectPane pane = go.GetComponent<BikeSelectPane>();
			pane.SetPane(bikeIds[i]);
			panes.Add(pane);
		}
		UpdateBikePaneStatus();
		_openFinishAction += SetScrollPane;
	}
	
	/// <summary>
	/// Runs when the open animation finishes; it pushes the scroll pane's z to 1 at once and again
	/// two seconds later through Invoke.
	/// </summary>
	public void SetScrollPane()
	{
		SetPos();
		
		_closeFinishAction -= SetScrollPane;

		Invoke("SetPos", 2f);
	}
	
	void SetPos()
	{
		Vector3 pos = ScrollPane.transform.localPosition;
		ScrollPane.transform.localPosition = new Vector3(pos.x, pos.y, 1f);
	}

	void Update () {
	}

	// バイク一覧表示の更新
	void UpdateBikePaneStatus () {
		int curBikeId = GatyaManager.GetCurrentBikeId();
		for (int i = 0; i < panes.Count; i++) {
			panes[i].UpdateStatus(panes[i].bikeId == curBikeId ? true : false);
		}
		var data = CharaDataBase.DataById(curBikeId);
		label.text = data.name + "\n" + data.description;
	}

	/// <summary>
	/// Choosing the bike already in use returns early, with no sound and no refresh.
	/// </summary>
	public void SelectBike (int bikeId) {
		Debug.Log("bike id = " + bikeId);
		if (bikeId == GatyaManager.GetCurrentBikeId()) {
			return;
		}

		// Click音
		AudioManager.SeOut(SeDataIndex.SE_RIVAL_ENTER);

		// バイク変更
		GatyaManager.SetCurrentBike(bikeId);
		UpdateBikePaneStatus();
		GameObject.Find("TourMapSeltabex").GetComponent<TourMapSeltabex>().ChangeSeltabexMask();
	}

	public void OnClickClose_FromNGUI() {
		AudioManager.SeOut(SeDataIndex.SE_CANCEL);
		Close();
	}
}
