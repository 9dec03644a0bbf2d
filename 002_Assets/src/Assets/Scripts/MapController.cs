/*
 * Finds a map block by the layer and index in its name, one frame late, and gives it new vertices.
 * A missing block or component is skipped without error.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// コースエディタのマップ ("Map" オブジェクト): マップ上のブロック "mapblock{layer}_{index}" を動かす.
/// </summary>
public class MapController : MonoBehaviour
{
	// ブロックはこのフレームで作られることがあるので, 次のフレームで頂点を入れる
	public IEnumerator setVertexEx(int layer, int index, Vector3[] vertex)
	{
		yield return null;
		GameObject obj = GameObject.Find("mapblock" + layer + "_" + index);
		if (obj != null) {
			MapBlockController block = obj.GetComponent<MapBlockController>();
			if (block != null) {
				block.setVertex(vertex);
			}
		}
	}
}
