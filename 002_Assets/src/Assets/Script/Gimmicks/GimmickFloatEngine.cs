/*
 * Keeps a lazily created singleton that pairs wheels with the floor they rest on. Each LateUpdate,
 * it shifts the wheel's parent, or the wheel itself, by how far the floor moved since the previous
 * frame. Capture records the floor position at that moment, so the first offset is zero. A pair is
 * dropped by Release or when either object is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 浮き床（FloatFollower）に乗った車輪を覚え、床が動いた分だけその乗り物を一緒に動かす
/// </summary>
public class GimmickFloatEngine : MonoBehaviour {
	private static GimmickFloatEngine instance;
	
	private class Captured {
		public GameObject wheel;
		public GameObject floor;
		public Vector3 lastFloorPosition;
	}
	private List<Captured> captured = new List<Captured>();
	
	public static GimmickFloatEngine Instance() {
		if (instance == null) {
			GameObject go = new GameObject("GimmickFloatEngine");
			instance = go.AddComponent<GimmickFloatEngine>();
		}
		return instance;
	}
	
	public bool IsContains(GameObject wheel, GameObject floor) {
		return captured.Exists(c => c.wheel == wheel && c.floor == floor);
	}
	
	public void Capture(GameObject wheel, GameObject floor) {
		if (IsContains(wheel, floor)) {
			return;
		}
		Captured c = new Captured();
		c.wheel = wheel;
		c.floor = floor;
		c.lastFloorPosition = floor.transform.position;
		captured.Add(c);
	}
	
	public void Release(GameObject wheel, GameObject floor) {
		captured.RemoveAll(c => c.wheel == wheel && c.floor == floor);
	}
	
	void LateUpdate() {
		// Pairs whose wheel or floor has been destroyed are removed before use, since Unity's null
		// comparison is true for destroyed objects.
		captured.RemoveAll(c => c.wheel == null || c.floor == null);
		HashSet<Transform> moved = new HashSet<Transform>();
		foreach (Captured c in captured) {
			Vector3 offset = c.floor.transform.position - c.lastFloorPosition;
			c.lastFloorPosition = c.floor.transform.position;
			Transform body = c.wheel.transform.parent != null ? c.wheel.transform.parent : c.wheel.transform;
			// A body with two wheels captured on moving floors is shifted only once per frame, by
			// the first pair reached.
			if (offset != Vector3.zero && !moved.Contains(body)) {
				body.position += offset;
				moved.Add(body);
			}
		}
	}
	
	void OnDestroy() {
		if (instance == this) {
			instance = null;
		}
	}
}
