/*
 * Awake runs before the inherited Start, so a saved PlayerPrefs value replaces inputWord before it
 * is first drawn. previousStr keeps the loaded value, and resetWord moves both together.
 */
using UnityEngine;

/// <summary>
/// PlayerPrefs の値（プレイヤー名など）を編集する入力欄。previousStr は編集前の文字列
/// </summary>
public class InputString : GOInputText {
	public string playerPrefsKey = "PlayerName";
	public string previousStr = string.Empty;
	
	void Awake() {
		if (playerPrefsKey.Length > 0 && PlayerPrefs.HasKey(playerPrefsKey)) {
			inputWord = PlayerPrefs.GetString(playerPrefsKey);
		}
		previousStr = inputWord;
	}
	
	public string getPrayerPrefsName() {
		return PlayerPrefs.GetString(playerPrefsKey, string.Empty);
	}
	
	/// <summary>文字列を置き換え、編集前の文字列もそれにする</summary>
	public void resetWord(string word) {
		previousStr = word;
		SetWord(word);
	}
}
