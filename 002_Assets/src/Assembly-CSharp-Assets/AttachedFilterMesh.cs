/*
 * At Awake, loads the named mesh through ResourceManager into an attached MeshFilter, but only if
 * it has no shared mesh yet.
 */
using UnityEngine;

public class AttachedFilterMesh : MonoBehaviour
{
	public string filterMeshName;
	
	private MeshFilter thisMeshFilter;
	
	void Awake () {
		thisMeshFilter = GetComponent<MeshFilter>();
		if (thisMeshFilter == null) {
			return;
		}
		if (thisMeshFilter.sharedMesh != null) {
			return;
		}
		if (filterMeshName == string.Empty) {
			return;
		}
		thisMeshFilter.mesh = ResourceManager.GetResource(filterMeshName) as Mesh;
	}
}
