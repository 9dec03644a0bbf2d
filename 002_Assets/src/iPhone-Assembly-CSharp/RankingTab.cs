/*
 * Switches a tab between its active and inactive textures, putting it at z 3 or z 1 to set its
 * drawing order among GUITextures.
 */
using UnityEngine;

public class RankingTab : MonoBehaviour
{
	public Texture activeTexture;
	public Texture deactiveTexture;
	
	public void ToActive()
	{
		this.guiTexture.texture = this.activeTexture;
		
		Vector3 pos = this.transform.localPosition;
		pos.z = 3.0f;
		this.transform.localPosition = pos;
	}
	public void ToDeActive()
	{
		this.guiTexture.texture = this.deactiveTexture;
		
		Vector3 pos = this.transform.localPosition;
		pos.z = 1.0f;
		this.transform.localPosition = pos;
	}
}
