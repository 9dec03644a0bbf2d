/*
 * At wake-up, loads guiTextureName through ResourceManager into this GUITexture unless there is
 * none, it already has a texture, or the name is empty.
 */
using UnityEngine;

public class AttachedGUITexture : MonoBehaviour
{
	public string guiTextureName;
	private GUITexture thisGUITexture;
	
	void Awake () {
		thisGUITexture = guiTexture;
		if (thisGUITexture == null) {
			return;
		}
		if (thisGUITexture.texture != null) {
			return;
		}
		if (guiTextureName == string.Empty) {
			return;
		}
		thisGUITexture.texture = ResourceManager.GetResource(guiTextureName) as Texture;
	}
}
