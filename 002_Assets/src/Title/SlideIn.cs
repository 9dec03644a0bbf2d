/*
 * After delay seconds, moves the object from (x, y) to where it sits, either on Start or on each
 * OnEnable, as timing selects.
 */
using UnityEngine;

public class SlideIn : MonoBehaviour
{
	public float x = 0.0f;
	public float y = 0.3f;
	public float time = 0.2f;
	public float delay = 5.0f;
	public TIMING timing = TIMING.START;
	
	void Start()
	{
		if(timing == TIMING.START)
		{
			iTweenAnimation();
		}
	}
	void OnEnable()
	{
		if(timing == TIMING.ONENABLE)
		{
			iTweenAnimation();
		}
	}
	
	void iTweenAnimation()
	{
		iTween.MoveFrom(gameObject, iTween.Hash(
			"x", (x), "y", (y), "time", time, "delay", (delay), "easetype", "easeOutCirc"));
	}
}
