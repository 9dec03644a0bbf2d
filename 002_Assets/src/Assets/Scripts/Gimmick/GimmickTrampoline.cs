/*
 * Gives a bounce pad that launches a player or rival vehicle upward once per landing. It then
 * plays a squash animation on its own quad mesh. Start builds a unit quad whose top edge the
 * animation reshapes. OnTriggerEnter checks the vehicle, sets its velocity and jump count, and
 * starts the animation coroutine unless one is already running. Update removes the pad once it
 * falls far enough behind the camera.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 跳ねるギミック
/// </summary>
public class GimmickTrampoline : MonoBehaviour
{
    public float power = 32.0f;
    private GameManager gameManager;
    private GameCamera gameCamera;
    private Transform thisTransform;
    private SoundController soundController;
    /// <summary>
    /// Heights for the quad's top edge, one per unpaused frame. The last entry, 0.5, matches the
    /// rest height, so the pad ends where it began. Every entry must stay at or above zero, or the
    /// y &gt;= 0 test in AfterEffect would stop finding the top vertices.
    /// </summary>
    private float[] animationTable = new float[] { 0.5f, 0.2f, 0.6f, 1.0f, 0.5f, 1.0f, 0.5f, 1.0f, 0.7f, 0.5f, 0.3f, 0.4f, 0.5f };
    private bool launched;

    // Use this for initialization
    void Start()
    {
        gameManager = FindObjectOfType(typeof(GameManager)) as GameManager;
		gameCamera = gameManager.GetCamera();
		soundController = GetComponentInChildren<SoundController>();
		thisTransform = transform;

        // 頂点バッファの初期化
        // 0　1
        // 2　3
        List<Vector3> vertices = new List<Vector3>(0);
        List<Vector2> uvs = new List<Vector2>(0);		

        // Vertices 0 and 2 form the top edge at y = 0.5, and 1 and 3 the bottom at y = -0.5.
        vertices.Add(new Vector3(0.5f, 0.5f, 0.0f));
        vertices.Add(new Vector3(0.5f, -0.5f, 0.0f));
        vertices.Add(new Vector3(-0.5f, 0.5f, 0.0f));
        vertices.Add(new Vector3(-0.5f, -0.5f, 0.0f));
        uvs.Add(new Vector2(1.0f, 0.0f));
        uvs.Add(new Vector2(1.0f, 1.0f));
        uvs.Add(new Vector2(0.0f, 0.0f));
        uvs.Add(new Vector2(0.0f, 1.0f));

        int[] indices = new int[] { 0, 1, 2, 3 };

        MeshFilter meshFilter = GetComponent<MeshFilter>();
        Mesh mesh = new Mesh();
		mesh.vertices = vertices.ToArray();
		mesh.uv = uvs.ToArray();

		mesh.SetTriangleStrip(indices, 0);
		mesh.RecalculateNormals();

        meshFilter.sharedMesh = mesh;

        launched = false;
    }

    void Update()
    {
        // カメラから遠すぎる場合はオブジェクトを削除する
        if (thisTransform.position.x < gameCamera.transform.position.x - gameCamera.GetWidth() - 5.0f)
        {
            Destroy(gameObject);
        }
    }

    // Collider が何かに衝突したときに呼ばれます
    void OnTriggerEnter(Collider col)
    {
        if (!col.CompareTag("Player") && !col.CompareTag("Rival")) {
            return;
        }

		// Assumes the tagged collider carries a CollisionDetector pointing at its vehicle.
		Vehicle vehicle = col.gameObject.GetComponent<CollisionDetector>().parentVehicle;

        if (vehicle.IsMiss())
        {
            return;
        }
        // ジャンプ台にぶつかったときだけジャンプカウント数がリセットされる
        if (vehicle.GetJumpCount() == -1)
        {
            return;
        }

        vehicle.ResetJumpCount();
        vehicle.SetJumpCount(-1);
		// Horizontal speed is set to the vehicle's minimum speed limit and vertical speed to
		// power, replacing whatever velocity it had.
		vehicle.rigidbody.velocity = new Vector3(vehicle.minimumVelocityLimitProperty, power, 0);
		

        if (col.CompareTag("Player")) {
            soundController.PlaySound(0, false);
		}
		// A bounce during a running animation still launches the vehicle but doesn't start a
		// second coroutine.
		if (launched) {
			return;
		}
        StartCoroutine(AfterEffect());
    }

    /// <summary>
    /// 跳ねたときの変形アニメーション
    /// </summary>
    private IEnumerator AfterEffect()
    {
        launched = true;
        // インデックスカウント
        int index = 0;

        MeshFilter meshFilter = GetComponent<MeshFilter>();

        while (true)
        {
            if (!gameManager.IsPaused()) {
                // 頂点バッファの取得
                Mesh mesh = meshFilter.sharedMesh;

                // Index starts at 0 and is advanced before use. Frames therefore read entries 1
                // through 12 and then 0, and the loop stops after that thirteenth frame.
                index = ++index % animationTable.Length;
                float offset = animationTable[index];

                Vector3[] vertices = new Vector3[mesh.vertexCount];
                for (int i = 0; i < mesh.vertexCount; i++) {
                    vertices[i] = mesh.vertices[i];
                    // Only the top edge moves; the bottom stays at -0.5.
                    if (mesh.vertices[i].y >= 0)
                    {
                        vertices[i].y = offset;
                    }
                }

                // 再割当(必須)
                mesh.vertices = vertices;
                meshFilter.sharedMesh = mesh;

                if (index == 0)
                {
                    break;
                }
            }
            // While the game is paused the frame is skipped, so the animation waits rather than
            // advancing.
            yield return null;
        }
        launched = false;
    }
}
