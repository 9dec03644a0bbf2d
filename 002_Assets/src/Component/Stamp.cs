/*
 * Stamps the object in: its scale springs from 1.5 back to its own while it fades in over 0.2
 * seconds. Two seconds after the scale tween ends, the renderer is hidden without destroying the
 * object.
 */
using UnityEngine;
using System.Collections;

public class Stamp : MonoBehaviour
{
	void Start()
	{
		iTween.ScaleFrom(gameObject, iTween.Hash(
			"x", (1.5f),"y", (1.5f), "time", 0.5f, "delay", 0.0f
			, "easetype", "spring"
			, "looptype", "none"
			, "oncomplete", "Complete"));

		iTween.FadeFrom(gameObject, iTween.Hash(
			"alpha", 0.0f,"time", 0.2f, "easetype", "linear"));
	}
	
	private void Complete()
	{
		StartCoroutine(AfterEffect());
	}
	
	private IEnumerator AfterEffect()
	{
		float timer = Time.time + 2.0f;
		while(Time.time < timer)
		{
			yield return null;
		}
		renderer.enabled = false;
	}
}
