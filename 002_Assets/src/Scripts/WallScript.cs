/*
 * Builds a four-vertex quad mesh from the vertices and uvs arrays and paints every vertex with the
 * sprite colour. SetUp must run after the arrays are filled. SetColor later repaints only a mesh
 * whose vertex count still matches the arrays.
 */
using UnityEngine;

/// <summary>
/// 壁(地面の断面)の四角形: vertices[0..3] = 左上, 左下, 右下, 右上 と uvs からメッシュを作る.
/// </summary>
public class WallScript : SpriteRoot
{
	public Vector3[] vertices = new Vector3[4];
	public Vector2[] uvs = new Vector2[4];

	/// <summary>
	/// The two triangles 0-3-1 and 3-2-1 share the diagonal from vertex 1 to vertex 3, which splits
	/// the quad in two.
	/// </summary>
	private static readonly int[] TRIANGLES = new int[] { 0, 3, 1, 3, 2, 1 };

	public void SetUp()
	{
		MeshFilter filter = GetComponent<MeshFilter>();
		if (filter == null) {
			filter = gameObject.AddComponent<MeshFilter>();
		}
		Mesh mesh = filter.mesh;
		if (mesh == null) {
			mesh = new Mesh();
			filter.mesh = mesh;
		}
		mesh.Clear();
		mesh.vertices = vertices;
		mesh.uv = uvs;
		Color[] colors = new Color[vertices.Length];
		for (int i = 0; i < colors.Length; i++) {
			colors[i] = color;
		}
		mesh.colors = colors;
		mesh.triangles = TRIANGLES;
		mesh.RecalculateBounds();
	}

	public override void SetColor(Color c)
	{
		base.SetColor(c);
		MeshFilter filter = GetComponent<MeshFilter>();
		if (filter != null && filter.mesh != null && filter.mesh.vertexCount == vertices.Length) {
			Color[] colors = new Color[vertices.Length];
			for (int i = 0; i < colors.Length; i++) {
				colors[i] = c;
			}
			filter.mesh.colors = colors;
		}
	}
}
