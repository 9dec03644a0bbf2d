/*
 * Sets a GUITexture's pixel inset to its texture's pixel size, optionally centring it on x and y,
 * then scales it by a screen factor from GetRange. The factor compares the screen with an 800x480
 * reference. Awake resizes right away only when a texture is already assigned.
 */
using UnityEngine;

public class GUITextureManager : MonoBehaviour {
	// 最大長基準でもサイズを変更する場合ははtrue、最小長基準はfalse
	public bool ReSizeWithLongerSize;
	public bool XtoCenter = true;
	public bool YtoCenter;

	private float defaultX;
	private float defaultY;
	/// <summary>
	/// The starting x and y are captured once, so every ReSize scales from those values.
	/// </summary>
	private bool settedDefault = false;

	void Awake () {
		if(guiTexture.texture != null)
		{
			ReSize();
		}
	}

	private void SetPixelInset(){
		if(guiTexture.texture == null)
			return;
		Rect pix = guiTexture.pixelInset;
		pix.width = (float)guiTexture.texture.width;
		pix.height = (float)guiTexture.texture.height;
		if(XtoCenter){
			pix.x = pix.width / (-2.0f);
			defaultX = pix.x;
		}
		if(YtoCenter){
			pix.y = pix.height/(-2.0f);
			defaultY = pix.y;
		}
		guiTexture.pixelInset = pix;
	}

	public void ReSize () {
		// The inset is filled from the texture only when both its width and height are still 0.
		if(guiTexture.pixelInset.width == 0 && guiTexture.pixelInset.height == 0)
			SetPixelInset();
		if(!settedDefault){
			defaultX = guiTexture.pixelInset.x;
			defaultY = guiTexture.pixelInset.y;
			settedDefault = true;
		}
		float range = GetRange(ReSizeWithLongerSize);

		Rect pix = new Rect(defaultX*range, defaultY*range, guiTexture.pixelInset.width*range, guiTexture.pixelInset.height*range);
		guiTexture.pixelInset = pix;
	}

	/// <summary>
	/// Height over 480; when the flag is set, the larger of that and width over 800. At 1280x720
	/// that gives 1.6 with the flag and 1.5 without it.
	/// </summary>
	public static float GetRange(bool resizeWithLongerSize){
		float range = ((float)Screen.height)/480.0f;
		if(resizeWithLongerSize){
			if(((float)Screen.width)/800.0f > range){
				range = ((float)Screen.width)/800.0f;
			}
		}
		return range;
	}
}
