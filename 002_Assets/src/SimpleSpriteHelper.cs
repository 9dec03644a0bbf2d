/*
 * Sets a SimpleSprite's size to the pixel width and height of its renderer material's main
 * texture.
 */
using UnityEngine;

// SimpleSpriteのヘルパ
public class SimpleSpriteHelper {

	private SimpleSpriteHelper() {
	}


	// texture情報からサイズ設定
	public static void CorrectSize( SimpleSprite spr ) {

		Texture2D tex = spr.GetComponent<Renderer>().material.mainTexture as Texture2D;
		spr.SetSize( tex.width, tex.height );
	}

}
