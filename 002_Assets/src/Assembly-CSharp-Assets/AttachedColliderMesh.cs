/*
 * At Awake, fills an empty MeshCollider mesh and physics material from ResourceManager.GetResource
 * using the configured names; values already assigned are kept, and a missing collider skips
 * everything.
 */
using UnityEngine;

public class AttachedColliderMesh : MonoBehaviour
{
	public string colliderMeshName;
	public string physicsMaterialName;
	private MeshCollider thisMeshCollider;
	
	void Awake () {
		thisMeshCollider = GetComponent<MeshCollider>();
		if (thisMeshCollider == null) {
			return;
		}
		if (thisMeshCollider.sharedMesh == null && colliderMeshName != string.Empty) {
			thisMeshCollider.sharedMesh = ResourceManager.GetResource(colliderMeshName) as Mesh;
		}
		if (thisMeshCollider.sharedMaterial == null && physicsMaterialName != string.Empty) {
			thisMeshCollider.material = ResourceManager.GetResource(physicsMaterialName) as PhysicMaterial;
		}
	}
}
