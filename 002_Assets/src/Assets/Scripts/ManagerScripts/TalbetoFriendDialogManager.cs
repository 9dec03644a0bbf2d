/*
 * Opens friend-related popup dialogs in response to PresentManager events: OnEnable subscribes
 * four handlers to its static callbacks and OnDisable removes them. Each handler instantiates a
 * dialog prefab, names it DIALOG_NAME and parents it under this object. Most handlers first clear
 * the ranking list, the settings friend list and any OK dialog. The list-based handlers pass a
 * PresentManager list to the new dialog's FriendList manager, then call PresentManager's matching
 * recieve method. The request and life handlers then tell whichever friend-battle screen is open
 * to reload its presents.
 */
using UnityEngine;

public class TalbetoFriendDialogManager : MonoBehaviour {
	/// <summary>
	/// The name given to every dialog created here, so other code can look one up by a single name.
	/// </summary>
	public const string DIALOG_NAME = "TalbetoFriendDialog";

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnEnable(){
		PresentManager.GetInviteCallback += popUpInviteFriendDialog;
		PresentManager.GetEntrantCallback += popUpIntroducerDialog;
		PresentManager.GetRequestCallback += popUpRequestFromFriendDialog;
		PresentManager.GetLifeCallback += popUpLifeFromFriendDialog;
	}
	
	/// <summary>
	/// Mirrors OnEnable exactly; without it the handlers would stay attached to PresentManager's
	/// static events after this object is disabled.
	/// </summary>
	void OnDisable(){
		PresentManager.GetInviteCallback -= popUpInviteFriendDialog;
		PresentManager.GetEntrantCallback -= popUpIntroducerDialog;
		PresentManager.GetRequestCallback -= popUpRequestFromFriendDialog;
		PresentManager.GetLifeCallback -= popUpLifeFromFriendDialog;
	}
	
	public void popUpInviteFriendDialog(){
		hideTalbetoRankingList();
		GameObject dialog = Instantiate(Resources.Load("Prefabs/Dialogs/InviteFriendDIalog") as GameObject) as GameObject;
		dialog.name = DIALOG_NAME;
		dialog.transform.parent = gameObject.transform;
		// GameObject.Find searches the whole scene by name, so this relies on the dialog just
		// created containing a FriendList object with InviteFriendListManager. The list is read
		// before recieveRewardList is called.
		GameObject.Find("FriendList").GetComponent<InviteFriendListManager>().setTargetFriendList(PresentManager.getRewardList());
		PresentManager.recieveRewardList();
	}

	public void popUpIntroducerDialog(){
		hideTalbetoRankingList();
		GameObject dialog = Instantiate(Resources.Load("Prefabs/Dialogs/InviteFriendDIalog") as GameObject) as GameObject;
		dialog.name = DIALOG_NAME;
		// Reuses the invite prefab but replaces its InformationText message, and fills the list
		// from the introducer list instead of the reward list.
		dialog.transform.FindChild("InformationText").GetComponent<TextMesh>().text = "招待コード特典！ハートを５つゲット！";
		dialog.transform.parent = gameObject.transform;
		GameObject.Find("FriendList").GetComponent<InviteFriendListManager>().setTargetFriendList(PresentManager.getIntroducerList());
		PresentManager.recieveIntroducerList();
	}
	public void popUpLifeRequestDialog(){
		hideTalbetoRankingList();
		GameObject dialog = Instantiate(Resources.Load("Prefabs/Dialogs/LifeRequestDIalog") as GameObject) as GameObject;
		dialog.name = DIALOG_NAME;
		dialog.transform.parent = gameObject.transform;
	}
	public void popUpLifeRequestWithNoLifeDialog(){
		hideTalbetoRankingList();
		GameObject dialog = Instantiate(Resources.Load("Prefabs/Dialogs/LifeRequestDIalog") as GameObject) as GameObject;
		dialog.name = DIALOG_NAME;
		dialog.transform.FindChild("InformationText").GetComponent<TextMesh>().text = "ハートが足りません！リクエストしましょう！";
		// This message also gets a smaller character size of 0.023.
		dialog.transform.FindChild("InformationText").GetComponent<TextMesh>().characterSize = 0.023f;
		dialog.transform.parent = gameObject.transform;
	}
	/// <summary>
	/// Unlike the other handlers, this one does not call hideTalbetoRankingList before opening the
	/// dialog.
	/// </summary>
	public void popUpRequestFromFriendDialog(){
		GameObject dialog = Instantiate(Resources.Load("Prefabs/Dialogs/LifeResendDIalog") as GameObject) as GameObject;
		dialog.name = DIALOG_NAME;
		dialog.transform.parent = gameObject.transform;
		GameObject.Find("FriendList").GetComponent<LifeResendDialogManager>().setTargetFriendList(PresentManager.getRequestList());
		PresentManager.recieveRequestList();
		resetFriendBattleButtons();
	}
	
	public void popUpLifeFromFriendDialog(){
		hideTalbetoRankingList();
		GameObject dialog = Instantiate(Resources.Load("Prefabs/Dialogs/LifeResendDIalog") as GameObject) as GameObject;
		dialog.name = DIALOG_NAME;
		dialog.transform.FindChild("InformationText").GetComponent<TextMesh>().text = "友だちからハートが届きました。";
		dialog.transform.parent = gameObject.transform;		
		GameObject.Find("FriendList").GetComponent<LifeResendDialogManager>().setTargetFriendList(PresentManager.getLifeList());
		PresentManager.recieveLifeList();
		resetFriendBattleButtons();
	}
	
	/// <summary>
	/// Checks the screens in a fixed order and refreshes only the first one found:
	/// SceneFriendBattle's Flick child, then Opening, then FriendBattleResult. If none exists,
	/// nothing happens.
	/// </summary>
	void resetFriendBattleButtons(){
		if (GameObject.Find("SceneFriendBattle") != null) {
			GameObject.Find("SceneFriendBattle").transform.FindChild("Flick").GetComponent<FriendBattleManager>().getPresents();
		} else if (GameObject.Find("Opening") != null) {
			GameObject.Find("Opening").GetComponent<FriendBattleStartManager>().getPresents();
		} else if (GameObject.Find("FriendBattleResult") != null) {
			GameObject.Find("FriendBattleResult").GetComponent<FriendBattleResultManager>().getPresents();
		}
	}
	
	void hideTalbetoRankingList() {
		// A Unity object in a condition tests as true when it exists, so this matches the != null
		// checks below.
		if(GameObject.Find("RankingList")) {
			GameObject.Find("RankingList").GetComponent<PlaygieRankingList>().hideRankingList();
		}
		if (GameObject.Find("SceneSetting") != null) {
			GameObject.Find("SceneSetting").GetComponent<SettingManager>().hideFriendList();
		}
		if (GameObject.Find ("OKButtonDialog")!= null) {
			// Only the first object named OKButtonDialog is destroyed.
			Destroy (GameObject.Find ("OKButtonDialog"));
		}
	}
}
