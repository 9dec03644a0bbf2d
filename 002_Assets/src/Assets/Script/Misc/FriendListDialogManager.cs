/*
 * Base for the friend-list dialogs: it holds the shared icon callback plus helpers that clear the
 * list and draw an empty placeholder list. Subclasses name each icon object PLAYGIE_ICON_DIR plus
 * the friend's ID, which is how gotIconTexture finds the row when an icon arrives later.
 */
using UnityEngine;

public class FriendListDialogManager : RankingListManager {

	// constants
	protected const string PLAYGIE_ICON_DIR = "PlaygieDialogFriendIcon_";
	protected const string TEXT_MESH_DIR = "Prefabs/Menu/EmptyTextMesh";

	public void gotIconTexture( string playgieId ) {
		GameObject playgieIconObject = GameObject.Find( PLAYGIE_ICON_DIR + playgieId );
		// With no matching row, for example after the list was rebuilt for other friends, the icon
		// is ignored.
		if ( playgieIconObject == null ) {
			return;
		}
		
		playgieIconObject.renderer.material.mainTexture = PlaygieController.getIconTexture( playgieId );
	}
	
	//------------------------------------------------------------
	// protected
	//------------------------------------------------------------

	protected void OnEnable() {
	}
	
	protected void OnDisable() {
	}
	
	protected void resetList() {
		foreach ( Transform child in gameObject.transform ) {
			Object.Destroy( child.gameObject );
		}
	}

	protected void createDummy() {
		resetList();
		oneLineHeight = 2.0f;
		int numOfOneLine = 5;

		GameObject target = gameObject.transform.parent.gameObject;
		target.GetComponent<AnalogFlick>().lineLength = numOfOneLine * 2;

		GameObject emptyTextMeshObject = Resources.Load( TEXT_MESH_DIR ) as GameObject;
		
		for ( int i = 0; i < numOfOneLine ; i++ ) {
			GameObject lineObject = Object.Instantiate( separatorLine ) as GameObject;
			lineObject.transform.parent = gameObject.transform;
			lineObject.layer = gameObject.layer;
			// Draws five empty rows with separators at y = -4i - 4 (-4, -8, ... -20); the flick
			// length was set to 10, two units per row.
			lineObject.transform.localPosition = new Vector3( 12.7f , -oneLineHeight * 2 * i - 4.0f , 0.1f );
			lineObject.transform.localScale = new Vector3( 3.3f , 1.0f , 0.01f );
		}
	}
}
