/*
 * Builds one collision mesh holding a wedge for each child transform and crashes any player or
 * rival vehicle that touches it. Each child supplies only its position, scale and rotation. Start
 * merges all the wedges into a single MeshCollider. OnCollisionEnter applies the same crash rule
 * as GimmickNeedle.
 */
using UnityEngine;
using System.Collections.Generic;

public class GimmickNeedleZone : MonoBehaviour
{
	void Start()
	{
        int face_index = 0;
        
        List<Vector3> vertices = new List<Vector3>();
        List<Vector2> uvs = new List<Vector2>();
        List<int> triangles = new List<int>();
        
        // 針生成
        foreach (Transform child in this.transform)
        {
            // Example: a child with scale (0.1, 0.1, 0.1) gives a wedge 1 unit wide and 1 unit
            // high around its localPosition.
            Vector3 pos = child.localPosition;
            Vector3 size = child.localScale;
            Quaternion rotate = child.rotation; // 本来ワールド座標は正しく変換するべきだが…
            
            // There are four triangles, two for each sloped face. The ridge runs along z at y = +5
            // and the base edges lie at x = ±5, y = -5. This is the same wedge GimmickNeedle
            // derives from a cube, with no bottom face or end caps.
            vertices.Add(pos + rotate * new Vector3( 0.0f * size.x,  5.0f * size.y,  5.0f * size.z));
            vertices.Add(pos + rotate * new Vector3(-5.0f * size.x, -5.0f * size.y, -5.0f * size.z));
            vertices.Add(pos + rotate * new Vector3(-5.0f * size.x, -5.0f * size.y,  5.0f * size.z));
            vertices.Add(pos + rotate * new Vector3(-5.0f * size.x, -5.0f * size.y, -5.0f * size.z));

            vertices.Add(pos + rotate * new Vector3( 0.0f * size.x,  5.0f * size.y,  5.0f * size.z));
            vertices.Add(pos + rotate * new Vector3( 0.0f * size.x,  5.0f * size.y, -5.0f * size.z));
            vertices.Add(pos + rotate * new Vector3( 5.0f * size.x, -5.0f * size.y,  5.0f * size.z));
            vertices.Add(pos + rotate * new Vector3( 0.0f * size.x,  5.0f * size.y, -5.0f * size.z));
            
            vertices.Add(pos + rotate * new Vector3( 0.0f * size.x,  5.0f * size.y,  5.0f * size.z));
            vertices.Add(pos + rotate * new Vector3( 0.0f * size.x,  5.0f * size.y, -5.0f * size.z));
            vertices.Add(pos + rotate * new Vector3( 5.0f * size.x, -5.0f * size.y,  5.0f * size.z));
            vertices.Add(pos + rotate * new Vector3( 5.0f * size.x, -5.0f * size.y, -5.0f * size.z));
            
            // All UVs are zero because the mesh is used only for collision.
            uvs.Add(Vector2.zero);
            uvs.Add(Vector2.zero);
            uvs.Add(Vector2.zero);
            uvs.Add(Vector2.zero);
            
            uvs.Add(Vector2.zero);
            uvs.Add(Vector2.zero);
            uvs.Add(Vector2.zero);
            uvs.Add(Vector2.zero);
            
            uvs.Add(Vector2.zero);
            uvs.Add(Vector2.zero);
            uvs.Add(Vector2.zero);
            uvs.Add(Vector2.zero);
            
            // Triangles are plain index triples with no shared vertices, so each triangle uses its
            // own three consecutive entries.
            triangles.Add(face_index++);
            triangles.Add(face_index++);
            triangles.Add(face_index++);
            
            triangles.Add(face_index++);
            triangles.Add(face_index++);
            triangles.Add(face_index++);
            
            triangles.Add(face_index++);
            triangles.Add(face_index++);
            triangles.Add(face_index++);
            
            triangles.Add(face_index++);
            triangles.Add(face_index++);
            triangles.Add(face_index++);
		}
    
        // With no children, both the mesh and the collider are empty.
        Mesh mesh = new Mesh();
    
        // 全面に対して頂点を設定
        mesh.vertices = vertices.ToArray();
        mesh.uv = uvs.ToArray();
        mesh.subMeshCount = 1;
        mesh.SetTriangles(triangles.ToArray(), 0);
        mesh.RecalculateBounds();
        mesh.RecalculateNormals();

        // Only a MeshCollider gets the mesh, and nothing renders it.
        this.gameObject.AddComponent<MeshCollider>().sharedMesh = mesh;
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
