/*
 * Greys out a button by swapping in disableTexture and replacing its ActionController action with
 * "dummy".
 */
using UnityEngine;

public class OneClickButton : MonoBehaviour {
	
	public Texture2D disableTexture;
	
	public void Disable()
	{
		gameObject.renderer.material.mainTexture = disableTexture;
		gameObject.GetComponent<ActionController>().actionName = "dummy";
	}
}
