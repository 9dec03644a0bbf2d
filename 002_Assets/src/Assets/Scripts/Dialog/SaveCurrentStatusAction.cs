/*
 * Writes val under key in PlayerPrefs on tap; an empty key does nothing, and the command string is
 * ignored.
 */
using UnityEngine;

/// <summary>
/// タップで現在の選択状態（key = val）を保存する。SceneSwitcher と同じパネルに付く
/// </summary>
public class SaveCurrentStatusAction : ButtonAction {
	public string key = string.Empty;
	public string val = string.Empty;
	
	protected override void exec(string cmd) {
		if (key.Length == 0) {
			return;
		}
		PlayerPrefs.SetString(key, val);
	}
}
