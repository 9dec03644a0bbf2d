/*
 * Shows a friend list dialog with one present/request row per friend, opened and closed by a
 * TweenScale. Awake records the dialog in SeltabexStockButton.ShowingDialog. Start builds the rows
 * at once if PlaygieController already has friends; otherwise it subscribes OnGotFriendList to the
 * async fetch event. Close sets CloseTrigger, drops that subscription and plays the tween
 * backwards. OnTweenFinish_FromNGUI then runs any NextAction (the shop transition) and destroys
 * the object, clearing ShowingDialog if it still points here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FriendPresentDialog : MonoBehaviour
{
	#region Delegates
	delegate void ActionHandler();
	#endregion

	#region Serialize members
	[SerializeField]
	GameObject FriendListRoot;

	[SerializeField]
	TweenScale Tweener;
	#endregion

	#region Private members
	/// <summary>
	/// True only while OnGotFriendList is subscribed, so Close unsubscribes only when needed and
	/// only once.
	/// </summary>
	private bool registeredFetchFriend	= false;

	bool CloseTrigger
	{
		get;
		set;
	}

	ActionHandler NextAction
	{
		get;
		set;
	}

	List<FriendListItem> ListItems
	{
		get;
		set;
	}

	GameObject ShopButtonObj
	{
		get;
		set;
	}
	#endregion

	#region Live-cycle methods
	void Awake()
    {
		SeltabexStockButton.ShowingDialog	= gameObject;

		ListItems		= new List<FriendListItem>();
		ShopButtonObj	= Helper.FindChild(gameObject, "ButtonToShop");
    }

    private IEnumerator Start()
    {
		// In the main game scene the whole dialog moves to layer 10; in the shop scene the shop
		// button is hidden because that scene is already current.
		if(AppManager.CurrentSceneName == SceneName.SceneMainGame.ToString()){
			Helper.ChangeLayerRecursively(gameObject, 10);
		} else if(AppManager.CurrentSceneName == SceneName.SceneShop.ToString()) {
			ShopButtonObj.SetActive( false );
		}
		
		if( PlaygieController.checkFriendsListEmpty() )
		{
			PlaygieController.asyncFetchFriendsCallback	+= OnGotFriendList;
			registeredFetchFriend	= true;
		}
		else
		{
			CreateFriendList();
		}

		yield return 0;
	}

	private void Update()
	{

	}
	#endregion

	#region Methods

	private void CreateFriendList()
	{
		// プレイギアに信頼できる友達の一覧を取る
		ArrayList list = PlaygieController.getFriendsList();

		// 一覧の数でリストを生成
		for(int i = 0; i < list.Count; i++)
		{
			// Each entry is cast to Binding.cFriend, so the list must hold only that type.
			Binding.cFriend f = (Binding.cFriend)list[i];

			// 自分のキャラに送ろうとしたら飛ばす
			bool isMine = PlaygieController.checkPlaygieIdIsMine( f.playgieId );
			if(isMine) {continue;}

			// コピー作成
			GameObject linoItemObj = Helper.InstantiateWithParent("Prefabs/FriendBattle/FriendPresentAndRequestListItem", FriendListRoot);
			// Rows are spaced 70 units down by list index i, so a skipped own entry leaves a gap.
			// With the player's own entry at index 1, rows sit at 0 and -140.
			FriendListItem item = linoItemObj.GetComponent<FriendListItem>();

			// 座標調整
			Helper.SetPosY(linoItemObj, i * -70);

			item.InitWithData( f );
			ListItems.Add(item);
		}
	}

	/// <summary>
	/// Each call appends a full new set of rows; ListItems is never cleared.
	/// </summary>
	private void OnGotFriendList()
	{
		CreateFriendList();
	}
	#endregion

	#region Callback
	private void Close()
	{
		CloseTrigger	= true;

		if(registeredFetchFriend)
		{
			PlaygieController.asyncFetchFriendsCallback	-= OnGotFriendList;
			registeredFetchFriend	= false;
		}

		Tweener.PlayReverse();
	}

	public void OnCloseClick_FromNGUI()
	{
		AudioManager.SeOut(SeDataIndex.SE_CANCEL);

		Close();
	}

	public void OnShopClick_FromNGUI()
	{
		AudioManager.SeOut(SeDataIndex.SE_KETTEI);

		Close();
		// NextAction is set after Close has started the reverse tween and runs when that tween
		// finishes, before the object is destroyed. In the main game it adjusts the camera's help
		// and result components and changes scene; elsewhere it shows the shop scene through
		// ShowScene.
		NextAction	= () => {
			if(AppManager.CurrentSceneName == SceneName.SceneMainGame.ToString())
			{
				GameObject camera	= GameObject.Find("Main Camera");
				camera.GetComponent<HelpScreen>().MakeHelpScreen(1, 1, 0);
				camera.GetComponent<ResultMenu>().removeButton();
				SeltabexStockButton.ChangeMode(false);
				AppManager.ChangeScene(SceneName.SceneShop.ToString() );
			}
			else
			{
				AppManager.ShowScene(SceneName.SceneShop.ToString(), true, false );
			}	
		};
	}

	public void OnTweenFinish_FromNGUI()
	{
		if(NextAction != null)
		{
			NextAction();
		}

		if(CloseTrigger)
		{
			// ShowingDialog is cleared only if it still refers to this object, so a dialog that
			// replaced it in the meantime is not unset.
			if(SeltabexStockButton.ShowingDialog.Equals(gameObject)){
				SeltabexStockButton.ShowingDialog	= null;
			}
			Tweener.ResetToBeginning();
			DestroyImmediate(gameObject);
		}
	}
	#endregion

	#region Debug
	private ArrayList CreateDummyFriends()
	{
		ArrayList list	= new ArrayList();
		for(int i = 0; i < 10; i++)
		{
			Binding.cFriend f;
			f	= new Binding.cFriend();
			f.name	= "Dummy" + i;
			f.playgieId	= string.Empty;
			list.Add(f);
		}

		return list;
	}
	#endregion
}
