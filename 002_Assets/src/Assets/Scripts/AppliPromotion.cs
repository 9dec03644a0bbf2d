/*
 * At start, shows the full width and lower half of the renderer's texture.
 */
using UnityEngine;

public class AppliPromotion : MonoBehaviour {

	void Start () {
		renderer.material.mainTextureOffset = new Vector2(0,0);
		renderer.material.mainTextureScale = new Vector2(1,0.5f);
	}
}
