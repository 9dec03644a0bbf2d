/*
 * Makes a surface that bikes sink into. A bike entering the trigger is snapped to its top and
 * given an attached effect. While the bike stays inside, it is slowed, sinks at a fixed rate and
 * crashes once it is deep enough. Update scrolls the texture while the game is not paused and
 * destroys the object once it is behind the camera's view. Start caches the GameManager, camera
 * and collider that Update and the trigger callbacks use.
 */
using UnityEngine;

public class GimmickQuicksand : MonoBehaviour
{
    private GameManager gameManager;
    private GameCamera gameCamera;
    private Transform thisTransform;
    private Renderer thisRenderer;
    private Collider thisCollider;
    public GameObject effect;
    public float power = 0.5f;
    public float deep = 3.0f;
	
	void Start()
	{
        gameManager = FindObjectOfType(typeof(GameManager)) as GameManager;
        gameCamera = gameManager.GetCamera();
        thisTransform = transform;
        thisRenderer = renderer;
        thisCollider = collider;
	}

    void Update()
    {
        // The object is destroyed once its x is more than one camera width plus its own width to
        // the left of the camera.
        if (thisTransform.position.x < gameCamera.transform.position.x - gameCamera.GetWidth() - thisCollider.bounds.size.x)
        {
            Destroy(this.gameObject);
        }
        else
        {
            if (gameManager.IsPaused())
            {
                return;
            }

            // Reading renderer.material gives this renderer its own material instance, so only
            // this surface scrolls.
            Vector2 uv = thisRenderer.material.GetTextureOffset("_MainTex");
            uv.y -= 0.001f;
            thisRenderer.material.SetTextureOffset("_MainTex", uv);
        }
    }

    void OnTriggerEnter(Collider col)
    {
        // Only bike objects pass this check. Their CollisionDetector names the owning Vehicle.
        if (!col.gameObject.name.StartsWith("PlayerBike") && !col.gameObject.name.StartsWith("RivalBike"))
        {
            return;
        }

        Vehicle vehicle = col.gameObject.GetComponent<CollisionDetector>().parentVehicle;

        vehicle.additionalEffect = Instantiate(effect, vehicle.transform.position, Quaternion.identity) as GameObject;
        vehicle.additionalEffect.transform.parent = vehicle.transform;
        // Snaps the bike to the top of the quicksand bounds and to z = 0.
        vehicle.transform.position = new Vector3(vehicle.transform.position.x, this.thisCollider.bounds.max.y, 0.0f);

        ParticleEmitterController controller = vehicle.additionalEffect.GetComponent<ParticleEmitterController>();
        controller.SetLifeTime(0.1f);
        controller.IgniteDestroyTimer();
    }

    void OnTriggerStay(Collider col)
    {
        if (!col.gameObject.name.StartsWith("PlayerBike") && !col.gameObject.name.StartsWith("RivalBike"))
        {
            return;
        }

        Vehicle vehicle = col.gameObject.GetComponent<CollisionDetector>().parentVehicle;
        // Crash depth example: with the top at y = 2 and deep 3, Miss is called once the bike's
        // collider top reaches y = -1.
        if (vehicle.rigidbody.collider.bounds.max.y <= thisCollider.bounds.max.y - deep)
        {
            vehicle.Miss(MISS.CRASH);
        }
        else
        {
            if (vehicle.additionalEffect == null)
            {
                vehicle.additionalEffect = Instantiate(effect, vehicle.transform.position, Quaternion.identity) as GameObject;
                vehicle.additionalEffect.transform.parent = vehicle.transform;

                ParticleEmitterController controller = vehicle.additionalEffect.GetComponent<ParticleEmitterController>();
                controller.SetLifeTime(0.1f);
                controller.IgniteDestroyTimer();
            }
            else
            {
                // Instead of spawning another effect, the existing effect's lifetime is set to 0.1
                // again on every stay step.
                ParticleEmitterController controller = vehicle.additionalEffect.GetComponent<ParticleEmitterController>();
                controller.SetLifeTime(0.1f);
            }

            vehicle.ResetJumpCount();

            if (vehicle.rigidbody.isKinematic)
            {
                return;
            }

            // Falling speed is replaced by -power rather than limited to it. With the default
            // power, both -10 and -0.1 become -0.5.
            if (vehicle.rigidbody.velocity.y < 0)
            {
                vehicle.rigidbody.velocity = new Vector3(vehicle.rigidbody.velocity.x, -power, vehicle.rigidbody.velocity.z);
            }
            else
            {
                // Rising speed loses a quarter on each physics step: 4 becomes 3, then 2.25.
                vehicle.rigidbody.velocity = new Vector3(vehicle.rigidbody.velocity.x, vehicle.rigidbody.velocity.y * 3.0f / 4.0f, vehicle.rigidbody.velocity.z);
            }
        }
    }
}
