/*
 * Pages its own transform horizontally. On release, a drag longer than flickRate of the screen
 * width steps pageXID, which is clamped to 0..pageXMax. Every frame, x eases toward that page's
 * position. Page positions come from panelXList offsets, falling back to panelXDiff steps past the
 * end of the list, all measured from the x read at Start.
 */
using UnityEngine;

/// <summary>
/// 横フリックでページ（パネル）を切り替える。pageXID が現在のページ、pageXMax が最後のページ。
/// 同じオブジェクトの FlickPanelManager の panelXList（無ければ panelXDiff 間隔）の位置へ移動する。
/// </summary>
public class Flick : MonoBehaviour {
	public int pageXID = 0;
	public int pageXMax = 0;
	/// <summary>ページを送るのに必要なドラッグ量（画面幅に対する割合）</summary>
	public float flickRate = 0.1f;
	/// <summary>目標位置へ近づく速さ</summary>
	public float speed = 8.0f;
	
	private FlickPanelManager panelManager;
	private bool dragging;
	private float dragStartX;
	private float baseX;
	
	void Start() {
		panelManager = GetComponent<FlickPanelManager>();
		baseX = transform.localPosition.x;
	}
	
	private float PageX(int page) {
		if (panelManager == null) {
			return baseX;
		}
		if (page < panelManager.panelXList.Count) {
			return baseX - panelManager.panelXList[page];
		}
		return baseX - panelManager.panelXDiff * page;
	}
	
	void Update() {
		if (Input.GetMouseButtonDown(0)) {
			dragging = true;
			dragStartX = Input.mousePosition.x;
		}
		if (dragging && Input.GetMouseButtonUp(0)) {
			dragging = false;
			float moved = (Input.mousePosition.x - dragStartX) / Screen.width;
			// Example: screen width 1000 and a drag from 600 to 450 gives -0.15, past -0.1, so the
			// page advances; dragging left moves forward.
			if (moved < -flickRate) {
				pageXID++;
			} else if (moved > flickRate) {
				pageXID--;
			}
		}
		pageXID = Mathf.Clamp(pageXID, 0, Mathf.Max(0, pageXMax));
		
		Vector3 pos = transform.localPosition;
		// Lerping by speed times deltaTime closes a share of the gap each frame; speed 8 at 60 fps
		// covers about 13 percent per frame.
		pos.x = Mathf.Lerp(pos.x, PageX(pageXID), Mathf.Clamp01(speed * Time.deltaTime));
		transform.localPosition = pos;
	}
}
