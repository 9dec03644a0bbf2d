/*
 * Resizes NGUI widgets to their source image's pixel size: a sprite takes its atlas entry's width
 * and height, and a texture widget takes its main texture's.
 */
using UnityEngine;

public class NGUIHelper {

	private NGUIHelper() {
	}
	

	/// <summary>
	/// SpriteのtextureとPixel情報に合わせて大きさ調整
	/// </summary>
	public static void CorrectDimensions( UISprite sprite ) {
		
		UISpriteData sd = sprite.GetAtlasSprite();
		sprite.width  = sd.width;
		sprite.height = sd.height;
	}
	
	public static void CorrectDimensions( UITexture texture ) {
		
		texture.width  = texture.mainTexture.width;
		texture.height = texture.mainTexture.height;
	}
}
