/*
 * Keeps inputWord and the shown str in step. SetWord rebuilds existing character objects, or
 * builds them when none exist yet, if there is text and a prefab.
 */
using UnityEngine;

/// <summary>
/// 入力された文字列（inputWord）を GOString として表示する入力欄
/// </summary>
public class GOInputText : GOString {
	public string inputWord = string.Empty;
	
	public override void Start() {
		if (inputWord.Length > 0) {
			str = inputWord;
		}
		base.Start();
	}
	
	/// <summary>入力内容を置き換えて表示し直す</summary>
	public void SetWord(string word) {
		inputWord = word;
		str = word;
		if (charGameObjects != null) {
			ResetString();
		} else if (str.Length > 0 && emptyAlphabetPrefab != null) {
			SetAlphabetTextures();
			MakeTextureString();
		}
	}
}
