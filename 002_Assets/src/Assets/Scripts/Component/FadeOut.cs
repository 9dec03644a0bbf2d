/*
 * After delay seconds, fades the object to transparent over time seconds, then destroys it.
 */
using UnityEngine;

public class FadeOut : MonoBehaviour
{
	public float delay = 1.5f;
	public float time = 0.5f;
	
	void Start()
	{
		iTween.FadeTo(gameObject, iTween.Hash(
			"alpha", 0.0f,"time", time, "delay", delay, "looptype", "none", "easetype", "easeOutCirc","oncomplete", "OnComplete"));
	}
	
	void OnComplete()
	{
		Destroy(gameObject);
	}
}
