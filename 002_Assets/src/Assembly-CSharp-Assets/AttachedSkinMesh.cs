/*
 * At wake-up, loads skinMeshName through ResourceManager as the SkinnedMeshRenderer's shared mesh,
 * unless the renderer is missing, already has a mesh, or the name is empty.
 */
using UnityEngine;

public class AttachedSkinMesh : MonoBehaviour
{
	public string skinMeshName;
	private SkinnedMeshRenderer thisSkinnedMeshRenderer;
	
	void Awake () {
		thisSkinnedMeshRenderer = GetComponent<SkinnedMeshRenderer>();
		if (thisSkinnedMeshRenderer == null) {
			return;
		}
		if (thisSkinnedMeshRenderer.sharedMesh != null) {
			return;
		}
		if (skinMeshName == string.Empty) {
			return;
		}
		thisSkinnedMeshRenderer.sharedMesh = ResourceManager.GetResource(skinMeshName) as Mesh;
	}
}
