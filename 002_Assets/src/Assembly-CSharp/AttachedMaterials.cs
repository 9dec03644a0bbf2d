/*
 * Replaces a renderer's materials with ones loaded from Resources by name, only when some current
 * material is the default diffuse instance.
 */
using UnityEngine;

public class AttachedMaterials : MonoBehaviour {
	
	public string[] materialNames;
	
	Renderer thisRenderer;
	
	void Awake(){
		thisRenderer = GetComponent<Renderer> ();
		if (thisRenderer == null) return;
	
		bool canReplace = thisRenderer.materials.Length > 0;
		foreach (Material material in thisRenderer.materials) {
			// One default material among several makes this false, so replacement goes ahead.
			canReplace &= material.name != "Default-Diffuse (Instance)";
		}
		if (canReplace) return;
		if ((materialNames.Length == 0) || (materialNames.Length != thisRenderer.materials.Length))
						return;
		Material[] materials = new Material[materialNames.Length];
		for (int i=0; i<materialNames.Length; i++) {
			// An empty name aborts before any material is assigned.
			if(materialNames[i] == string.Empty){
				return;
			}
			materials[i] = Resources.Load<Material> (materialNames[i]);
		}
		thisRenderer.sharedMaterials = materials;
		thisRenderer.sharedMaterial = materials[0];
	}	
}
