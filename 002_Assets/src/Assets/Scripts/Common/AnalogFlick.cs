/*
 * Scrolls its own transform vertically. While the mouse or touch is held, the list follows the
 * pointer, scaled by dragRate, and the speed is recorded. After release, that speed decays by
 * friction each frame. The y position stays between its start height and that height plus the rows
 * that do not fit on one page.
 */
using UnityEngine;

/// <summary>
/// 縦ドラッグでリストをスクロールする。lineLength 行のうち listLengthPerPage 行が見え、1行の高さは oneLineHeight
/// </summary>
public class AnalogFlick : MonoBehaviour {
	public int lineLength = 0;
	public int listLengthPerPage = 10;
	public float oneLineHeight = 1.0f;
	/// <summary>画面1ピクセルあたりの移動量</summary>
	public float dragRate = 0.05f;
	public float friction = 0.9f;
	
	private float startY;
	private bool dragging;
	private float lastMouseY;
	private float velocity;
	
	void Awake() {
		Init();
	}
	
	public void Init() {
		startY = transform.localPosition.y;
		velocity = 0;
		dragging = false;
	}
	
	void Update() {
		if (Input.GetMouseButtonDown(0)) {
			dragging = true;
			lastMouseY = Input.mousePosition.y;
			velocity = 0;
		}
		float move = 0;
		if (dragging) {
			move = (Input.mousePosition.y - lastMouseY) * dragRate;
			lastMouseY = Input.mousePosition.y;
			if (Time.deltaTime > 0) {
				// The speed is recorded in units per second so it can be scaled by deltaTime after
				// release.
				velocity = move / Time.deltaTime;
			}
			if (Input.GetMouseButtonUp(0)) {
				dragging = false;
			}
		} else {
			// Friction is applied per frame, so the length of the glide depends on the frame rate.
			velocity *= friction;
			move = velocity * Time.deltaTime;
		}
		
		// Example: 25 rows, 10 per page and a row height of 1 give a range of 15 above startY;
		// with 8 rows the range is 0 and the list cannot move.
		float maxY = startY + Mathf.Max(0, lineLength - listLengthPerPage) * oneLineHeight;
		Vector3 pos = transform.localPosition;
		pos.y = Mathf.Clamp(pos.y + move, startY, maxY);
		transform.localPosition = pos;
	}
}
