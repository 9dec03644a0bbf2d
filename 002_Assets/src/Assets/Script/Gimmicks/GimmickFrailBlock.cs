/*
 * Makes rootObject crumble after it is touched by the player, or by a rival when isRivalEnabled is
 * set. A first sound plays for delay seconds. Then particles burst at the block, its collider
 * turns off, and it sinks and fades for the length of a second sound before rootObject is
 * destroyed.
 */
using UnityEngine;
using System.Collections;

public class GimmickFrailBlock : MonoBehaviour {

	public GameObject frailEffect;
	public GameObject rootObject;
	public float delay = 0.1f;
	public bool isRivalEnabled;

	private Transform thisTransform;
	private Renderer thisRenderer;
	private SoundController soundController;
	private bool launched;

	void Start() {

		this.thisTransform = rootObject.transform;
		this.thisRenderer = rootObject.GetComponent<Renderer>();
		this.soundController = GetComponentInChildren<SoundController>();
		// Swaps the prefab reference for a scene instance parented beside the block, not under it,
		// so the instance outlives rootObject; emission stays off until the crumble.
		this.frailEffect = Instantiate(this.frailEffect) as GameObject;
		this.frailEffect.transform.parent = this.thisTransform.parent;
		this.frailEffect.GetComponent<ParticleEmitter>().emit = false;
		this.launched = false;
	}

	void OnCollisionEnter(Collision col) {
		if (this.launched) return;
		if (col.collider.CompareTag("Player") || col.collider.CompareTag("Rival") && this.isRivalEnabled) {
			StartCoroutine(AfterEffect());
		}
	}

	IEnumerator AfterEffect() {
		// Set before any yield so further collisions during the effect are ignored.
		this.launched = true;
		this.soundController.PlaySound(0, false);
		float timer;
		timer = Time.time + this.delay;
		while (Time.time < timer) {
			yield return null;
		}
		this.soundController.StopSound();
		this.frailEffect.GetComponent<ParticleEmitter>().emit = true;
		this.frailEffect.transform.position = this.thisTransform.position;
		this.collider.enabled = false;
		timer = Time.time + this.soundController.PlaySound(1, false);
		Color mainColor = this.thisRenderer.material.GetColor("_Color");
		while (Time.time < timer) {
			this.thisTransform.position += Vector3.down;
			// Starting from alpha 1.0 this gives 0.7, 0.4, 0.1, then clamps to 0 on the fourth
			// frame; PlaySound's return value sets how long the loop runs.
			mainColor.a -= 0.3f;
			if (mainColor.a < 0)
				mainColor.a = 0;
			this.thisRenderer.material.SetColor("_Color", mainColor);
			yield return null;
		}
		Destroy(this.rootObject);
	}
}
