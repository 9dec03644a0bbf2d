/*
 * Plays the cruise and jump clips on the legacy Animation component until SwitchRagdoll runs.
 * After that, the one-way isRagdoll flag turns both animation calls into no-ops, and the child
 * rigidbodies and colliders move the body instead.
 */
using UnityEngine;

/// <summary>
/// 乗り物に乗っている人形。走行中・ジャンプ中のアニメーションと、ミスしたときのラグドール化
/// </summary>
public class ActiveRagdoll : MonoBehaviour {
	public string cruiseAnimation = "Cruise";
	public string jumpAnimation = "Jump";
	
	private bool isRagdoll = false;
	
	public void AnimationCruise() {
		if (isRagdoll || animation == null) {
			return;
		}
		animation.CrossFade(cruiseAnimation);
	}
	
	public void AnimationJump() {
		if (isRagdoll || animation == null) {
			return;
		}
		// Stopping first ends the crossfaded cruise clip, so the jump plays on its own rather than
		// blending with it.
		animation.Stop();
		animation.Play(jumpAnimation);
	}
	
	public bool IsPlayingCruise() {
		return animation != null && animation.IsPlaying(cruiseAnimation);
	}
	
	/// <summary>アニメーションを止め、体の各部を物理に任せる</summary>
	public void SwitchRagdoll() {
		isRagdoll = true;
		if (animation != null) {
			animation.Stop();
		}
		// Each child body is made non-kinematic so physics moves it, and nothing in this class
		// turns them back.
		Rigidbody[] bodies = GetComponentsInChildren<Rigidbody>();
		foreach (Rigidbody body in bodies) {
			body.isKinematic = false;
			body.detectCollisions = true;
		}
		Collider[] colliders = GetComponentsInChildren<Collider>();
		foreach (Collider c in colliders) {
			c.enabled = true;
		}
	}
}
