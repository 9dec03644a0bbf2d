/*
 * Draws a single quad as a runtime mesh whose vertex colors show the block's state. Each state
 * method only picks a colour. Both colour and vertex changes rebuild the whole mesh through
 * UpdateMesh, which adds a MeshFilter if none exists.
 */
using UnityEngine;

/// <summary>
/// コースエディタのマップ上のブロック ("mapblock{layer}_{id}"): 四角形の頂点と選択状態の色.
/// </summary>
public class MapBlockController : MonoBehaviour
{
	public Color normalColor = Color.white;
	public Color selectedColor = Color.red;
	public Color activeColor = Color.yellow;
	public Color negativeColor = Color.gray;

	private Vector3[] vertex = new Vector3[4];
	/// <summary>
	/// Two triangles, 0-1-2 and 0-2-3, so the four corners must be given in order around the quad.
	/// </summary>
	private static readonly int[] TRIANGLES = new int[] { 0, 1, 2, 0, 2, 3 };
	private Color color = Color.white;

	public void selected()
	{
		SetColor(selectedColor);
	}

	public void unselected()
	{
		SetColor(normalColor);
	}

	public void setActive()
	{
		SetColor(activeColor);
	}

	public void setNegative()
	{
		SetColor(negativeColor);
	}

	public void setPosition(Vector3 pos)
	{
		transform.position = pos;
	}

	public void setVertex(Vector3[] vec)
	{
		// Copies at most four points; with a shorter array, the remaining corners keep their
		// previous positions.
		for (int i = 0; i < vertex.Length && i < vec.Length; i++) {
			vertex[i] = vec[i];
		}
		UpdateMesh();
	}

	private void SetColor(Color c)
	{
		color = c;
		UpdateMesh();
	}

	private void UpdateMesh()
	{
		MeshFilter filter = GetComponent<MeshFilter>();
		if (filter == null) {
			filter = gameObject.AddComponent<MeshFilter>();
		}
		Mesh mesh = filter.mesh;
		mesh.Clear();
		mesh.vertices = vertex;
		mesh.colors = new Color[] { color, color, color, color };
		mesh.triangles = TRIANGLES;
		mesh.RecalculateBounds();
	}
}
