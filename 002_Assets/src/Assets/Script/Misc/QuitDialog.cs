/*
 * On Escape, if no object tagged Dialog is open, instantiates the quit dialog prefab when
 * Status.isSuperTurbo or Status.isSpecialStage is set, and otherwise calls SceneManager to open
 * the "exchanger" plugin.
 */
using UnityEngine;

public class QuitDialog : MonoBehaviour {
	// Update is called once per frame
	void Update () {
		if( Input.GetKeyDown( KeyCode.Escape ) ) {
			if( GameObject.FindGameObjectWithTag( "Dialog" ) != null ) return;

			if( !Status.isSuperTurbo && !Status.isSpecialStage ) {
				GameObject.Find( "SceneManager" ).GetComponent< SceneManager >().OpenMetapsPlugin( "exchanger" );
			}
			else {
				GameObject window = Resources.Load( "Prefabs/Dialogs/QuitDialog" ) as GameObject;
				Instantiate( window );
			}
		}	
	}
}
