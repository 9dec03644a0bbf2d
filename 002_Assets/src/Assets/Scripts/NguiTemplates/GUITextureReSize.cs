/*
 * Remembers the GUITexture's starting pixel inset and rescales it from that copy at Awake and
 * every 60 frames, so screen-size changes are followed without the scale building up.
 */
using UnityEngine;

public class GUITextureReSize : MonoBehaviour {

	private Rect defaultRect;
	void Awake () {
		defaultRect = guiTexture.pixelInset;
		ReSize();
	}

	void Update () {
		// 60フレームに一回
		if(Time.frameCount % 60 == 0){
			ReSize();
		}
	}

	private void ReSize () {
		float range = GUITextureManager.GetRange(true);
		guiTexture.pixelInset = new Rect(defaultRect.x*range, defaultRect.y*range, defaultRect.width*range, defaultRect.height*range);
	}
}
