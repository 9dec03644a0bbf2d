/*
 * Keeps a lifetime for an emitter object. Once IgniteDestroyTimer is called, it counts that
 * lifetime down only while the GameManager is not paused, then destroys the object.
 */
using UnityEngine;
using System.Collections;

public class ParticleEmitterController : MonoBehaviour {
	public float lifeTime;
	private GameManager gameManager = null;
	private ParticleEmitter emitter;

	void Awake(){
		gameManager = FindObjectOfType(typeof(GameManager)) as GameManager;
		emitter = GetComponent<ParticleEmitter>();
	}
	
	public void SetEmitter(ParticleEmitter e){
		emitter = e;
	}
	
	public ParticleEmitter GetEmitter(){
		return emitter;
	}
	
	public void SetLifeTime(float time){
		lifeTime = time;
	}
	
	public void IgniteDestroyTimer(){
		StartCoroutine(AfterEffect());
	}

	private IEnumerator AfterEffect(){
		while(lifeTime > 0){
			if(!gameManager.IsPaused()){
				// Subtracts fixedDeltaTime once per rendered frame, so the countdown follows frame
				// count: lifeTime 1 with a 0.02 step lasts 50 unpaused frames.
				lifeTime -= Time.fixedDeltaTime;
			}
			yield return null;
		}
		Destroy (gameObject);
	}
}
