/*
 * Clones each emitter prefab at Awake under this object's parent, switched off, and stores the
 * clone back in its array slot, so all later calls act on the instances. ETYPE gives the slot
 * numbers. SetParticleStatus switches emission, and when it switches on with a positive lifeTime
 * from the clone's ParticleEmitterController, a coroutine switches emission off again after that
 * many seconds. The other methods move the emitters or their live particles, or hand out the
 * clones.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ParticleController : MonoBehaviour {
	// particleEmitters の番号
	public static class ETYPE {
		public const int LAUNCH = 0;
		public const int SUPER = 1;
	}

	public ParticleEmitter[] particleEmitters = null;
	private Transform thisTransform = null;

	void Awake(){
		thisTransform = transform;

		// Needs a non-null particleEmitters array and a parent transform, because the clones are
		// placed at the parent's position.
		for(int i = 0;i < particleEmitters.Length;i++){
			ParticleEmitter particleEmitter = Instantiate(particleEmitters[i],thisTransform.parent.position,Quaternion.identity) as ParticleEmitter;
			particleEmitter.transform.parent = thisTransform.parent;
			particleEmitter.emit = false;
			particleEmitters[i] = particleEmitter;
		}
	}

	public void SetParticleStatus(int index, bool status) {
		particleEmitters[index].emit = status;
		// Effectの消去
		float lifeTime = particleEmitters[index].GetComponent<ParticleEmitterController>().lifeTime;
		if(status && lifeTime > 0){
			// Each enabling call starts its own timer, so an earlier timer still running will also
			// switch emission off when it expires.
			StartCoroutine(DelayExecution(index, false, lifeTime));
		}
	}

	public void SetAllParticleStatus(bool status) {
		for(int i=0; i<particleEmitters.Length; i++)
			SetParticleStatus(i, status);
	}

	public void SetParticleEmitterPosition(int index, Vector3 position){
		particleEmitters[index].transform.position = position;
	}

	public void SetAllParticleEmitterPosition(Vector3 position){
		for(int i=0; i<particleEmitters.Length; i++)
			SetParticleEmitterPosition(i, position);
	}

	public void SetParticlePosition(int index, Vector3 position) {
		// With no live particles the method returns without doing anything.
		if(particleEmitters[index].particleCount == 0)
			return;

		Particle[] particles = particleEmitters[index].particles;
		for(int i=0; i<particles.Length; i++)
			particles[i].position = position;
		// The edited array is assigned back so that the emitter takes on the new positions.
		particleEmitters[index].particles = particles;
	}

	public ParticleEmitter GetParticleEmitter(int index){
		return particleEmitters[index];
	}
	
	public ParticleEmitter[] GetParticleEmitters(){
		return particleEmitters;
	}
	
	private IEnumerator DelayExecution(int index, bool status, float lifeTime){
		yield return new WaitForSeconds (lifeTime);
		particleEmitters[index].emit = status;
	}
}
