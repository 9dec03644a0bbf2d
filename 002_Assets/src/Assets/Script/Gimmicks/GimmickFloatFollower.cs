/*
 * Hands wheel colliders named WheelFront or WheelRear to the shared GimmickFloatEngine's Capture
 * when they fall onto this trigger over the floor, and passes them to Release when they leave.
 * Enter and stay run the same check, so a wheel that enters while still rising is captured on a
 * later frame once its parent body starts descending.
 */
using UnityEngine;

public class GimmickFloatFollower : MonoBehaviour {
	
	public string FloorLayer;
	public string FollowLayer;
	private GameObject thisGameObject;
	private int floorIndex;

	void Start() {
		this.thisGameObject = gameObject;
		this.floorIndex = LayerMask.NameToLayer(FloorLayer);
	}

	void OnTriggerEnter(Collider col) {
		if (col.name.CompareTo("WheelFront") == 0 || col.name.CompareTo("WheelRear") == 0) {
			if (!GimmickFloatEngine.Instance().IsContains(col.gameObject, thisGameObject)) {
				if (col.transform.parent.rigidbody){
					if (col.transform.parent.rigidbody.velocity.y < 0) {
						RaycastHit hit;
						Vector3 point = new Vector3(col.transform.position.x + col.bounds.size.x / 2, col.bounds.min.y + 0.1f, col.transform.position.z);
						// The ray starts half a wheel width right of the wheel's centre and 0.1
						// above its bottom. It reaches twice the wheel height, so 2 units for a
						// 1-unit-tall wheel, and only FloorLayer colliders count.
						if (Physics.Raycast(point, -Vector3.up, out hit, col.bounds.size.y*2, 1<<floorIndex)) {
							GimmickFloatEngine.Instance().Capture(col.gameObject, thisGameObject);
						}
					}
				}
			}
		}
	}
	
	void OnTriggerStay(Collider col) {
		if (col.name.CompareTo("WheelFront") == 0 || col.name.CompareTo("WheelRear") == 0) {
			if (!GimmickFloatEngine.Instance().IsContains(col.gameObject, thisGameObject)) {
				if (col.transform.parent.rigidbody){
					if (col.transform.parent.rigidbody.velocity.y < 0) {
						RaycastHit hit;
						Vector3 point = new Vector3(col.transform.position.x + col.bounds.size.x / 2, col.bounds.min.y + 0.1f, col.transform.position.z);
						if (Physics.Raycast(point, -Vector3.up, out hit, col.bounds.size.y*2, 1<<floorIndex)) {
							GimmickFloatEngine.Instance().Capture(col.gameObject, thisGameObject);
						}
					}
				}
			}
		}
	}

	void OnTriggerExit(Collider col) {
		if (col.name.CompareTo("WheelFront") == 0 || col.name.CompareTo("WheelRear") == 0) {
			// Runs without the IsContains check used on entry.
			GimmickFloatEngine.Instance().Release(col.gameObject, thisGameObject);
		}
	}
}
