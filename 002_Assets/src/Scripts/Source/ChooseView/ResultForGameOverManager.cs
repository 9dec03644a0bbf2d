/*
 * Does nothing on creation; each frame it checks the retry-from-plugin PlayerPrefs flag, clears it
 * and switches to the Retry scene.
 */
using UnityEngine;

using JsonFx.Json;

public class ResultForGameOverManager : MonoBehaviour
{
	private static string retryFromPlugin = "retry-from-plugin";
	
	void Awake()
	{
	}
	
	void Update()
	{
		int ret = PlayerPrefs.GetInt(retryFromPlugin, 0);
		if(ret == 1)
		{
			PlayerPrefs.SetInt(retryFromPlugin, 0);
			GameObject.Find("SceneManager").GetComponent<SceneManager>().SwitchScene("Retry");
		}
	}
}
