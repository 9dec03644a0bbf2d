/*
 * Clones the assigned prefab as a sibling at start, then on the first Player trigger scales the
 * clone, ignites its GimmickBird component and destroys this emitter.
 */
using UnityEngine;

public class GimmickBirdEmitter : MonoBehaviour
{
	public GameObject	target;
	private Transform	thisTransform;
	private	bool		launched;
	public float		scale = 5;

    void Start()
	{
		thisTransform = transform;
		launched = false;
		
		// Overwrites the prefab reference with the clone, so later code acts on the spawned
		// instance.
		target = Instantiate( target, transform.position, Quaternion.identity ) as GameObject;
		target.transform.parent = thisTransform.parent;
	}
	
	void OnTriggerEnter(Collider col)
	{
		if( launched ) return;
		if( !col.CompareTag("Player") ) return;

		launched = true;
		target.transform.localScale = Vector3.one * scale;
		GimmickBird b = target.GetComponent<GimmickBird>();
		b.Ignite();
		Destroy( gameObject );
	}
}	// GimmickBirdEmitter
