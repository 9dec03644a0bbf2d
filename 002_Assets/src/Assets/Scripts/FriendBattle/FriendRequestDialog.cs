/*
 * Dialog for choosing friends to send either requests or lives to, chosen by isRequestDialog.
 * Create picks the portrait or landscape prefab, fetches the friend list and calls Init, which
 * rebuilds the rows under a fresh Container. Sending acts on the selected rows and then rebuilds
 * the list from the unselected ones, closing the dialog once none are left.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FriendRequestDialog : ScaleInDialog
{
	#region Constant

	private const string PORTRAIT_PREFAB_PATH = "Prefabs/Common/FriendRequestDialog";
	private const string LANDSCAPE_PREFAB_PATH = "Prefabs/Common/FriendRequestDialog_Landscape";

	#endregion



	#region Member Valriables

	/* Component */
	[SerializeField]
	private GameObject _listItemPrefab = null;

	[SerializeField]
	private UILabel _titleLabel = null;

	[SerializeField]
	private GameObject _listRoot = null;

	[SerializeField]
	private GameObject _allOrNoneCheck = null;

	/* Field */
	private bool _isRequestDialog = false;

	[SerializeField]
	private string _requestTitle = string.Empty;

	[SerializeField]
	private string _recieveTitle = string.Empty;

	private bool _isToAll = true;

	private List<FriendRequestListItem> _itemList = new List<FriendRequestListItem>();
	#endregion



	#region Static Method

	public static FriendRequestDialog Create(bool isRequestDialog, GameObject parent = null)
	{
		if(parent == null)
		{
			parent = AppManager.CurrentSceneObject;
		}

		string prefab_path = (AppManager.IsPortrait()) ? PORTRAIT_PREFAB_PATH : LANDSCAPE_PREFAB_PATH;

		var dialog = Helper.Instantiate<FriendRequestDialog>(prefab_path, parent);
		var friendList = PlaygieController.getFriendsList();
		dialog.Init(isRequestDialog, friendList);
		return dialog;
	}

	#endregion




	#region Method Field

	public void Init(bool isRequestDialog, ArrayList friendList)
	{
		_isRequestDialog = isRequestDialog;
		_titleLabel.text = _isRequestDialog ? _requestTitle : _recieveTitle;
		_allOrNoneCheck.SetActive(!_isToAll);

		GameObject container = Helper.FindChild(_listRoot, "Container");
		if(container != null)
		{
			// Removed immediately rather than at frame end, so the old Container is gone before a
			// new one with the same name is added.
			DestroyImmediate(container);
		}

		container = new GameObject();
		container.name = "Container";
		Helper.SetParent(container, _listRoot);

		_itemList = new List<FriendRequestListItem>();
		int counter = 0;
		float item_size = -1;
		// Each entry must be a Binding.cFriend, or the foreach cast throws.
		foreach(Binding.cFriend friend in friendList)
		{
			FriendRequestListItem item = Helper.Instantiate<FriendRequestListItem>(_listItemPrefab, container);
			if(item_size <= 0)
			{
				// Row spacing comes from the first row's BoxCollider height: with 90, rows land at
				// y 0, -90, -180.
				item_size = item.GetComponent<BoxCollider>().size.y;
			}

			Helper.SetPosY(item.gameObject, item_size * counter * -1);

			item.Init(_isRequestDialog, friend);

			_itemList.Add(item);

			counter++;
		}

	}

	#endregion



	#region response Method (public)

	public void OnSendClick_FromNGUI()
	{
		AudioManager.SeOut(SeDataIndex.SE_KETTEI);
		if(AppManager.CheckOnline())
		{
			ArrayList restItems = new ArrayList();
			bool isExistSendItems = false;
			foreach(var item in _itemList)
			{
				if(item.IsSelected)
				{
					isExistSendItems = true;
					if(_isRequestDialog)
					{
						PresentManager.SendRequest(item.FriendData.playgieId);
					}
					else
					{
						PresentManager.SendLife(item.FriendData.playgieId);
					}
				}
				else
				{
					// Unselected rows, including unavailable ones, are kept for the rebuild; sent
					// rows drop out.
					restItems.Add(item.FriendData);
				}
			}

			if(isExistSendItems)
			{
				CommonDialog.CreateConfirm("ＯＫ", "送信しました", () =>
					{
						if(restItems.Count == 0)
						{
							Close();
						}
						else
						{
							Debug.Log("Rest -> " + restItems.Count);
							Init(_isRequestDialog, restItems);
						}
						// CloseForefront then closes the confirmation dialog itself.
						CommonDialog.CloseForefront();
					}, false);
			}
		}
	}

	public void OnNoneOrAllClick_FromNGUI()
	{
		AudioManager.SeOut(SeDataIndex.SE_CURSOR);
		foreach(var item in _itemList)
		{
			if(item.Available)
			{
				// Unavailable rows are skipped, so they never become selected. The first click
				// selects every available row and shows the check; the next click clears them.
				item.IsSelected = _isToAll;
			}
		}
		_allOrNoneCheck.SetActive(_isToAll);
		_isToAll = !_isToAll;
	}

	#endregion
}
