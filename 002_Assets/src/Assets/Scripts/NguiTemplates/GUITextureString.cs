/*
 * Draws a string as a row of GUITexture children made from a prefab, one for each character found
 * in alphabetStr. Start loads the pattern's textures and uses the object's name when str is empty.
 * CreateTextureString scales x and y by GetRange(false) and places each glyph's pixel inset after
 * the previous one. It then moves this object's own position so that the string, or the chosen
 * centerWord character, is centred.
 */
using UnityEngine;

public class GUITextureString : MonoBehaviour {
	// Static
	public const int HORIZON_LEFT = 0;
	public const int HORIZON_CENTER = 1;
	public const int HORIZON_RIGHT = 2;
	public const int VERTICAL_TOP = 2;
	public const int VERTICAL_CENTER = 1;
	public const int VERTICAL_BOTTOM = 0;
	// 表示する文字列
	public string str;
	private Texture[] alphabetTextures;
	/// <summary>
	/// The index here picks the texture suffix: '*' is number 15.
	/// </summary>
	private string alphabetStr = "0123456789/-.,:*ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";
	public string texturePattern = "Pattern1";
	private GameObject[] charGameObjects;
	// 表示開始座標
	public float x = 0;
	public float y = 0;
	// 文字送り
	public string centerWord = string.Empty;
	public float scale = 1;
	public float space;
	public float blank = 20; // 空白の時に表示する幅
	public int horizontalPos = 0; // 0~2 左から右
	public int verticalPos = 2; // 0~2 下から上
	public float z;
	public int layer = 16;

	void Start () {
		SetAlphabetTextures();
		if(str == null || str.Length == 0){
			str = gameObject.name;
		}
		// One slot per character; characters without a glyph leave their slot null.
		charGameObjects = new GameObject[str.Length];
		CreateTextureString();
	}

	private void SetAlphabetTextures() {
		alphabetTextures = new Texture[alphabetStr.Length];
		for(int i=0;i<alphabetStr.Length;i++){
			alphabetTextures[i] = Resources.Load("Textures/Alphabets/" + texturePattern + "/TextureAlphabet" + texturePattern + "_" + i) as Texture;		}
	}

	private void CreateTextureString(){
		float range = GUITextureManager.GetRange(false); // 解像度の最大基準で調整する場合はtrue 最小基準で調整する場合はfalse
		// x and y are overwritten with their scaled values; only Start calls this method.
		x = x * range;
		y = y * range;
		GameObject emptyTextureObject = Resources.Load("Prefabs/Menu/EmptyGUITexture") as GameObject;
		float width = 0;
		float centerOffset = -1;
		for(int i = 0; i < str.Length; i++) {
			// 全体文字数から対象のインデックスを求める
			int searchIndex = alphabetStr.IndexOf(str[i]);
			float wordWidth = 0;
			// 空白だったら
			if(searchIndex == -1) {
				wordWidth = blank;
			}else {
				Texture tex = alphabetTextures[searchIndex];
				charGameObjects[i] = Instantiate(emptyTextureObject) as GameObject;
				charGameObjects[i].transform.parent = this.gameObject.transform;
				charGameObjects[i].transform.localPosition = new Vector3(0,0,z);
				charGameObjects[i].guiTexture.enabled = true;
				charGameObjects[i].guiTexture.texture = tex;
				// Layer
				charGameObjects[i].GetComponent<GUITextureManager>().ReSize();
				charGameObjects[i].layer = layer;
				Rect pix = charGameObjects[i].guiTexture.pixelInset;
				pix.width = pix.width * scale;
				pix.height = pix.height * scale;
				pix.x = x + width;
				// verticalPos 0 puts the glyph's bottom at y, 1 centres it on y and 2 puts its top
				// at y.
				pix.y = y - pix.height/2*verticalPos;
				charGameObjects[i].guiTexture.pixelInset = pix;
				// A glyph advances by its width plus space*scale here and again below, while a
				// blank advances by blank plus one space*scale.
				wordWidth = pix.width + space*scale;
			}
			// 注目点の算出
			if(centerWord.Length > 0 && str[i] == centerWord[0]) {
				// Centre of the matched character's cell, including the starting x.
				centerOffset = x + width + wordWidth / 2;
			}
			width += wordWidth + space*scale;
		}
		float screenOffset = width - space*scale;
		Vector2 vec = (Vector2)transform.position;
		if(centerOffset < 0){ // 全体を中央に配置
			// Pixels are turned into screen fractions by dividing by Screen.width: a width of 200
			// with horizontalPos 1 on an 800-wide screen shifts the object by 0.125.
			vec.x -= screenOffset/2*horizontalPos/Screen.width;
		}else{ // 指定文字を中央に配置
			vec.x -= centerOffset/Screen.width;
		}
		transform.position = (Vector3)vec;
	}
}
