using UnityEngine;

/// <summary>
/// タップで actionName のシーン（画面）へ切り替える
/// </summary>
public class SceneSwitcher : ButtonAction {
	protected override void exec(string cmd) {
		GameObject.Find("SceneManager").GetComponent<SceneManager>().SwitchScene(cmd);
	}
}
