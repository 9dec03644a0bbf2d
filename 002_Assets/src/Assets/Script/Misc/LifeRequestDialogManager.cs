/*
 * Shows the player's friends from PlaygieController, with a life request button beside each friend
 * who uses the app, or an empty placeholder list when there are none. The list is built either by
 * SetRankingList or by gotFriendsList when an asynchronous friend fetch completes. Both callbacks
 * are subscribed only while the object is enabled. Rows use the same layout as the other friend
 * dialogs, and icons are matched later by object name.
 */
using System.Collections;
using UnityEngine;

public class LifeRequestDialogManager : FriendListDialogManager {
	//------------------------------------------------------------
	// public
	//------------------------------------------------------------

	public void gotFriendsList() {
		ArrayList friends = PlaygieController.getFriendsList();

		// An empty result falls back to the five-row placeholder from createDummy.
		if( friends.Count != 0 ) {
			createFriendsList( friends );
		} 
		else {
			createDummy();
		}
	}
	
	private void OnEnable() {
		PlaygieController.asyncFetchFriendsCallback += gotFriendsList;
		PlaygieController.asyncFetchIconCallback += gotIconTexture;
	}
	
	private void OnDisable() {
		PlaygieController.asyncFetchFriendsCallback -= gotFriendsList;
		PlaygieController.asyncFetchIconCallback -= gotIconTexture;
	}

	public override void SetRankingList() {
		// If either check finds no friends, the placeholder is shown; the list is built only when
		// both report friends.
		if ( PlaygieController.checkFriendsListEmpty() || PlaygieController.getFriendsList().Count == 0 ) {
			createDummy();
		}
		else {
			createFriendsList( PlaygieController.getFriendsList() );
		}
	}
	
	// private

	private void createFriendsList( ArrayList friends ) {
		resetList();
		oneLineHeight = 2.0f;
		int friendCount = friends.Count;
		int numOfOneLine = friendCount < 5 ? 5 : friendCount;
		GameObject target = gameObject.transform.parent.gameObject;
		// Row count is the friend count with a floor of five, and the flick length is two units
		// per row plus one; for example, 7 friends give 15.
		target.GetComponent<AnalogFlick>().lineLength = numOfOneLine * 2 + 1;

		GameObject emptyTextMeshObject = Resources.Load( TEXT_MESH_DIR ) as GameObject;
		
		instantiateFlag = true;

		for ( int i = 0; i < numOfOneLine; i++ ) {
			if ( i >= friendCount )
			{
				GameObject emptyLineObject = Object.Instantiate (separatorLine) as GameObject;
				emptyLineObject.transform.parent = gameObject.transform;
				emptyLineObject.layer = gameObject.layer;
				emptyLineObject.transform.localPosition = new Vector3( 12.7f , -oneLineHeight * 2 * i - 4.0f , 0.1f );
				emptyLineObject.transform.localScale = new Vector3( 3.3f , 1.0f , 0.01f );
				continue;
			}

			// Elements are cast to Binding.cFriend, so the list must hold only friends.
			Binding.cFriend friend = (Binding.cFriend)friends[i];
			string playgieId = friend.playgieId;
			string playgieName = friend.name;
			
			GameObject playgieTourPrefab = Resources.Load( "Prefabs/WorldTour/PlaygieTourIcon" ) as GameObject;
			
			GameObject playgieIconObject = Object.Instantiate (playgieTourPrefab) as GameObject;
			
			playgieIconObject.transform.parent = transform;
			playgieIconObject.layer =gameObject.layer;
			playgieIconObject.name = PLAYGIE_ICON_DIR + playgieId;
			playgieIconObject.transform.localScale = new Vector3(40, 40, 0);
			playgieIconObject.transform.localPosition = new Vector3(0, -oneLineHeight * 2 * i - 2.0f, 0.1f);
			

			if ( PlaygieController.checkIcon( playgieId ) == true ) {
				playgieIconObject.renderer.material.mainTexture = PlaygieController.getIconTexture( playgieId );
			}
			
			GameObject playgiePlayerName = Object.Instantiate( emptyTextMeshObject ) as GameObject;
			playgiePlayerName.transform.parent = transform;
			playgiePlayerName.layer = gameObject.layer;
			playgiePlayerName.name = "PlaygieRankingPlayerName_" + playgieId;
			playgiePlayerName.transform.localPosition = new Vector3(2.2f , -oneLineHeight * 2 * i - 1.1f , 0.1f );
			playgiePlayerName.GetComponent<TextMesh>().characterSize = 0.7f;
			
			playgiePlayerName.GetComponent<TextMesh>().text = playgieName;

			// Only friends with isUsingApp equal to 1 get a button; others show icon and name
			// only.
			if ( friend.isUsingApp == 1 ) {
				GameObject lifeButtonPrefab = Resources.Load( "Prefabs/Dialogs/LifeRequestButton" ) as GameObject;
				
				GameObject playgieLifeButtonObject = Object.Instantiate ( lifeButtonPrefab ) as GameObject;
				playgieLifeButtonObject.transform.parent = transform;
				playgieLifeButtonObject.transform.localPosition = new Vector3(23.5f, -oneLineHeight * 2 * i - 2.1f, -0.1f);

				// While a request is allowed, the button's action is requestPlaygieLife_ plus the
				// friend ID; otherwise Disable swaps its texture and sets the action to "dummy".
				if ( PresentManager.CheckEnableRequest( playgieId ) ) {
					playgieLifeButtonObject.GetComponent<ActionController>().actionName = "requestPlaygieLife_" + playgieId;
				} else {
					playgieLifeButtonObject.GetComponent<OneClickButton>().Disable();
				}
			}

			GameObject lineObject = Object.Instantiate( separatorLine ) as GameObject;
			lineObject.transform.parent = gameObject.transform;
			lineObject.layer = gameObject.layer;
			lineObject.transform.localPosition = new Vector3( 12.7f , -oneLineHeight * 2 * i - 4.0f , 0.1f );
			lineObject.transform.localScale = new Vector3( 3.3f , 1.0f , 0.01f );
		}
	}
}
