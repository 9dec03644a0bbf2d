/*
 * Ignores the command and asks the scene manager to go back one step.
 */
using UnityEngine;

public class BackButton : ButtonAction {
	protected override void exec(string cmd) {
		GameObject.Find("SceneManager").GetComponent<SceneManager>().GoBack();
	}
}
