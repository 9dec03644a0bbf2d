/*
 * Copies this panel's extraID into the shared Status.selectedExtraID each time the button fires,
 * ignoring the command string.
 */
using UnityEngine;

/// <summary>
/// ロックされたエクストラのパネル。タップで選ばれたエクストラの番号を覚える（ヒント表示用）
/// </summary>
public class SelectedExtra : ButtonAction {
	public int extraID = 0;
	
	protected override void exec(string cmd) {
		Status.selectedExtraID = extraID;
	}
}
