/*
 * Relays Unity's collision enter, stay and exit messages from this collider to whichever handlers
 * were assigned to the three delegate fields. A message with no handler assigned is dropped.
 * parentVehicle is only stored here for other code to read.
 */
using UnityEngine;

/// <summary>
/// 乗り物の各コライダーに付き、衝突を乗り物（parentVehicle）の処理へ渡す。
/// ギミックはこれを見て、触れたのがどの乗り物かを知る
/// </summary>
public class CollisionDetector : MonoBehaviour {
	public delegate void OnCollisionEnterDelegate(Collision col);
	public delegate void OnCollisionStayDelegate(Collision col);
	public delegate void OnCollisionExitDelegate(Collision col);
	
	public OnCollisionEnterDelegate CollisionEnterDelegate;
	public OnCollisionStayDelegate CollisionStayDelegate;
	public OnCollisionExitDelegate CollisionExitDelegate;
	public Vehicle parentVehicle;
	
	void OnCollisionEnter(Collision col) {
		if (CollisionEnterDelegate != null) {
			CollisionEnterDelegate(col);
		}
	}
	
	void OnCollisionStay(Collision col) {
		if (CollisionStayDelegate != null) {
			CollisionStayDelegate(col);
		}
	}
	
	void OnCollisionExit(Collision col) {
		if (CollisionExitDelegate != null) {
			CollisionExitDelegate(col);
		}
	}
}
