/*
 * Shows a scale-in dialog announcing the character won from a gacha draw, then rolls a bonus
 * revive-ticket prize that depends on the draw type. CreateDialog instantiates the prefab under
 * the current scene object, fills it through SetSeltabexDialog, and raises its panel depth above
 * the dialogs already open. Any tickets won are added and saved during that setup call.
 */
using UnityEngine;

public class GetSeltabexDialog : ScaleInDialog {

	// dialog depth UILabelを使っているので、UILabel等より大きい値にする必要がある
	const int DialogDefaultDepth = 15;
    private GatyaWindow.GatyaType gatyaType;

    public UILabel label;
    public UILabel reviveTicketLabel;

	public SeltabexCharaSet seltabexMask;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	public static GetSeltabexDialog CreateDialog(int bikeId, GatyaWindow.GatyaType type) {

		// Counted before instantiating, so two open CommonDialogs give this panel depth 2 + 15 =
		// 17.
		int dialogCount = Object.FindObjectsOfType<CommonDialog>().Length;
		
		string dialogPrefabPath = "Prefabs/Gatya/GetSeltabexDialog";
		var dialogGameObject = Helper.InstantiateWithParent(dialogPrefabPath, AppManager.CurrentSceneObject, false);
		
		var getSeltabexDialog = dialogGameObject.GetComponent<GetSeltabexDialog>();
		getSeltabexDialog.SetSeltabexDialog(bikeId, type);
		
		var uiPanel = getSeltabexDialog.gameObject.GetComponent<UIPanel>();
		uiPanel.depth = dialogCount + DialogDefaultDepth;	 
		
		getSeltabexDialog.name = "GetSeltabexDialog";

		return getSeltabexDialog;
	}

    public void SetSeltabexDialog(int bikeId, GatyaWindow.GatyaType type)
    {
        this.seltabexMask.SetCharaForGatya(bikeId);
        gatyaType = type;
        CharaData data = CharaDataBase.DataById(bikeId) as CharaData;
        this.label.text = data.name + "\n" + data.description;
        this.reviveTicketLabel.text = string.Empty;

        int[] rate = { };
        if (type == GatyaWindow.GatyaType.NORMAL || type == GatyaWindow.GatyaType.NORMAL_MOVIE)
        {
            // Entries are equally likely: 7 in 10 draws win nothing, 2 in 10 win one ticket, 1 in
            // 10 wins two.
            rate = new int[] { 0, 0, 0, 0, 0, 0, 0, 1, 1, 2 };
        }
        else if (type == GatyaWindow.GatyaType.NORVORIA)
        {
            // This type always wins: one ticket at 4/8, three tickets at 3/8, ten tickets at 1/8.
            rate = new int[] { 1, 1, 1, 1, 3, 3, 3, 10 };
        }
        // The integer Random.Range excludes its upper bound, so any index into the array can be
        // picked.
        int num = rate[UnityEngine.Random.Range(0, rate.Length)];
        if (num > 0)
        {
            this.reviveTicketLabel.text = "おめでとう！復活券が" + num + "枚当たりました!";
            DataManager.SaveData.AddItem(ItemData.ID_REVIVE, num, 99);
            // Saved at once, so the prize is kept even if the dialog is never closed normally.
            DataManager.Save();
        }
        else
        {
            this.reviveTicketLabel.text = "残念…復活券は外れてしまいました";
        }
    }

    public void OnClickClose_FromNGUI()
    {
        AudioManager.SeOut(SeDataIndex.SE_CANCEL);
        Close();
    }
}
