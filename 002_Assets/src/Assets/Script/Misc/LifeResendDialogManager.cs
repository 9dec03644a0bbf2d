/*
 * Lists the senders of received presents with a send-life button for each distinct sender, and
 * lets the player send to all of them at once. setTargetFriendList resets ids and builds the rows;
 * ids then holds, in list order, every sender that got a button, and sendAll walks it. Each button
 * object is named sendPlaygieLife_ plus the sender ID, so sendAll can find it with
 * GameObject.Find.
 */
using System.Collections;
using UnityEngine;

public class LifeResendDialogManager : FriendListDialogManager {

	/// <summary>
	/// Distinct sender IDs in the current list; it is created in setTargetFriendList, so sendAll
	/// needs that call first.
	/// </summary>
	private ArrayList ids;
	
	//------------------------------------------------------------
	// public
	//------------------------------------------------------------
	
	public void setTargetFriendList( ArrayList targetList ) {
		ids = new ArrayList();
		createFriendsList( targetList );
	}
	
	private void OnEnable() {
		PlaygieController.asyncFetchIconCallback += gotIconTexture;
	}
	
	private void OnDisable() {
		PlaygieController.asyncFetchIconCallback -= gotIconTexture;
	}
	
	private void createFriendsList( ArrayList targetList ) {
		resetList();
		oneLineHeight = 2.0f;
		int aryListCount = targetList.Count;
		// Rows are padded to five with empty separators, and lineLength is rows*2+1; for example,
		// 2 senders give 5 rows and 11.
		int numOfOneLine = aryListCount < 5 ? 5 : aryListCount;
		GameObject target = gameObject.transform.parent.gameObject;
		target.GetComponent<AnalogFlick>().lineLength = numOfOneLine * 2 + 1;
		
		GameObject emptyTextMeshObject = Resources.Load( TEXT_MESH_DIR ) as GameObject;
		
		for( int i = 0 ; i < numOfOneLine ; i++ ) {
			if( i >= aryListCount ) {
				GameObject emptyLineObject = Object.Instantiate( separatorLine ) as GameObject;
				emptyLineObject.transform.parent = gameObject.transform;
				emptyLineObject.layer = gameObject.layer;
				emptyLineObject.transform.localPosition = new Vector3( 12.7f , -oneLineHeight * 2 * i - 4.0f , 0.1f );
				emptyLineObject.transform.localScale = new Vector3( 3.3f , 1.0f , 0.01f );
				continue;
			}
			
			Binding.cPresent cp = (Binding.cPresent)targetList[i];
			string playgieId = cp.sentFrom.playgieId;
			string playgieName = cp.sentFrom.name;
			

			// A sender seen earlier in the list is skipped, so two presents from one friend yield
			// one button and one ids entry.
			if( ids.Contains( playgieId ) ) continue;
			ids.Add( playgieId );
			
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
			
			GameObject lifeButtonPrefab = Resources.Load( "Prefabs/Dialogs/LifeSendButton" ) as GameObject;
			
			GameObject playgieLifeButtonObject = Object.Instantiate ( lifeButtonPrefab ) as GameObject;
			
			// The object name must match the lookup string in sendAll.
			playgieLifeButtonObject.name = "sendPlaygieLife_" + playgieId;
			playgieLifeButtonObject.transform.parent = transform;
			playgieLifeButtonObject.transform.localPosition = new Vector3(25.5f, -oneLineHeight * 2 * i - 2.1f, -0.1f);
			
			// An enabled button's action has the same text as its name; a sender who cannot be
			// sent a life gets a disabled button but stays in ids.
			if ( PresentManager.CheckEnableSendLife( playgieId ) ) {
				playgieLifeButtonObject.GetComponent<ActionController>().actionName = "sendPlaygieLife_" + playgieId;
			} else {
				playgieLifeButtonObject.GetComponent<OneClickButton>().Disable();
			}

			GameObject lineObject = Object.Instantiate( separatorLine ) as GameObject;
			lineObject.transform.parent = gameObject.transform;
			lineObject.layer = gameObject.layer;
			lineObject.transform.localPosition = new Vector3( 12.7f , -oneLineHeight * 2 * i - 4.0f , 0.1f );
			lineObject.transform.localScale = new Vector3( 3.3f , 1.0f , 0.01f );
		}
	}
	
	public void sendAll() {
		for ( int i = 0; i < ids.Count; i++ ) {
			string playgieId = ids[i] as string;

			// The check is repeated here, so senders who cannot be sent a life are skipped; each
			// sent button is disabled to block a second tap.
			if( PresentManager.CheckEnableSendLife( playgieId ) ) {
				PresentManager.SendLife( playgieId );
				GameObject lifeButton = GameObject.Find( "sendPlaygieLife_" + playgieId);
				lifeButton.GetComponent<OneClickButton>().Disable();
			}
		}
		// Clearing ids makes a second sendAll do nothing until the list is rebuilt.
		ids.Clear();
	}
}
