/*
 * Slides the object to y 0.2 while fading it in over half a second after delay. The move's start
 * plays its sound unless muted, and its end destroys the object half a second later.
 */
using UnityEngine;

public class CountDown : MonoBehaviour
{
	public float delay = 0;
	
	void Start()
	{
		iTween.MoveTo(gameObject, iTween.Hash(
			"y", (0.2f),"time", 0.5f, "delay", delay, "looptype", "none", "easetype", "easeOutCubic","oncomplete", "Complete", "onstart", "OnStart"));
		iTween.FadeTo(gameObject, iTween.Hash(
			"alpha", (1.0f), "time", 0.5f, "delay", delay, "looptype", "none", "easetype", "linear"));
	}
	
	private void OnStart()
	{
		if(!Status.isMute)
			audio.Play();
	}
	
	private void Complete()
	{
		Destroy(gameObject, 0.5f);
	}
}
