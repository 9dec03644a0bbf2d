/*
 * Shows the lower half of the material's texture at full width.
 */
using UnityEngine;

public class Banner : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
		renderer.material.mainTextureOffset = new Vector2 (0.0f, 0.0f);
		renderer.material.mainTextureScale  = new Vector2 (1.0f, 0.5f);
	}
}
