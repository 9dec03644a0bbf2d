/*
 * A flying hazard that stays hidden and harmless until Ignite, then flies along its velocity with
 * a sine bob and removes itself once it falls behind the camera or its active time runs out. Start
 * must have run before Ignite, because Ignite uses the animation Start caches.
 */
using UnityEngine;
using System.Collections;

public class GimmickBird : MonoBehaviour
{
	private	GameManager		gameManager;
	private	GameCamera		gameCamera;
	private Animation		thisAnimation;
	private Transform		thisTransform;
	private	SoundController	soundController;
	private	float			cycleTimer;
	private	float			prevOffset;
	private	bool			launched;
	public float			activeTimer	= 3;
	public Vector3			velocity	= new Vector3(-40, 0, 0);
	public Vector3			acceleration = new Vector3(0,0,0);
	public float			amplitude	= 4;
	public float			cycle		= 1;

    void Start()
	{
		gameManager		= FindObjectOfType( typeof(GameManager) ) as GameManager;
		gameCamera		= gameManager.GetCamera();
		soundController = GetComponentInChildren<SoundController>();
		soundController.PlaySound(0, true);

		thisTransform = transform;
		thisTransform.rotation = Quaternion.Euler(0, 180, 0);
		thisAnimation = gameObject.GetComponent< Animation >();
		thisAnimation.Stop();

		launched = false;

		// Each collider gets a GimmickDamage component now but stays disabled until Ignite.
		Collider[] colliders = GetComponentsInChildren<Collider>();
		foreach(Collider c in colliders) {
			c.gameObject.AddComponent< GimmickDamage >();
			c.enabled = false;
		}

		Renderer[] renderers = GetComponentsInChildren<Renderer>();
		foreach(Renderer r in renderers) {
			r.enabled = false;
		}
	}

	public void	Ignite()
	{
		launched = true;

		Collider[] colliders = GetComponentsInChildren<Collider>();
		foreach(Collider c in colliders) {
			c.enabled = true;
		}
		
		Renderer[] renderers = GetComponentsInChildren<Renderer>();
		foreach(Renderer r in renderers) {
			r.enabled = true;
		}

		thisAnimation.Play();
		StartCoroutine( AfterEffect() );
	}

	void	FixedUpdate()
	{
		if( !launched ) {
			return;
		}

		velocity += acceleration * Time.fixedDeltaTime;
		cycleTimer += Time.fixedDeltaTime;
		// The previous offset is removed before the new one is added, so the bob never drifts;
		// with cycle 1 the period is 2 s, e.g. amplitude 4 gives +4 at 0.5 s and 0 at 1 s.
		thisTransform.position -= Vector3.up * prevOffset;
		float offsetY = Mathf.Sin (cycleTimer * (1/cycle) * 180 * Mathf.Deg2Rad) * amplitude;
		thisTransform.position += Vector3.up * offsetY;
		thisTransform.position += velocity * Time.fixedDeltaTime;
		prevOffset = offsetY;
	}

	IEnumerator AfterEffect()
	{
		float time = Time.time + activeTimer;
		while(Time.time < time) {
			// The bird is removed early once it is more than one camera width plus 5 behind the
			// camera's x; otherwise it is removed after activeTimer seconds.
			if(thisTransform.position.x < gameCamera.transform.position.x - gameCamera.GetWidth()-5f) {
				Destroy(gameObject);	
				break;
			}

			yield return null;
		}
		Destroy(gameObject);
	}
}	// GimmickBird
