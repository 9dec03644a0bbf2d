/*
 * Physical collisions and trigger entries both go through Hit. Hit makes the touching vehicle
 * crash only when the collider has the Player or Rival tag and a CollisionDetector whose
 * parentVehicle is set.
 */
using UnityEngine;

/// <summary>
/// ギミック（鳥など）のコライダーに付き、触れたプレイヤー・ライバルの乗り物をミス（衝突）させる
/// </summary>
public class GimmickDamage : MonoBehaviour {
	void OnCollisionEnter(Collision col) {
		Hit(col.collider);
	}
	
	void OnTriggerEnter(Collider col) {
		Hit(col);
	}
	
	private void Hit(Collider col) {
		if (col == null || (!col.CompareTag("Player") && !col.CompareTag("Rival"))) {
			return;
		}
		CollisionDetector detector = col.gameObject.GetComponent<CollisionDetector>();
		if (detector != null && detector.parentVehicle != null) {
			detector.parentVehicle.Miss(MISS.CRASH);
		}
	}
}
