/*
 * Flags set through SetFlag wait until commentary is active. Each Update either counts down the
 * message on screen or, once it has expired, starts the lowest-numbered flag that is set.
 */
using UnityEngine;

/// <summary>
/// 実況。ゲーム中の出来事（LIVE）を受け取り、実況が有効なら優先度の高い順（LIVE の並び順）に
/// "LiveText" の TextMesh へ一つずつ displayTime 秒表示する
/// </summary>
public class LiveManager : MonoBehaviour {
	/// <summary>LIVE の順に並べた実況文（無ければ出来事の名前）</summary>
	public string[] messages = new string[0];
	public float displayTime = 2.0f;
	
	/// <summary>
	/// The array includes NONE, so SetFlag(LIVE.NONE) is a valid index, but Update never shows that
	/// entry.
	/// </summary>
	private bool[] flags = new bool[(int)LIVE.NONE + 1];
	private bool isActive = false;
	private LIVE current = LIVE.NONE;
	private float currentTimer = 0f;
	
	public void SetFlag(LIVE live, bool flag) {
		flags[(int)live] = flag;
	}
	
	public void SetState(bool state) {
		isActive = state;
	}
	
	void Update() {
		if (current != LIVE.NONE) {
			currentTimer -= Time.deltaTime;
			if (currentTimer > 0f) {
				return;
			}
			// After expiry the text is cleared, and the same frame may start the next message.
			current = LIVE.NONE;
			Show(string.Empty);
		}
		if (!isActive) {
			return;
		}
		for (int i = 0; i < (int)LIVE.NONE; i++) {
			if (flags[i]) {
				flags[i] = false;
				current = (LIVE)i;
				currentTimer = displayTime;
				// A missing or null entry falls back to the enum name.
				Show(i < messages.Length && messages[i] != null ? messages[i] : current.ToString());
				return;
			}
		}
	}
	
	private void Show(string text) {
		GameObject liveText = GameObject.Find("LiveText");
		if (liveText == null) {
			return;
		}
		TextMesh mesh = liveText.GetComponent<TextMesh>();
		if (mesh != null) {
			mesh.text = text;
		}
	}
}
