/*
 * Each frame, turns a mouse or touch press into a raycast from the camera and runs every enabled
 * ButtonAction on the hit object. The actions run either on press or on a release over the same
 * object. While input is ignored or keys are locked, the remembered press is dropped, so a later
 * release triggers nothing.
 */
using UnityEngine;

/// <summary>
/// カメラに付き、タッチされたボタン（コライダー）の ButtonAction を実行する。
/// fastInput: 押した瞬間に実行する。false なら押して離した同じボタンで実行する。
/// ignoreInput: 入力を受け付けない（スライド中など）。
/// </summary>
public class GOButtonManager : MonoBehaviour {
	public bool fastInput = false;
	public bool ignoreInput = false;
	public float rayDistance = 1000f;
	
	private GameObject pressed;
	
	void Update() {
		if (ignoreInput || Status.isKeyLock) {
			pressed = null;
			return;
		}
		if (Input.GetMouseButtonDown(0)) {
			pressed = HitButton(Input.mousePosition);
			if (fastInput && pressed != null) {
				Execute(pressed);
				pressed = null;
			}
		}
		if (Input.GetMouseButtonUp(0)) {
			// A release counts only if the ray hits the very object that was pressed; sliding off
			// the button cancels it.
			if (pressed != null && HitButton(Input.mousePosition) == pressed) {
				Execute(pressed);
			}
			pressed = null;
		}
	}
	
	private GameObject HitButton(Vector3 screenPos) {
		// Falls back to the main camera when none is attached, and the raycast hits only the
		// layers that camera renders.
		Camera cam = this.camera != null ? this.camera : Camera.main;
		if (cam == null) {
			return null;
		}
		Vector3 near = cam.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, cam.nearClipPlane));
		Vector3 far = cam.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, cam.farClipPlane));
		RaycastHit hit;
		if (Physics.Raycast(new Ray(near, far - near), out hit, rayDistance, cam.cullingMask)) {
			if (hit.collider.GetComponent<ButtonAction>() != null) {
				return hit.collider.gameObject;
			}
		}
		return null;
	}
	
	private void Execute(GameObject button) {
		ButtonAction[] actions = button.GetComponents<ButtonAction>();
		foreach (ButtonAction a in actions) {
			if (a.enabled) {
				a.action();
			}
		}
	}
}
