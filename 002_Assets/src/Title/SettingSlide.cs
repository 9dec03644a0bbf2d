/*
 * Slides a settings panel to y slideTo, or to slideToDiff under Property.DX_LITE when that is
 * nonzero, using a ping-pong tween, and blocks slider-camera input meanwhile. The first completion
 * unblocks input and pauses the panel there. GoBack resumes the tween so the panel returns, and
 * the second completion destroys it.
 */
using UnityEngine;

public class SettingSlide : MonoBehaviour
{
	public float slideTo;
	public float slideToDiff;
	public float time;
	
	private bool pingpongFlag;
	
	void Start()
	{
		GameObject.Find("SliderCamera").GetComponent<GOButtonManager>().ignoreInput = true;
		if(Property.DX_LITE && slideToDiff != 0.0f)
		{
			slideTo = slideToDiff;
		}
		pingpongFlag = true;
		iTween.MoveTo(gameObject, iTween.Hash(
			"y", slideTo, "time", time, "looptype", "pingpong", "easetype", "easeOutCirc","oncomplete", "OnComplete"));
	}
	
	void OnComplete()
	{
		if(pingpongFlag)
		{
			GameObject.Find("SliderCamera").GetComponent<GOButtonManager>().ignoreInput = false;
			iTween.Pause(this.gameObject);
		}
		else
		{
			Destroy(this.gameObject);
		}
		pingpongFlag = !pingpongFlag;
	}
	
	public void GoBack()
	{
		iTween.Resume(gameObject);
	}
	
	void OnDisable()
	{
		Destroy(gameObject);
	}

}
