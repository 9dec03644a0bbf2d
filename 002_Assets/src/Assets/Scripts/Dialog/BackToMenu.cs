/*
 * Leaves the current screen: it optionally closes the parent, removes Stamp, and tells each
 * BackgroundControl under Theme to delete its game manager, then opens Ranking for that command or
 * returns to the menu.
 */
using UnityEngine;

public class BackToMenu : ButtonAction {
	/// <summary>
	/// When true, the button's parent object is destroyed first.
	/// </summary>
	public bool closeParent = true;
	
	protected override void exec(string cmd) {
		if (closeParent) {
			UnityEngine.Object.Destroy(this.gameObject.transform.parent.gameObject);
		}
		
		GameObject go = GameObject.Find("Stamp");
		if (go!=null) {
			Destroy(go);
		}
		
		// background destroy
		BackgroundControl[] bgescs = GameObject.Find("Theme").GetComponentsInChildren<BackgroundControl>();
		for (int i = 0; i < bgescs.Length; i++) {
			bgescs[i].DeleteGameManager();
		}
		
		
		if (cmd.CompareTo("Ranking") == 0) 
		{
			GameObject.Find("SceneManager").GetComponent<SceneManager>().SwitchScene(cmd);
		}
		else 
		{
			GameObject.Find("SceneManager").GetComponent<SceneManager>().BackToMenu();
		}
	}
}
