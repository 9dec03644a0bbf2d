/*
 * Runs action() on every enabled ButtonAction on this object, in the order GetComponents returns
 * them.
 */
using UnityEngine;

/// <summary>
/// オブジェクトに付いている全てのボタン動作を実行する
/// </summary>
public class ActionManager : MonoBehaviour {
	public void Action() {
		ButtonAction[] actions = GetComponents<ButtonAction>();
		foreach (ButtonAction a in actions) {
			if (a.enabled) {
				a.action();
			}
		}
	}
}
