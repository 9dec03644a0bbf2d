/*
 * Builds one child dot per page, centred on this object and spaced by space, and recolours the
 * dots when nowPage changes. pointedPage remembers the page last drawn, so Update touches
 * materials only after a change. InitPointer resets it to -1 to force a redraw.
 */
using UnityEngine;

/// <summary>
/// ページ数分の点を並べ、現在のページ（nowPage）の点を強調する
/// </summary>
public class PagePointer : MonoBehaviour {
	public int pageNum = 0;
	public int nowPage = 0;
	public int pointedPage = -1;
	public GameObject pointPrefab;
	public float space = 0.05f;
	public Color activeColor = Color.white;
	public Color inactiveColor = Color.gray;
	
	private GameObject[] points = new GameObject[0];
	
	public void InitPointer() {
		foreach (GameObject p in points) {
			if (p != null) {
				Destroy(p);
			}
		}
		points = new GameObject[Mathf.Max(0, pageNum)];
		for (int i = 0; i < points.Length; i++) {
			// Without a prefab, a bare object is created; it has no renderer, so it is never
			// coloured.
			points[i] = pointPrefab != null ? Instantiate(pointPrefab) as GameObject : new GameObject();
			points[i].name = "Point" + i;
			points[i].layer = gameObject.layer;
			points[i].transform.parent = transform;
			// Centring example: 3 dots at space 0.05 land at -0.05, 0 and 0.05.
			points[i].transform.localPosition = new Vector3((i - (points.Length - 1) / 2.0f) * space, 0, 0);
		}
		pointedPage = -1;
	}
	
	void Update() {
		if (pointedPage == nowPage) {
			return;
		}
		for (int i = 0; i < points.Length; i++) {
			if (points[i] != null && points[i].renderer != null) {
				points[i].renderer.material.color = (i == nowPage) ? activeColor : inactiveColor;
			}
		}
		pointedPage = nowPage;
	}
}
