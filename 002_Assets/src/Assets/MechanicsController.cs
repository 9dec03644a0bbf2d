/*
 * Builds and removes the sprite pieces of a balance-style mecha. createBalance is a coroutine that
 * creates eight PartsSet objects from the first prefab and adds them to mechaParts. It waits two
 * frames after each one before it sets it up, and it addresses the parts by the fixed indices 0 to
 * 7. For those indices to be right, mechaParts must be empty when it starts. RemoveParts and
 * RemoveWallParts empty the list again, and they differ only in which component's Delete they
 * call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class MechanicsController : MonoBehaviour
{
	IEnumerator createBalance(Mecha mecha)
	{
		
		float posX = mecha.topLeft.x;
		float posY = mecha.topLeft.y;
		float posZ = 0.95f;
		
		mechaParts.Add(GameObject.Instantiate(prefabPartsSets[0], new Vector3(posX, posY, posZ + 0.1f), Quaternion.identity) as GameObject);
		yield return null;	yield return null;
		((SpriteRoot)mechaParts[0].GetComponent<PartsSet>()).SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
		mechaParts[0].GetComponent<PartsSet>().SetParts(0, 83, 0, 8, 8);
		posX += 8;
				
		// The middle piece is 64 narrower than parameters[0]. For example, 100 gives a width of
		// 36, and the next piece starts 36 further right.
		int w = mecha.parameters[0] - 64;
		
		mechaParts.Add(GameObject.Instantiate(prefabPartsSets[0], new Vector3(posX, posY, posZ + 0.1f), Quaternion.identity) as GameObject);
		yield return null;	yield return null;
		((SpriteRoot)mechaParts[1].GetComponent<PartsSet>()).SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
		mechaParts[1].GetComponent<PartsSet>().SetParts(0, 83, 32, 26, w);
		
		posX += w;
		mechaParts.Add(GameObject.Instantiate(prefabPartsSets[0], new Vector3(posX, posY, posZ + 0.1f), Quaternion.identity) as GameObject);
		yield return null;	yield return null;
		((SpriteRoot)mechaParts[2].GetComponent<PartsSet>()).SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
		mechaParts[2].GetComponent<PartsSet>().SetParts(0, 83, 58, 32, 32);
		
		
		
		// The second group of pieces starts parameters[0] left of topRight, so that its span
		// mirrors the left group against the right edge.
		posX = mecha.topRight.x - mecha.parameters[0];
		posY = mecha.topLeft.y;
		
		mechaParts.Add(GameObject.Instantiate(prefabPartsSets[0], new Vector3(posX, posY, posZ + 0.1f), Quaternion.identity) as GameObject);
		yield return null;	yield return null;
		((SpriteRoot)mechaParts[3].GetComponent<PartsSet>()).SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
		mechaParts[3].GetComponent<PartsSet>().SetParts(0, 83, 0, 32, 32);
		posX += 8;
				
		w = mecha.parameters[0] - 64;
		mechaParts.Add(GameObject.Instantiate(prefabPartsSets[0], new Vector3(posX, posY, posZ + 0.1f), Quaternion.identity) as GameObject);
		yield return null;	yield return null;
		((SpriteRoot)mechaParts[4].GetComponent<PartsSet>()).SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
		mechaParts[4].GetComponent<PartsSet>().SetParts(0, 83, 32, 26, w);
		
		posX += w;
		mechaParts.Add(GameObject.Instantiate(prefabPartsSets[0], new Vector3(posX, posY, posZ + 0.1f), Quaternion.identity) as GameObject);
		yield return null;	yield return null;
		((SpriteRoot)mechaParts[5].GetComponent<PartsSet>()).SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
		mechaParts[5].GetComponent<PartsSet>().SetParts(0, 83, 58, 32, 32);
				
		
		
		// The centre bar sits at the horizontal midpoint, 20 below the top edge. It uses a larger
		// z offset than the other pieces.
		posX = (mecha.topLeft.x + mecha.topRight.x) * 0.5f;
		posY = mecha.topLeft.y - 20;
		
		mechaParts.Add(GameObject.Instantiate(prefabPartsSets[0], new Vector3(posX, posY, posZ + 0.2f), Quaternion.identity) as GameObject);
		yield return null;	yield return null;
		// The bar's width is the top span minus parameters[0]. For example, a span of 300 with
		// parameters[0] of 100 gives a width of 200.
		mechaParts[6].GetComponent<PartsSet>().SetParts(0, 82, 0, 14, (int)(mecha.topRight.x - mecha.topLeft.x) - mecha.parameters[0]);
				
		
		mechaParts.Add(GameObject.Instantiate(prefabPartsSets[0], new Vector3(posX, posY, posZ + 0.1f), Quaternion.identity) as GameObject);
		yield return null;	yield return null;
		if (mechaParts[7] != null) {
			mechaParts[7].GetComponent<PartsSet>().SetParts(0, 84);
		}
		
		// parameters[4] is set to 1 only after all eight parts exist.
		mecha.parameters[4] = 1;

		mechaParts[0].transform.parent = this.transform;
		mechaParts[1].transform.parent = this.transform;
		mechaParts[2].transform.parent = this.transform;
		mechaParts[3].transform.parent = this.transform;
		mechaParts[4].transform.parent = this.transform;
		mechaParts[5].transform.parent = this.transform;
		mechaParts[6].transform.parent = this.transform;
		mechaParts[7].transform.parent = this.transform;
			
		// The rect covers the top edge from left to right and is 50 units high.
		rect = new Rect(mecha.topLeft.x, mecha.topLeft.y, (mecha.topRight.x - mecha.topLeft.x), 50);
		
		
		yield return null;
		
	}
	
	/// <summary>
	/// Each null entry is skipped. Clearing the list afterwards lets a later createBalance fill
	/// indices 0 to 7 again.
	/// </summary>
	public void RemoveParts()
	{
		if (mechaParts != null) {
			for (int i=0; i<mechaParts.Count; i++) {
				if (mechaParts[i] != null) {
					mechaParts[i].SetActive (false);
					((SpriteRoot)mechaParts[i].GetComponent<PartsSet>()).Delete();
					DestroyImmediate (mechaParts[i]);
				}
			}
			mechaParts.Clear();
		}
	}
	
	
	/// <summary>
	/// This variant calls WallScript.Delete, so every non-null entry must carry a WallScript
	/// component.
	/// </summary>
	public void RemoveWallParts()
	{
		if (mechaParts != null) {
			for (int i=0; i<mechaParts.Count; i++) {
				if (mechaParts[i] != null) {
					mechaParts[i].SetActive (false);
					mechaParts[i].GetComponent<WallScript>().Delete();
					DestroyImmediate (mechaParts[i]);
				}
			}
			mechaParts.Clear();
		}		
	}
	
}
