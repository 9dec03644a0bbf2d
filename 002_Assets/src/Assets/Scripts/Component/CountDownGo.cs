/*
 * Pulses and fades in a countdown graphic with sound unless muted, then starts the game and
 * removes the countdown screens.
 */
using UnityEngine;

public class CountDownGo : MonoBehaviour
{
	public float delay = 0;
	public float stayTime = 1.0f;
	private bool completed = false;
	
	void Start()
	{
		iTween.ScaleTo(this.gameObject, iTween.Hash(
			"x", (0.05f),"y", (0.05f), "time", 0.2f, "delay", delay, "looptype", "pingpong", "easetype", "spring", "oncomplete", "Complete", "onstart", "OnStart"));

		iTween.FadeTo(this.gameObject, iTween.Hash(
			"alpha", (1.0f), "time", 0.5f, "delay", delay, "looptype", "none", "easetype", "linear"));
	}
	
	private void OnStart()
	{
		if(!Status.isMute)
			audio.Play();
	}
	
	private void Complete()
	{
		// Guard against repeated calls from the looping scale tween, so the game starts only once.
		if(completed)
			return;
		completed = true;
		// Removal waits stayTime seconds, while StartGame runs immediately.
		Destroy(GameObject.Find("CountDown"), stayTime);
		Destroy(GameObject.Find("Opening"), stayTime);
		GameObject.Find("GameUI").GetComponent<GameUIManager>().StartGame();
	}
}
