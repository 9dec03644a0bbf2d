/*
 * Builds a scrollable list of the senders of a set of presents, one row per Binding.cPresent with
 * icon, name and separator, padded to at least five rows. Callers pass the list through
 * setTargetFriendList. While the object is enabled, gotIconTexture is subscribed, so icons fetched
 * later are filled into rows found by object name.
 */
using System.Collections;
using UnityEngine;

public class InviteFriendListManager : FriendListDialogManager {
	//------------------------------------------------------------
	// public
	//------------------------------------------------------------

	public void setTargetFriendList( ArrayList targetList ) {
		createFriendsList( targetList );
	}

	private void OnEnable() {
		PlaygieController.asyncFetchIconCallback += gotIconTexture;
	}
	
	private void OnDisable() {
		PlaygieController.asyncFetchIconCallback -= gotIconTexture;
	}

	//------------------------------------------------------------
	// private
	//------------------------------------------------------------

	private void createFriendsList( ArrayList list ) {
		resetList();
		oneLineHeight = 2.0f;
		int aryListCount = list.Count;
		// At least five rows are drawn: with 3 presents, rows 3 and 4 get only a separator and
		// lineLength is 5*2+1 = 11; with 8 presents it is 17.
		int numOfOneLine = aryListCount < 5 ? 5 : aryListCount;
		GameObject target = gameObject.transform.parent.gameObject;
		target.GetComponent<AnalogFlick>().lineLength = numOfOneLine * 2 + 1;

		GameObject emptyTextMeshObject = Resources.Load( TEXT_MESH_DIR ) as GameObject;

		instantiateFlag = true;

		for( int i = 0 ; i < numOfOneLine ; i++ ) {
			if( i >= aryListCount ) {
				GameObject emptyLineObject = Object.Instantiate( separatorLine ) as GameObject;
				emptyLineObject.transform.parent = gameObject.transform;
				emptyLineObject.layer = gameObject.layer;
				emptyLineObject.transform.localPosition = new Vector3( 12.7f , -oneLineHeight * 2 * i - 4.0f , 0.1f );
				emptyLineObject.transform.localScale = new Vector3( 3.3f , 1.0f , 0.01f );
				continue;
			}

			// Every element must be a Binding.cPresent or the cast throws InvalidCastException;
			// the row shows the present's sender.
			Binding.cPresent cp = (Binding.cPresent)list[i];
			string playgieId = cp.sentFrom.playgieId;
			string playgieName = cp.sentFrom.name;

			GameObject playgieTourPrefab = Resources.Load( "Prefabs/WorldTour/PlaygieTourIcon" ) as GameObject;

			GameObject playgieIconObject = Object.Instantiate (playgieTourPrefab) as GameObject;
			
			playgieIconObject.transform.parent = transform;
			playgieIconObject.layer =gameObject.layer;
			// This name is the key gotIconTexture searches for when an icon finishes loading.
			playgieIconObject.name = PLAYGIE_ICON_DIR + playgieId;
			playgieIconObject.transform.localScale = new Vector3(40, 40, 0);
			// Row i spans 4 units: icon at y = -4i - 2, name at -4i - 1.1, separator at -4i - 4,
			// so row 1 has its icon at -6.
			playgieIconObject.transform.localPosition = new Vector3(0, -oneLineHeight * 2 * i - 2.0f, 0.1f);


			// Icons already available are applied now; the rest arrive through the icon callback.
			if ( PlaygieController.checkIcon( playgieId ) == true ) {
				playgieIconObject.renderer.material.mainTexture = PlaygieController.getIconTexture( playgieId );
			}
			
			GameObject playgiePlayerName = Object.Instantiate( emptyTextMeshObject ) as GameObject;
			playgiePlayerName.transform.parent = transform;
			playgiePlayerName.layer = gameObject.layer;
			playgiePlayerName.name = "PlaygieRankingPlayerName_" + playgieId;
			playgiePlayerName.transform.localPosition = new Vector3(2.2f , -oneLineHeight * 2 * i - 1.1f , 0.1f );
			playgiePlayerName.GetComponent<TextMesh>().characterSize = 0.7f;
			
			// A null or empty sender name is replaced by a fixed placeholder string.
			if( playgieName == null || playgieName.Length == 0 ) playgieName = "??????????????????";
			playgiePlayerName.GetComponent<TextMesh>().text = playgieName;

			GameObject lineObject = Object.Instantiate( separatorLine ) as GameObject;
			lineObject.transform.parent = gameObject.transform;
			lineObject.layer = gameObject.layer;
			lineObject.transform.localPosition = new Vector3( 12.7f , -oneLineHeight * 2 * i - 4.0f , 0.1f );
			lineObject.transform.localScale = new Vector3( 3.3f , 1.0f , 0.01f );
		}
	}
}
