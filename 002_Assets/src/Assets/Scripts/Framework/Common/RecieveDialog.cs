/*
 * Dialog that lists received presents, one row per sender other than the player, and lets the
 * player send back to every sender at once. Awake registers it as
 * SeltabexStockButton.ShowingDialog, and Start enables the broadcast button from the rows that
 * Initialize built. Closing plays the scale tween backwards, and OnTweenFinish_FromNGUI then runs
 * any queued NextAction and destroys the dialog.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RecieveDialog : MonoBehaviour
{
	private delegate void ActionHandler();

	#region Member Variables

	/* Components */
	[SerializeField]
	private GameObject FriendListRoot = null;

	[SerializeField]
	private UIButton BroadcastButton = null;

	[SerializeField]
	private TweenScale Tweener = null;

	/* Fields */
	private bool CloseTrigger { get; set; }

	private ActionHandler NextAction { get; set; }
	private List<FriendListItem> ListItems { get; set; }

	#endregion



	#region MonoBehaviour Method

	private void Awake()
	{
		ListItems = new List<FriendListItem>();
		SeltabexStockButton.ShowingDialog = gameObject;
	}

	private void Start()
	{
		// In the main game scene the dialog and all its children are moved to layer 10.
		if(AppManager.CurrentSceneName == SceneName.SceneMainGame.ToString())
		{
			Helper.ChangeLayerRecursively(gameObject, 10);
		}

		// This is evaluated in Start, so Initialize must be called before the first frame for the
		// button to reflect the rows.
		BroadcastButton.isEnabled = CheckEnableBroadcast();
		BroadcastButton.enabled = true;
	}

	private void Update()
	{

	}

	#endregion



	#region Method Field (private)

	/// <summary>
	/// Initialize from outside.
	/// </summary>
	/// <param name="presents"><see cref="Binding.cPresent"/></param>
	public void Initialize(ArrayList presents)
	{
		Debug.Log("Initialize present dialog. friends -> " + presents.Count);
		for(int i = 0; i < presents.Count; i++)
		{
			// Each element must be a Binding.cPresent, otherwise this cast throws.
			var pre = (Binding.cPresent)presents[i];
			Debug.Log("present: " + pre.sentFrom + " to " + pre.sentAt);
			bool isMyData = PlaygieController.checkPlaygieIdIsMine(pre.sentFrom.playgieId);
			if(!isMyData)
			{
				var obj = Helper.InstantiateWithParent("Prefabs/FriendBattle/FriendPresentListItem", FriendListRoot);
				FriendListItem listComp = obj.GetComponent<FriendListItem>();
				// Rows are placed by their index in presents, 70 units apart: index 2 goes to y =
				// -140.
				Helper.SetPosY(obj, -70f * i);
				listComp.InitWithData(pre.sentFrom);
				ListItems.Add(listComp);
			}
		}
	}

	/// <summary>
	/// Check Enable broadcast.
	/// </summary>
	/// <returns>OK -> true, NG -> false.</returns>
	private bool CheckEnableBroadcast()
	{
		bool result = false;
		// True if at least one row can still send.
		foreach(var item in ListItems)
		{
			if(item.PresentButton.CheckEnableSend())
			{
				result = true;
			}
		}

		return result;
	}

	/// <summary>
	/// Broadcast
	/// </summary>
	private void Broadcast()
	{
		foreach(var item in ListItems)
		{
			if(item.PresentButton.CheckEnableSend())
			{
				item.PresentButton.Send();
			}
		}
	}

	/// <summary>
	/// Close this dialog.
	/// </summary>
	private void Close()
	{
		this.CloseTrigger = true;
		this.Tweener.PlayReverse();
	}

	#endregion



	#region Method (public)

	/// <summary>
	/// Close button handler
	/// </summary>
	public void OnCloseClick_FromNGUI()
	{
		AudioManager.SeOut(SeDataIndex.SE_CANCEL);

		Close();

		if(PresentManager.hasLife())
		{
			// This only runs once the close tween finishes. The life list is copied before
			// recieveLifeList, so lives.Count still holds the received count. That many lives are
			// added when the stock animation ends, and a new dialog listing them is opened.
			NextAction = () =>
			{
				var lives = new ArrayList(PresentManager.getLifeList());
				PresentManager.recieveLifeList();

				SeltabexStockButton.StartPlusAnim(() =>
					{
						LifeManager.AddLife(lives.Count);
					}, null);
				
				var dialog = Helper.InstantiateWithParent("Prefabs/Dialogs/LifeRecieveDialog", AppManager.CurrentSceneObject);
				dialog.GetComponent<RecieveDialog>().Initialize(lives);
			};
		}
	}

	/// <summary>
	/// Broadcast button handler
	/// </summary>
	public void OnBroadcastClick_FromNGUI()
	{
		AudioManager.SeOut(SeDataIndex.SE_KETTEI);
		if(CheckEnableBroadcast() && AppManager.CheckOnline())
		{
			Broadcast();
			// The button is re-evaluated after sending, so it turns off once no row can send.
			BroadcastButton.isEnabled = CheckEnableBroadcast();
		}
	}

	/// <summary>
	/// Close tween finish callback
	/// </summary>
	public void OnTweenFinish_FromNGUI()
	{
		if(NextAction != null)
		{
			NextAction();
		}

		if(CloseTrigger)
		{
			// If NextAction opened a new dialog, that dialog's Awake has already replaced
			// ShowingDialog, so this check leaves the new one registered.
			if(SeltabexStockButton.ShowingDialog.Equals(gameObject))
			{
				SeltabexStockButton.ShowingDialog = null;
			}

			Tweener.ResetToBeginning();
			DestroyImmediate(gameObject);
		}
	}

	#endregion



	#region Developping

	private ArrayList CreateDummyFriends()
	{
		ArrayList result = new ArrayList();
		for(int i = 0; i < 10; i++)
		{
			var friend = new Binding.cFriend();
			friend.name = "Dummy" + i;
			friend.playgieId = string.Empty;
			result.Add(friend);
		}

		return result;
	}

	#endregion
}
