/*
 * Two tweens for a hint panel. SlideIn eases the object to x 0 when it wakes; SlideOut eases it to
 * x, then destroys every object tagged Dialog.
 */
using UnityEngine;

public class ExtraStageHintSlideIn : MonoBehaviour
{
	public float time = 0.5f;
	
	void Awake()
	{
		iTween.MoveTo(gameObject, iTween.Hash(
			"x", (0.0f),"time", time,"easetype", "easeOutCirc"));
	}
}
public class ExtraStageHintSlideOut : MonoBehaviour
{
	public float x = -2.0f;
	public float time = 0.5f;
	
	void Start()
	{
		iTween.MoveTo(gameObject, iTween.Hash(
			"x", (x),"time", time, "easetype", "easeInCirc","oncomplete", "OnComplete"));
	}
	
	void OnComplete()
	{
		GameObject[] go = GameObject.FindGameObjectsWithTag("Dialog");
		for(int i = 0; i< go.Length; i++)
		{
			Destroy(go[i]);
		}
	}
}
