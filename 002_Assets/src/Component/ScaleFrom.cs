/*
 * At start, springs the object's x and y scale from scale back to its current scale over time,
 * after delay.
 */
using UnityEngine;

public class ScaleFrom : MonoBehaviour {
	public float scale = 0.9f;
	public float time = 0.1f;
	public float delay = 0f;
	// Use this for initialization
	void Start () {
		iTween.ScaleFrom(gameObject,iTween.Hash(
			"x",scale,"y",scale,"time",time,"delay",delay,"easetype","spring"));
	}
}
