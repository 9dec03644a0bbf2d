/*
 * Spawns a hidden turn bird at this emitter's position and launches it with this emitter's
 * settings when the player enters the trigger, then removes itself.
 */
using UnityEngine;

/// <summary>
/// 方向転換する鳥（エミッター）
/// </summary>
public class GimmickTurnBirdEmitter : MonoBehaviour
{
    public GameObject target;
	public Vector3 velocity = new Vector3(-40.0f, 0.0f, 0.0f);
	public Vector3 turnAcceleration = new Vector3(80.0f, 0.0f, 0.0f);
	public float activeTimer = 10.0f;
	
	public float limitAcceleration = 80.0f;
	public float hormingVelocity = 100.0f;
	public float limitHorming = 20.0f;

    public float scale = 5.0f;
    private Transform thisTransform;
    private bool launched;

	// Use this for initialization
	void Start()
	{
        thisTransform = transform;
        launched = false;
        // Replaces the prefab reference with the live instance. Parenting it to the emitter's
        // parent keeps it alive after the emitter is destroyed.
        target = Instantiate(target, this.transform.position, Quaternion.identity) as GameObject;
        target.transform.parent = thisTransform.parent;
	}


	// Collider が何かに衝突したときに呼ばれます
	void OnTriggerEnter(Collider col)
    {
        // Destroy takes effect only after the frame, so further trigger events can still arrive.
        // This flag keeps the bird from being configured or ignited twice.
        if (launched)
        {
            return;
        }

		if (!col.CompareTag("Player")) {
			return;
		}

		launched = true;

        target.transform.localScale = Vector3.one * scale;
        GimmickTurnBird gimmickTurnBird = target.GetComponent<GimmickTurnBird>();
        // Copies every tuning value onto the bird before Ignite so its movement uses the emitter's
        // settings.
        gimmickTurnBird.velocity = velocity;
        gimmickTurnBird.turnAcceleration = turnAcceleration;
        gimmickTurnBird.activeTimer = activeTimer;
        gimmickTurnBird.limitAcceleration = limitAcceleration;
        gimmickTurnBird.hormingVelocity = hormingVelocity;
        gimmickTurnBird.limitHorming = limitHorming;
        gimmickTurnBird.Ignite();
        Destroy(gameObject);
    }
}
