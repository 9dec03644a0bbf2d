/*
 * Builds a wedge-shaped collision mesh from a cube primitive and crashes any player or rival
 * vehicle that hits it. GimmickNeedle gives the wedge to every MeshCollider in its hierarchy. It
 * attaches a NeedleCollisionDetector to each child collider, and that detector forwards collisions
 * to GimmickNeedle.OnCollisionEnter.
 */
using UnityEngine;

internal class NeedleCollisionDetector : MonoBehaviour
{
    public delegate void OnCollisionEnterDelegate(Collision col);
    /// <summary>
    /// This must be set before the first collision. GimmickNeedle.Start assigns it right after
    /// adding the component.
    /// </summary>
    private OnCollisionEnterDelegate onCollisionEnterDelegate;

    public OnCollisionEnterDelegate CollisionEnterDelegate
    {
        set { onCollisionEnterDelegate = value; }
    }

    void OnCollisionEnter(Collision col)
    {
        onCollisionEnterDelegate(col);
    }
}

public class GimmickNeedle : MonoBehaviour
{
	void Start()
	{
        // メッシュを取得
        GameObject cube_ref = GameObject.CreatePrimitive(PrimitiveType.Cube);
        Mesh r_mesh = cube_ref.GetComponent<MeshFilter>().mesh;
    
        Vector3[] cube_vertices = r_mesh.vertices;
        Vector2[] cube_uv = r_mesh.uv;
        for (int index = 0; index < cube_vertices.Length; index++)
        {
            // 元の箱を変形
            cube_vertices[index] *= 10.0f;
            
            // Top vertices are pulled to x = 0, which collapses the top face into a ridge along z.
            // Since 0.5 * 10 is exactly 5, this equality test holds.
            if (cube_vertices[index].y == 5.0f)
            {
                cube_vertices[index].x = 0.0f;
                cube_uv[index].x = 5;
            }
        }
    
        Mesh mesh = new Mesh();
    
        // 全面に対して頂点を設定
        mesh.vertices = cube_vertices;
        mesh.uv = cube_uv;
        mesh.subMeshCount = r_mesh.subMeshCount;

        mesh.SetTriangleStrip(r_mesh.GetTriangleStrip(0), 0);
        mesh.RecalculateBounds();
        mesh.RecalculateNormals();

        // The wedge is given only to MeshColliders, so it shapes collision, not what is drawn.
        MeshCollider[] comp_collider = GetComponentsInChildren<MeshCollider>();
        foreach (MeshCollider collider in comp_collider)
        {
            collider.sharedMesh = mesh;
            // The needle's own collider already receives OnCollisionEnter, so only child colliders
            // need a forwarder.
            if (collider == this.collider)
            {
                continue;
            }

            NeedleCollisionDetector detector = collider.gameObject.AddComponent<NeedleCollisionDetector>();
            detector.CollisionEnterDelegate = this.OnCollisionEnter;
        }

        // The temporary cube is needed only for its mesh data, which is already copied into the
        // arrays.
        GameObject.Destroy(cube_ref);
	}

    void OnCollisionEnter(Collision col)
    {
        if (col.collider.CompareTag("Player") || col.collider.CompareTag("Rival"))
        {
            Vehicle vehicle = col.collider.gameObject.GetComponent<CollisionDetector>().parentVehicle;
            if (vehicle != null)
            {
                vehicle.Miss(MISS.CRASH);
            }
        }
    }
}
