/*
 * Awake clears the boot flag, initialises records and mute state, and sets up world tour, Grand
 * Prix, friend battle, ad timing and rank data, unlocking extra stages last. Start then queues the
 * server requests on the Connection object's ConnectionManager. It asks for a new ID only when the
 * stored user ID is empty. If there is no Connection object, Start sends nothing.
 */
using UnityEngine;

/// <summary>
/// "Init" シーンのスクリプト。ResourceManager の後に読み込まれ、SceneManager より先に
/// 記録と各データ（ワールドツアー・グランプリ・フレンドバトル・順位・広告周期）を準備し、
/// サーバーへ ID 発行・データ取得・ログ送信を依頼する。
/// </summary>
public class Initialize : MonoBehaviour {
	/// <summary>起動時に開くダイアログ（"DisableDialog" で閉じる）</summary>
	public GameObject dialog;
	
	void Awake() {
		Status.isBootFinished = false;
		Record.InitRecords();
		Status.ReadMute();
		Status.SetWorldTourData();
		Status.SetGrandPrixData();
		Status.SetFriendBattleData();
		Status.SetIntertitialAdTimes();
		Status.InitRank();
		Record.UnlockExtraStage();
	}
	
	void Start() {
		GameObject connection = GameObject.Find("Connection");
		if (connection == null) {
			return;
		}
		ConnectionManager cm = connection.GetComponent<ConnectionManager>();
		if (Record.GetUserID().Length == 0) {
			cm.ConnectionToMakeID();
		}
		cm.ConnectionToGetWorldTourData();
		cm.ConnectionToGetGrandPrixData();
		cm.ConnectionToGetInformation();
		cm.ConnectionToGetInterstitialAdTimes();
		cm.ConnectionToGetStageUnlockItemData();
		cm.ConnectionToGetInsentiveTicket();
		cm.ConnectionToSendLogs();
	}
	
	public void DisableDialog() {
		if (dialog != null) {
			dialog.SetActiveRecursively(false);
		}
		Status.isDialogOpen = false;
	}
}
