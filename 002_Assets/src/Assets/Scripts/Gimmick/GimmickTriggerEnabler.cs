/*
 * Keeps a group of child objects hidden and without collision until the player touches this
 * object's trigger. It then shows and enables them. Start finds the leftmost and rightmost
 * children by their bounds and hides the group. OnTriggerEnter reveals it once and, if chosen,
 * starts a timed destroy. Update destroys the group once its far edge leaves the camera's view on
 * the chosen side.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// トリガー発動式アクティブ化/非アクティブ化ギミックスクリプト
/// </summary>
public class GimmickTriggerEnabler : MonoBehaviour {

	public enum BOUNDS {
		COLLIDER_BOUNDS,
		RENDERER_BOUNDS,
	}

	public BOUNDS boundsMethod;

	public bool destroyWhenDisappearsToLeft;
	public bool destroyWhenDisappearsToRight;

	/// <summary>
	/// Added to the cached edge before it is compared with the camera limits in Update.
	/// </summary>
	public float offset;

	public bool destroyWhenExpired;
	public float expiredTimer = 10.0f;

	private GameManager gameManager;
	private GameCamera gameCamera;
	private Transform thisTransform;

	private Transform maxTransform;
	private Transform minTransform;
	private Vector3 maxPosition;
	private Vector3 minPosition;
	private Bounds maxBounds;
	private Bounds minBounds;

	private bool launched;

	// Use this for initialization
	void Start () {
		gameManager = FindObjectOfType(typeof(GameManager)) as GameManager;
		gameCamera = gameManager.GetCamera();

		launched = false;

		thisTransform = transform;

		// Only direct children are compared. Each one's bounds come from the first collider or
		// renderer found beneath it, depending on boundsMethod.
		foreach (Transform childTransform in thisTransform) {
			Bounds bounds = new Bounds();
			Bounds maxTempBounds = new Bounds();
			Bounds minTempBounds = new Bounds();

			switch (boundsMethod) {
			case BOUNDS.COLLIDER_BOUNDS:
				// ローカルスケールのセットから、自分のバウンズを取得する
				bounds = childTransform.GetComponentInChildren<Collider>().bounds;
				if (maxTransform != null) {
					maxTempBounds = maxTransform.gameObject.GetComponentInChildren<Collider>().bounds;
				}
				if (minTransform != null) {
					minTempBounds = minTransform.gameObject.GetComponentInChildren<Collider>().bounds;
				}
				break;
			case BOUNDS.RENDERER_BOUNDS:
				// ローカルスケールのセットから、自分のバウンズを取得する
				bounds = childTransform.GetComponentInChildren<Renderer>().bounds;
				if (maxTransform != null) {
					maxTempBounds = maxTransform.gameObject.GetComponentInChildren<Renderer>().bounds;
				}
				if (minTransform != null) {
					minTempBounds = minTransform.gameObject.GetComponentInChildren<Renderer>().bounds;
				}
				break;
			}

			// 左端の座標とローカルスケール物を足した値と、右端の座標と自分のローカルスケール物を足した値を計算する
			if (maxTransform == null || maxTempBounds.extents.x + maxTransform.position.x < bounds.extents.x + childTransform.position.x) {
				maxTransform = childTransform;
				maxPosition = childTransform.position;
				maxBounds = bounds;
			}

			// Likewise, the child with the smallest left edge, position.x minus half the width,
			// becomes min.
			if (minTransform == null || minTransform.position.x - minTempBounds.extents.x > childTransform.position.x - bounds.extents.x) {
				minTransform = childTransform;
				minPosition = childTransform.position;
				minBounds = bounds;
			}
		}

		Renderer[] rendererList = thisTransform.gameObject.GetComponentsInChildren<Renderer>();
		foreach (Renderer renderer in rendererList) {
			renderer.enabled = false;
		}


		// 当たり判定を無効にする
		Rigidbody[] rigidbodyList = thisTransform.gameObject.GetComponentsInChildren<Rigidbody>();
		// When rigidbodies exist, only their collision detection is turned off. Otherwise each
		// child is deactivated, which leaves this object and its own trigger active.
		if (rigidbodyList.Length > 0) {
			foreach (Rigidbody rigidbody in rigidbodyList) {
				rigidbody.detectCollisions = false;
			}
		}
		else {
			foreach (Transform childTransform in thisTransform) {
				childTransform.gameObject.SetActiveRecursively(false);
			}
		}
	}

	void Update () {

		if (!launched) {
			return;
		}

		// With timed destruction chosen, the coroutine alone removes the object and the distance
		// checks are skipped.
		if (destroyWhenExpired) {
			return;
		}

		if (destroyWhenDisappearsToLeft) {
			// カメラから遠すぎる場合はオブジェクトを削除する
			if (maxPosition.x + maxBounds.extents.x + offset < gameCamera.transform.position.x - gameCamera.GetWidth()) {
				Destroy(gameObject);
			}
		}
		
		if (destroyWhenDisappearsToRight) {
			// カメラから遠すぎる場合はオブジェクトを削除する
			if (minPosition.x - minBounds.extents.x + offset > gameCamera.transform.position.x + gameCamera.GetWidth()) {
				Destroy(gameObject);
			}
		}
	}

	// Collider が何かに衝突したときに呼ばれます
	void OnTriggerEnter(Collider col) {
		// Reveals the group only on the first player contact.
		if (launched) {
			return;
		}

		if (!col.CompareTag("Player")) {
			return;
		}

		launched = true;

		// 自分にトリガーをかけると子に反応するので、この処理を噛ませる
		Rigidbody[] rigidbodyList = thisTransform.gameObject.GetComponentsInChildren<Rigidbody>();
		if (rigidbodyList.Length > 0) {
			foreach (Rigidbody rigidbody in rigidbodyList) {
				rigidbody.detectCollisions = true;
			}
		}
		else {
			// Reactivates the children deactivated in Start.
			gameObject.SetActiveRecursively(true);
		}

		// 描画も有効にする
		Renderer[] rendererList = thisTransform.gameObject.GetComponentsInChildren<Renderer>();
		foreach (Renderer renderer in rendererList) {
			renderer.enabled = true;
		}

		if (destroyWhenExpired)
		{
			StartCoroutine(AfterEffect());
		}
	}

	/// <summary>
	/// 一定時間たったら破棄
	/// </summary>
	private IEnumerator AfterEffect()
	{
		// Measured in game time from the moment of launch.
		float timer = Time.time + expiredTimer;
		while (Time.time < timer) {
			yield return null;
		}

		Destroy(gameObject);
	}

}
