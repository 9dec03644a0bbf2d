/*
 * Click handler that opens the collaboration scene through AppManager.
 */
using UnityEngine;

public class CollaboBanner : MonoBehaviour {

	public void myClick() {
		AppManager.ShowScene(SceneName.SceneCollabo, true, false);
	}
	
	
}
