using UnityEngine;

/// <summary>
/// ボタンの動作の基底。タップされると GOButtonManager（または ActionManager）が action() を呼び、
/// actionName をコマンドとして exec() に渡す。
/// </summary>
public class ButtonAction : MonoBehaviour {
	public string actionName = string.Empty;
	
	public void action() {
		exec(actionName);
	}
	
	protected virtual void exec(string cmd) {
	}
}
