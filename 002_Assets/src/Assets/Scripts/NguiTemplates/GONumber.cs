/*
 * Fixed-width number display built on GOString. Start creates maxDigits letter objects once,
 * spaced by the size of the pattern's first glyph, and aligns them. MakeTextureString then only
 * swaps their textures. Update rebuilds the textures only when str differs from the last string
 * drawn.
 */
using UnityEngine;

public class GONumber : GOString {
	public bool fillWithZero = false;
	public int maxDigits = 6;
	private string prevStr = string.Empty;

	public override void Start () {
		SetAlphabetTextures();
		// Throws if texturePattern is not one of the keys SetAlphabetTextures registers.
		int usePatternNo = patternTable[texturePattern];
		charGameObjects = new GameObject[maxDigits];

		float width = 0;
		for(int i=0; i<maxDigits; i++) {
			charGameObjects[i]  = Instantiate (emptyAlphabetPrefab) as GameObject;
			charGameObjects[i].transform.parent = this.gameObject.transform;
			// Layer
			charGameObjects[i].layer = this.gameObject.layer;

			// Every slot uses glyph 0's size, so all digits get the same cell width whatever
			// character they later show.
			float ws = alphabetTextures[usePatternNo][0].width/modelWidth;
			float hs = alphabetTextures[usePatternNo][0].height/modelHeight;

			float w = ws*emptyAlphabetPrefab.renderer.bounds.size.x;
			float h = hs*emptyAlphabetPrefab.renderer.bounds.size.y;
			width += w/2;
			charGameObjects[i].transform.localScale = new Vector3 (ws*scale, hs*scale, 1);
			charGameObjects[i].transform.localPosition = new Vector3 (width, h/2*(int)verticalPos, 0);
			width += (w/2 + space*scale);
		}
		// Half the total width without the trailing space; the integer value of horizontalPos
		// multiplies the shift.
		float offset = (width - space*scale) / 2;
		// 表示調整
		for (int i = 0; i < charGameObjects.Length; i++) {
			if(charGameObjects[i] == null)
				continue;
			Vector3 diff = charGameObjects[i].transform.localPosition;
			diff.x -= offset * (int)horizontalPos;
			charGameObjects[i].transform.localPosition = diff;
		}
		MakeTextureString();
		prevStr = str;
	}

	void Update () {
		if(str.CompareTo(prevStr) != 0){
			MakeTextureString();
			prevStr = str;
		}
	}

	public override void MakeTextureString () {
		int usePatternNo = patternTable[texturePattern];
		string tempStr;
		// Longer strings keep their leading characters: "1234567" with 6 digits becomes "123456".
		if(str.Length > maxDigits){
			tempStr = str.Substring(0,maxDigits);
		}else if(fillWithZero){
			// "42" becomes "000042"; without fillWithZero it is padded with spaces, which are not
			// in alphabetStr and so hide those slots.
			tempStr = str.PadLeft(maxDigits,'0');
		}else{
			tempStr = str.PadLeft(maxDigits,' ');
		}
		for(int i=0; i<maxDigits; i++) {
			int strIndex = alphabetStr.IndexOf(tempStr[i]);
			// Characters without a glyph hide their slot rather than leaving an old texture
			// visible.
			if(strIndex == -1){
				charGameObjects[i].renderer.enabled = false;
				continue;
			}
			charGameObjects[i].renderer.enabled = true;
			charGameObjects[i].renderer.material.mainTexture = alphabetTextures[usePatternNo][strIndex];		}
	}
}
