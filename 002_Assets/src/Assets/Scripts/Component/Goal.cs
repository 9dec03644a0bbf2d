/*
 * Pulses the object's scale toward 0.05 and back while fading it in, and stops the course music.
 * The complete callback pauses the tween and destroys the object two seconds later, and that
 * destruction asks the game UI to show the result.
 */
using UnityEngine;

public class Goal : MonoBehaviour
{
	void Start()
	{
		iTween.ScaleTo(gameObject, iTween.Hash(
			"x", (0.05f),"y", (0.05f),"time", 0.2f, "looptype", "pingpong", "easetype", "spring", "oncomplete", "complete"));

		iTween.FadeTo(gameObject, iTween.Hash(
			"alpha", 1.0f, "time", 0.5f, "looptype", "none", "easetype", "linear"));

		GameObject courseBGM = GameObject.Find("CourseBGM");
		if(courseBGM != null)
			courseBGM.GetComponent<BGMPlayer>().StopBGM();
	}
	
	void complete()
	{
		iTween.Pause(gameObject);
		Destroy(gameObject, 2.0f);
	}
	
	void OnDestroy()
	{
		GameObject gameUI = GameObject.Find("GameUI");
		if(gameUI != null)
			gameUI.GetComponent<GameUIManager>().ShowResult();
	}
}
