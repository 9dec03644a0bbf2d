/*
 * At Start, scales the GUITexture to its texture size times Screen.height/480, or /640 in
 * iPhoneMode, and optionally centres it. A 1280-high screen in iPhoneMode gives a factor of 2.
 */
using UnityEngine;

public class ReSizeToFullScreen : MonoBehaviour {
	public bool YToCenter;
	public bool iPhoneMode;
	public bool XToCenter = true;
	private float SCREEN_HEIGHT = 480f;

	void Start () {
		if(iPhoneMode == true)
			SCREEN_HEIGHT = 640f;
		float range = Screen.height / SCREEN_HEIGHT;
		float height = guiTexture.texture.height * range;
		float width = guiTexture.texture.width * range;
		float x = guiTexture.pixelInset.x;
		float y = guiTexture.pixelInset.y;
		if(XToCenter){
			x = width / (-2.0f);
		}
		if(YToCenter){
			y = height / (-2.0f);
		}
		guiTexture.pixelInset = new Rect(x,y,width,height);
	}
}
