/*
 * Builds a string out of one child object per character, each textured from a glyph set chosen by
 * texturePattern. SetAlphabetTextures loads all four patterns once into static arrays shared by
 * every instance. MakeTextureString places the glyphs left to right, sizing each one by its
 * texture size over modelWidth and modelHeight. It then shifts them so that the whole string, or
 * the chosen centerWord character, is aligned to this object. ResetString destroys the old glyphs
 * and rebuilds them one frame later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GOString : MonoBehaviour {
	public GameObject emptyAlphabetPrefab;
	public string texturePattern = "Pattern1";
	public string str;
	public string centerWord = string.Empty;
	public float scale = 1.0f;
	public HORIZONTAL_POS horizontalPos = HORIZONTAL_POS.RIGHT;
	public VERTICAL_POS verticalPos = VERTICAL_POS.BOTTOM;
	public float space;
	public float modelWidth = 100f;
	public float modelHeight = 100f;
	public float blankWidth = 0.06f;
	/// <summary>
	/// Static, so the first instance that needs glyphs loads them for all instances.
	/// </summary>
	protected static Texture[][] alphabetTextures;
	protected GameObject[] charGameObjects;
	protected static Dictionary<string, int> patternTable;
	/// <summary>
	/// A character's index here is its texture number: '0' loads "_0", and 'A', at index 16, loads
	/// "_16".
	/// </summary>
	protected string alphabetStr = "0123456789/-.,:×ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz&\"()©+";

	public virtual void Start () {
		// With an empty str nothing is built.
		if(str == null || str.Length == 0) {
			return;
		}
		SetAlphabetTextures();
		MakeTextureString();
	}

	protected void SetAlphabetTextures() {
		// Only the first call loads; later calls keep the existing textures and table.
		if(alphabetTextures != null)
			return;
		patternTable = new Dictionary<string, int>();
		patternTable.Add("Pattern1", 0);
		patternTable.Add("Pattern2", 1);
		patternTable.Add("Pattern3", 2);
		patternTable.Add("Pattern4", 3);
		alphabetTextures = new Texture[patternTable.Count][];
		foreach(KeyValuePair < string, int > entry in patternTable){
			alphabetTextures[entry.Value] = new Texture[alphabetStr.Length];
			for(int i=0;i<alphabetStr.Length;i++){
				alphabetTextures[entry.Value][i] = Resources.Load("Textures/Alphabets/" + entry.Key + "/TextureAlphabet" + entry.Key + "_" + i) as Texture;
			}
		}
	}

	public virtual void MakeTextureString () {
		// texturePattern must be one of "Pattern1" to "Pattern4", or the lookup throws.
		int usePatternNo = patternTable[texturePattern];
		charGameObjects = new GameObject[str.Length];
		float width = 0;
		float offset = 0;
		float centerOffset = -1;

		for(int i=0; i<str.Length; i++) {
			int strIndex = alphabetStr.IndexOf(str[i]);
			// テクスチャが存在するもの
			if(strIndex != -1) {
				charGameObjects[i]  = Instantiate (emptyAlphabetPrefab) as GameObject;
				Texture texture = alphabetTextures[usePatternNo][strIndex];
				charGameObjects[i].transform.parent = this.gameObject.transform;
				charGameObjects[i].renderer.material.mainTexture = texture;
				// Layer
				charGameObjects[i].layer = this.gameObject.layer;

				float w = ((float)texture.width)/modelWidth;
				float h = ((float)texture.height)/modelHeight;
				float modelScaleX = w*emptyAlphabetPrefab.renderer.bounds.size.x;
				float modelScaleY = h*emptyAlphabetPrefab.renderer.bounds.size.y;
				// Half the glyph width is added before placing and half after, so localPosition.x
				// is the glyph's centre: two glyphs 0.5 wide with no space get centres 0.25 and
				// 0.75.
				width += modelScaleX/2;
				charGameObjects[i].transform.localScale = new Vector3 (w*scale, h*scale, 1);
				charGameObjects[i].transform.localPosition = new Vector3 (width, modelScaleY/2*(int)verticalPos, 0);
				width += modelScaleX/2;
				offset = modelScaleX/2;
				texture = null;
			}else {
				// A character with no glyph, such as a space, only advances by blankWidth and
				// leaves its slot null.
				width += blankWidth;
				offset = blankWidth/2;
			}
			// 注目点の算出
			if(centerWord.Length > 0 && str[i] == centerWord[0]) {
				// Centre of the matched cell: the width after the cell minus half of that cell.
				centerOffset = width - offset;
			}
			width += space*scale;
		}
		// 表示調整
		float screenOffset = (width - space*scale) / 2;
		for (int i = 0; i < charGameObjects.Length; i++) {
			if(charGameObjects[i] == null)
				continue;
			Vector3 diff = charGameObjects[i].transform.localPosition;
			// centerOffset stays at its -1 start value when no character matched.
			if(centerOffset < 0){ // 全体を中央に配置
				diff.x -= screenOffset * (int)horizontalPos;
			}else{ // 指定文字を中央に配置
				diff.x -= centerOffset;
			}
			charGameObjects[i].transform.localPosition = diff;
		}
	}

	public void ResetString () {
		StartCoroutine(Reset());
	}

	private IEnumerator Reset () {
		// Nothing is rebuilt if no string was ever built.
		if(charGameObjects != null){
			for(int i = 0; i < charGameObjects.Length; i++){
				Destroy(charGameObjects[i]);
			}
			// Destroyed objects are removed at the end of the frame, so the rebuild waits one
			// frame.
			yield return null;
			MakeTextureString();
		}
	}
}
