/*
 * Runs a bird hazard that flies left and turns back right near the left quarter of the screen.
 * Throughout, it steers vertically toward a height 10 units above the player. Start hides it,
 * makes each collider's object damaging, and disables those colliders. Ignite, called from outside
 * after Start, shows it and starts movement and a lifetime coroutine. FixedUpdate applies the turn
 * and homing to velocity and moves by it, and the coroutine destroys the bird after activeTimer
 * seconds or sooner once it leaves the right side after turning.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 方向転換する鳥
/// </summary>
public class GimmickTurnBird : MonoBehaviour
{
	public Vector3 velocity = new Vector3(-40.0f, 0.0f, 0.0f);
	public Vector3 turnAcceleration = new Vector3(80.0f, 0.0f, 0.0f);
	public float activeTimer = 10.0f;

	public float limitAcceleration = 80.0f;
	public float hormingVelocity = 100.0f;
	public float limitHorming = 20.0f;

	private GameManager gameManager;
	private GameCamera gameCamera;
	private Transform thisTransform;
	private Animation thisAnimation;
	private SoundController soundController;
	private float turnViewPos;
	private bool turned;
	private bool launched;

	// Use this for initialization
	void Start()
	{
		gameManager = FindObjectOfType(typeof(GameManager)) as GameManager;
		gameCamera = gameManager.GetCamera();

		// 生成用SEを流す
		soundController = GetComponentInChildren<SoundController>();
		soundController.PlaySound(0, true);

		// 自分のTransform参照（高速化のためのキャッシュ）
		thisTransform = transform;
		// Faces the bird backward for its leftward flight. After the turn it rotates back to
		// identity.
		thisTransform.rotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);

		// アニメーションコンポーネント
		thisAnimation = gameObject.GetComponent<Animation>();
		thisAnimation.Stop();

		// 折り返す場所を直接指定する
		turnViewPos = gameCamera.camera.pixelWidth * (1.0f / 4.0f);
		turned = false;
		launched = false;

		Collider[] colliderList = GetComponentsInChildren<Collider>();
		foreach (Collider collider in colliderList) {
			collider.gameObject.AddComponent<GimmickDamage>();
			collider.enabled = false;
		}

		Renderer[] rendererList = GetComponentsInChildren<Renderer>();
		foreach (Renderer renderer in rendererList) {
			renderer.enabled = false;
		}
	}


	/// <summary>
	/// 着火
	/// </summary>
	public void Ignite()
	{
		launched = true;

		// Relies on Start having already run, since thisAnimation is only set there.
		Collider[] colliderList = GetComponentsInChildren<Collider>();
		foreach (Collider collider in colliderList) {
			collider.enabled = true;
		}
		
		Renderer[] rendererList = GetComponentsInChildren<Renderer>();
		foreach (Renderer renderer in rendererList) {
			renderer.enabled = true;
		}

		// アニメーションを再生する
		thisAnimation.Play();
		// コルーチン
		StartCoroutine(AfterEffect());
	}



	void FixedUpdate()
	{
		if (!launched) {
			return;
		}
		
		if (turned) {
			// 進行方向に応じた回転をする
			if (velocity.x <  limitAcceleration) {
				velocity += turnAcceleration * Time.fixedDeltaTime;
			}

			// Turns at up to 180 degrees per second, so the half turn takes about one second.
			thisTransform.rotation = Quaternion.RotateTowards(thisTransform.rotation, Quaternion.identity, Time.fixedDeltaTime * 180.0f);

		} else {
			// 折り返す場所に到達したか判定する
			Vector3 screenPoint = gameCamera.camera.WorldToScreenPoint(thisTransform.position);
			if (turnViewPos >= screenPoint.x) {
				turned = true;
			}
		}
		
		// Above the target height, downward pull stops once vertical speed reaches -limitHorming.
		// Below it, upward pull has no cap. Exactly at the target, neither applies.
		if (gameManager.GetPlayer().transform.position.y + 10.0f < thisTransform.position.y) {
			if (-limitHorming < velocity.y) {
				velocity += Vector3.down * hormingVelocity * Time.fixedDeltaTime;
			}
		}
		else if(thisTransform.position.y < gameManager.GetPlayer().transform.position.y + 10.0f) {
			velocity += Vector3.up * hormingVelocity * Time.fixedDeltaTime;
		}
		
		//　速度で移動
		thisTransform.position += velocity * Time.fixedDeltaTime;
	}

	/// <summary>
	/// 一定時間たったら破棄
	/// </summary>
	/// <returns>The effect.</returns>
	private IEnumerator AfterEffect()
	{
		float timer = Time.time + activeTimer;
		
		while (Time.time < timer) {
			if (turned) {
				// Early exit only after turning, once the bird is more than one camera width plus
				// 5 units right of the camera.
				if (thisTransform.position.x > gameCamera.transform.position.x + gameCamera.GetWidth() + 5.0f) {
					Destroy(gameObject);
					break;
				}
			}
			yield return null;
		}
		
		//The Destroy takes the variable and destroys the whole game object
		Destroy(gameObject);
	}
}
