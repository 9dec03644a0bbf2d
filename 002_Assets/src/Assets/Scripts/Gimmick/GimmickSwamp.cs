/*
 * A swamp area slows bikes whose object names start with PlayerBike or RivalBike and attaches a
 * short-lived particle effect to each one that enters, renewing the effect's lifetime while the
 * bike stays inside. For the player bike, a looping sound starts on contact, and the AfterEffect
 * coroutine stops it once contact has gone unrefreshed for 0.1 seconds; the two share the timer
 * and swampSoundPlaying fields. Start rebuilds the UVs so the texture tiles with world size.
 * Update destroys the object once it falls far enough behind the camera.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// スワンプギミックのスクリプト
/// </summary>
public class GimmickSwamp : MonoBehaviour
{
    public GameObject effect;

    /// <summary>
    /// Each stay call multiplies this by fixedDeltaTime and pushes along negative x, so a 0.02 s
    /// step gives a force of 2000.
    /// </summary>
    public float friction = 100000.0f;
    private SoundController soundController;
    private GameManager gameManager;
    private GameCamera gameCamera;
    private Transform thisTransform;
    private Collider thisCollider;
    private bool swampSoundPlaying;
    /// <summary>
    /// Absolute Time.time deadline, pushed 0.1 s ahead on every player stay call and polled by
    /// AfterEffect.
    /// </summary>
    private float timer;


    // Use this for initialization
    void Start()
    {
        gameManager = FindObjectOfType(typeof(GameManager)) as GameManager;
		gameCamera = gameManager.GetCamera();
		soundController = GetComponentInChildren<SoundController>();
        thisTransform = transform;
        thisCollider = collider;
        swampSoundPlaying = false;

        InitSkin();
    }

    void Update()
    {
        // カメラから遠すぎる場合はオブジェクトを削除する
        if (thisTransform.position.x < gameCamera.transform.position.x - gameCamera.GetWidth() - thisCollider.bounds.size.x)
        {
            // Removed once its x lies further left of the camera than the camera width plus its
            // own collider width.
            Destroy(gameObject);
        }
    }

    // Collider が何かに衝突したときに呼ばれます
    void OnTriggerEnter(Collider col)
    {
        if (!col.gameObject.name.StartsWith("PlayerBike") && !col.gameObject.name.StartsWith("RivalBike")) {
            return;
        }

        Vehicle vehicle = col.GetComponent<CollisionDetector>().parentVehicle;

        // The effect is parented to the vehicle so it follows it. It is stored on the vehicle so
        // OnTriggerStay can renew it.
        vehicle.additionalEffect = Instantiate(effect, vehicle.transform.position, Quaternion.identity) as GameObject;
        vehicle.additionalEffect.transform.parent = vehicle.transform;
        ParticleEmitterController peController = vehicle.additionalEffect.GetComponent<ParticleEmitterController>();
        // The lifetime is 0.1 s and the destroy timer starts, so the effect fades out unless stay
        // calls keep renewing it.
        peController.SetLifeTime(0.1f);
		peController.IgniteDestroyTimer();
    }

    void OnTriggerStay(Collider col)
    {
        if (!col.gameObject.name.StartsWith("PlayerBike") && !col.gameObject.name.StartsWith("RivalBike")) {
			return;
		}

		Vehicle vehicle = col.GetComponent<CollisionDetector>().parentVehicle;

        // Vehicles in a miss state get no drag and no effect renewal.
        if (vehicle.IsMiss())
        {
            return;
        }

        col.rigidbody.AddForce(-friction * Time.fixedDeltaTime, 0, 0);

		if (vehicle != null) {
			ParticleEmitterController peController = vehicle.additionalEffect.GetComponent<ParticleEmitterController>();
			if (peController != null) {
				peController.SetLifeTime(0.1f);
			}
		}

		// Rival bikes stop here, so only the player bike drives the sound.
		if (!col.gameObject.name.StartsWith("PlayerBike")) {
			return;
		}
        // 当たっている間は常にカウントダウンを延長する
        timer = Time.time + 0.1f;

        // The flag keeps to one sound start and one coroutine per continuous contact.
        if (swampSoundPlaying)
        {
            return;
        }

        swampSoundPlaying = true;
        soundController.PlaySound(0, true);
        StartCoroutine(AfterEffect());
    }

	private IEnumerator AfterEffect() {

        if (!swampSoundPlaying)
        {
            yield break;
        }

        // ギミックが呼出されなくなってから0.1秒たっていなければコルーチンを継続する
        while (Time.time < timer)
        {
            yield return null;
        }

        // 音を止める
        soundController.StopSound();

        // Clearing the flag lets the next contact start the sound again.
        swampSoundPlaying = false;

    }

    /// <summary>
    /// スキンを初期化する
    /// </summary>
    private void InitSkin()
    {

        // テクスチャ情報を取得
        Texture texture = renderer.sharedMaterial.mainTexture;

        float width = texture.width;
        float height = texture.height;
        float velocity = 0.1f;
        float defaultValue = 5;

        MeshFilter meshFilter = GetComponent<MeshFilter>();
        float scaleX = meshFilter.transform.lossyScale.x;
        float scaleZ = meshFilter.transform.lossyScale.z;

        List<Vector3> vertices = new List<Vector3>(meshFilter.sharedMesh.vertices);
        List<Vector2> uvs = new List<Vector2>(meshFilter.sharedMesh.uv);
        List<int> triangles = new List<int>(meshFilter.sharedMesh.triangles);

        // メッシュデータを変更
        for (int i = 0; i < meshFilter.sharedMesh.vertexCount; i++)
        {
            // The +5 offset puts u = 0 at x = -5. With scale 1 and a 100-pixel-wide texture, x = 5
            // gives 10 / 10 = 1.
            float u = (vertices[i].x + defaultValue) * scaleX / (width * velocity);
            float v = (vertices[i].z + defaultValue) * scaleZ / (height * velocity);

            uvs[i] = new Vector2(u, v);
        }

        // Writing through mesh rather than sharedMesh edits this object's own mesh instance.
        // Vertices are set before triangles so the indices refer to existing vertices.
        meshFilter.mesh.Clear();
        meshFilter.mesh.vertices = vertices.ToArray();
        meshFilter.mesh.uv = uvs.ToArray();
        meshFilter.mesh.SetTriangles(triangles.ToArray(), 0);
        meshFilter.mesh.RecalculateNormals();

    }
}
