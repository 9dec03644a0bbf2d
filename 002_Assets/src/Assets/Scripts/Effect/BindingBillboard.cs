/*
 * Same flipbook as AnimationBillboard, but it follows target's position plus offset; with no
 * target the position stays put and the animation still runs.
 */
using UnityEngine;

public class BindingBillboard : AnimationBillboard {
	public GameObject target = null;
	void Start () {
		init();
	}

	void Update () {
		if(target != null){
			transform.position = target.transform.position+offset;
		}
		anim();
	}
}
