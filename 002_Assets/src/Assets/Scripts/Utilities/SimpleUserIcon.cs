/*
 * Puts a user's icon texture on the renderer of this object's SimpleSprite. Initialize stores the
 * id and starts a coroutine that polls once per frame until a texture is available.
 */
using UnityEngine;
using System.Collections;

public class SimpleUserIcon : MonoBehaviour {
	private SimpleSprite MainSprite{get;set;}
	private string PlaygieID{get;set;}
	private bool IsReady{get;set;}
	private bool IsInitialized{get;set;}
	// Use this for initialization
	void Awake () {
		MainSprite = gameObject.GetComponent<SimpleSprite>();
		PlaygieID = string.Empty;
		IsReady = false;
		IsInitialized = false;
	}
	
	public void Initialize (string playgieId) {
		PlaygieID = playgieId;
		StartCoroutine(IconFetchWork());
	}

	/// <summary>
	/// Waits one frame first. In the collaboration grand prix, the matching id gets a bundled
	/// resource image instead of a fetched icon; otherwise it polls checkIcon each frame and only
	/// assigns the texture once one is obtained.
	/// </summary>
	IEnumerator IconFetchWork() {
		yield return 0;
		Texture2D texture = null;
		while (texture == null) {
			if(AppManager.isCollaboGP()){
				if(PlaygieID == AppManager.getTalbetoIdCollaboGP().ToString()){
					string filename = DataManager.GetConstData("collaboGPIcon");
					TextAsset ta = Resources.Load("Grandprix/" + filename) as TextAsset;
					texture = Helper.TextureFromByte(ta, TextureFormat.ARGB32, false);
					break;
				}
			}
			if (PlaygieController.checkIcon(PlaygieID)) {
				texture = PlaygieController.getIconTexture(PlaygieID);
				break;
			}
			yield return null;
		}
		if (texture != null) {
			MainSprite.GetComponent<Renderer>().material.mainTexture = texture;
		}
	    yield break;
	}

}
