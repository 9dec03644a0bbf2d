/*
 * Shows or hides every object tagged Help by toggling its GUITexture. On show, it gives the object
 * named HelpTexture one of two help images in the device language, alternating between calls.
 */
using UnityEngine;

/***************************************************
description  hide help(no vehicle notification) or show 
***************************************************/
public class HelpManager : MonoBehaviour
{
	private GameObject[] helpObjects;
	
	/// <summary>
	/// Finds the tagged objects once and caches them, so objects tagged after the first call are
	/// not picked up.
	/// </summary>
	private void GetHelpObjects()
	{
		if(helpObjects != null)
		{
			return;
		}
		
		helpObjects = GameObject.FindGameObjectsWithTag("Help");
	}
	
	private int counter = 0;
	public void  ShowHelp()
	{
			GetHelpObjects();
			
			string language = string.Empty;
			// Only Android asks the Java locale; the ISO3 code jpn selects Japanese, and any other
			// code selects English.
			if(Application.platform == RuntimePlatform.Android) {
				AndroidJavaClass ajc = new AndroidJavaClass("java/util/Locale");
				AndroidJavaObject jo = ajc.CallStatic<AndroidJavaObject>("getDefault");
				string lang = jo.Call<string>("getISO3Language");
				
				if(lang == "jpn")
					language = "Japanese";
				else
					language = "English";
			}
			
			for(int i = 0; i < helpObjects.Length; i++)
			{
				
				helpObjects[i].guiTexture.enabled = true;
				if(helpObjects[i].name.CompareTo("HelpTexture") == 0)
				{
					Object tex;
					// counter % 2 picks image 0 or 1, e.g. counter 0 loads TextureHelp0_Japanese
					// and the next call loads TextureHelp1_Japanese. A missing localized texture
					// falls back to the English one.
					tex = Resources.Load("Textures/Helps/TextureHelp" + counter % 2 + "_" + language); 
					if(tex != null) {
						helpObjects[i].guiTexture.texture = Resources.Load("Textures/Helps/TextureHelp" + counter % 2 + "_" + language) as Texture;
					}
					else {
						helpObjects[i].guiTexture.texture = Resources.Load("Textures/Helps/TextureHelp" + counter % 2 + "_English") as Texture;
					}
					counter++;
				}
			}
	}
	
	public void  HideHelp()
	{
		GetHelpObjects();
		
		for(int i = 0; i < helpObjects.Length; i++)
		{
			
			helpObjects[i].guiTexture.enabled = false;
		}
	}
}
