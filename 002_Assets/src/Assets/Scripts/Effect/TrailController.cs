/*
 * Creates a trail from a prefab under this object's parent when a slot is enabled, and keeps the
 * instance per ETYPE index so that disabling can destroy it.
 */
using UnityEngine;

public class TrailController : MonoBehaviour {
	// trailRenderers の番号
	public static class ETYPE {
		public const int SUPER = 0;
	}

	public TrailRenderer[] trailRenderers = null;
	private TrailRenderer[] trailInstances;
	private Transform thisTransform = null;

	void Awake(){
		thisTransform = transform;
	}

	void Start() {
		// Allocated in Start, so SetTrailStatus must not be called before Start has run.
		trailInstances = new TrailRenderer[trailRenderers.Length];
	}

	public void SetTrailStatus(int index, bool status) {
		if(status) {
			TrailRenderer trailInstance = Instantiate(trailRenderers[index],thisTransform.parent.position,Quaternion.identity) as TrailRenderer;
			trailInstance.transform.parent = thisTransform.parent;
			// Enabling the same index again replaces the stored reference with the new instance.
			trailInstances[index] = trailInstance;
		} else {
			Destroy(trailInstances[index]);
		}
	}
}
