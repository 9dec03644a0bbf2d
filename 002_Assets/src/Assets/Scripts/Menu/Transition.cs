/*
 * Fades this object's alpha to 0 with iTween in a ping-pong loop and pauses at each end through
 * oncomplete, which counts half-cycles in fadeStep. Start runs the first fade. fadeOut, called by
 * setLoadLevels, resumes the tween for the fade back. isTransitionEnded reports true once two
 * half-cycles are done.
 */
using UnityEngine;
using System.Collections;

public class Transition : MonoBehaviour {
	private int fadeStep;
	private ArrayList nextLevels;
	
	public float fadeTime = 0.2f;
	
	// Use this for initialization
	void Start () {
		fadeStep = 0;
		
		iTween.FadeTo(this.gameObject,iTween.Hash(
			"alpha",0.0f,
			"time",fadeTime,
			"easetype","linear",
			"looptype","pingpong",
			"oncomplete","oncomplete"
			));
	}
	
	// Update is called once per frame
	void Update () {
		if(nextLevels != null && isTransitionEnded()){
		}
	}
	
	public void fadeOut () {
		iTween.Resume(this.gameObject);
	}

	/// <summary>
	/// iTween calls this by the name given under "oncomplete" in Start; each call counts one
	/// finished fade and holds the tween until fadeOut.
	/// </summary>
	private void oncomplete(){
		fadeStep ++;
		iTween.Pause(this.gameObject);
	}
	
	public bool isTransitionEnded(){
		if(fadeStep == 2){
			return true;
		}
		return false;
	}

	public void setLoadLevels(ArrayList levelStrs){
		nextLevels = levelStrs;
		fadeOut();
	}
}
