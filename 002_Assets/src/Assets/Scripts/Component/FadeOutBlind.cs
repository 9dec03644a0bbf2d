/*
 * Fades the object to transparent and destroys it, but only once a caller invokes iTweenAnimation.
 */
using UnityEngine;

public class FadeOutBlind : MonoBehaviour
{
	public float time = 0.5f;
	
	public void iTweenAnimation()
	{
		iTween.FadeTo(gameObject, iTween.Hash(
			"alpha", 0.0f,"time", time, "looptype", "none", "easetype", "easeOutCirc","oncomplete", "OnComplete"));
	}
	
	void OnComplete()
	{
		Destroy(gameObject);
	}
}
