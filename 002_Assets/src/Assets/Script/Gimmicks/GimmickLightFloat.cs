/*
 * Replaces a block's child colliders with generated strip meshes that follow their top surface.
 * The colliders are moved to the tmp layer and sampled with downward rays every piece units along
 * x. Each run of consecutive hits becomes one FLOAT_COL collider object on FloorLayer, plus a
 * FREE_FLOAT visual strip when isCustomTextured is set. A missed ray closes the current run, and
 * the original colliders are then disabled.
 */
using System.Collections.Generic;
using UnityEngine;


public class GimmickLightFloat : GimmickBlock {

	public string FloorLayer = "Land";
	public GameObject mesh2;

	private struct PIECE {
		public float x;
		public int height;
	}

	void Start() {
		this.init();
		if (this.isCustomTextured) this.initRender();
		this.initFloat();
	}

	void PushFloat(float x, float y, float z, ref List<Vector3> v, ref List<Vector2> uv, ref List<int> t, ref List<Vector3> v2, ref List<Vector2> uv2, ref List<int> t2) {
		
		if (this.isCustomTextured) {
			Mesh mesh = new Mesh();
			mesh.vertices = v.ToArray();
			mesh.uv = uv.ToArray();
			mesh.subMeshCount = 4;
			mesh.SetTriangleStrip(t.ToArray(), 1);
			mesh.RecalculateNormals();
			mesh.name = "FLOAT";

			GameObject obj2 = Instantiate(this.skinMesh, new Vector3(x, y, z - 0.1f), Quaternion.identity) as GameObject;
			obj2.GetComponent<MeshFilter>().mesh = mesh;
			obj2.name = "FREE_FLOAT";
			obj2.transform.parent = this.transform;
		}
		
		Mesh mesh2 = new Mesh();
		mesh2.vertices = v2.ToArray();
		mesh2.uv = uv2.ToArray();
		mesh2.SetTriangleStrip(t2.ToArray(), 0);
		mesh2.RecalculateNormals();
		mesh2.name = "FLOAT_COL";

		GameObject obj = Instantiate(this.mesh2, new Vector3(x, y, 0), Quaternion.identity) as GameObject;
		obj.GetComponent<MeshCollider>().sharedMesh = mesh2;
		obj.name = "FREE_FLOAT_COL";
		obj.tag = "Ground";
		obj.transform.parent = this.transform;
		obj.layer = LayerMask.NameToLayer(this.FloorLayer);
	}

	protected void initFloat() {
		List<Vector3> v = new List<Vector3>(0);
		List<Vector2> uv = new List<Vector2>(0);
		List<int> t = new List<int>(0);
		List<Vector3> v2 = new List<Vector3>(0);
		List<Vector2> uv2 = new List<Vector2>(0);
		List<int> t2 = new List<int>(0);
		int i = 0;
		int j = 0;

		float minX = Mathf.Infinity;
		float maxX = -Mathf.Infinity;
		float maxY = -Mathf.Infinity;
		float minY = Mathf.Infinity;
		float minZ = Mathf.Infinity;
		float maxZ =  -Mathf.Infinity;

		// Moving the children to tmp lets the rays below hit only these colliders.
		int tmp = LayerMask.NameToLayer("tmp");
		Collider[] colliders = GetComponentsInChildren<Collider>();
		foreach (Collider col in colliders) {
			minX = Mathf.Min(minX, col.bounds.min.x);
			maxX = Mathf.Max(maxX, col.bounds.max.x);
			// One unit above the highest top, so every ray starts above the surface.
			maxY = Mathf.Max(maxY, col.bounds.max.y + 1);
			minY = Mathf.Min(minY, col.bounds.min.y);
			minZ = Mathf.Min(minZ, col.bounds.min.z);
			maxZ = Mathf.Max(maxZ, col.bounds.max.z);
			col.gameObject.layer = tmp;
		}

		// With no child colliders the bounds stay infinite and no mesh is built.
		if (!float.IsInfinity(minX) && !float.IsInfinity(maxX) && !float.IsInfinity(maxY) && !float.IsInfinity(minY)) {

			for (float x = minX; x <= maxX; x += this.piece) {
				
				RaycastHit hit;
				if (Physics.Raycast(new Vector3(x, maxY, (minZ + maxZ) / 2.0f), -Vector3.up, out hit, maxY - minY, 1 << tmp)) {
					
					float y = hit.point.y - minY;
					float y2 = y - (float)(this.floorHeight);

					// Each hit adds a bottom and a top vertex floorHeight apart as consecutive
					// strip indices. u follows world x / 4, so texturing continues across runs. x
					// is stored relative to minX, which PushFloat uses as the object position.
					v.Add(new Vector3(hit.point.x - minX, y2, 0));	uv.Add(new Vector2(hit.point.x / 4.0f, 0.1f));	t.Add(i++);
					v.Add(new Vector3(hit.point.x - minX, y, 0));	uv.Add(new Vector2(hit.point.x / 4.0f, 1.0f));	t.Add(i++);

					// The collider strip is a flat top surface volume units deep, centred on z =
					// 0.
					v2.Add(new Vector3(hit.point.x - minX, y, -this.volume / 2.0f));	uv2.Add(Vector2.zero);	t2.Add(j++);
					v2.Add(new Vector3(hit.point.x - minX, y, this.volume / 2.0f));		uv2.Add(Vector2.zero);	t2.Add(j++);
					

				} else if (v.Count > 0) {

					PushFloat(minX, minY, minZ, ref v, ref uv, ref t, ref v2, ref uv2, ref t2);

					v.Clear();	uv.Clear();	t.Clear();
					v2.Clear();	uv2.Clear();	t2.Clear();
					
					i = 0;
					j = 0;
					// Later runs are placed from the first missed sample. Example: with minX 0 and
					// piece 0.5, a miss at x = 1 closes a run holding samples 0 and 0.5 and moves
					// the origin to 1.
					minX = x;
				}
			}

			if (v.Count > 0) {
				PushFloat(minX, minY, minZ, ref v, ref uv, ref t, ref v2, ref uv2, ref t2);
			}
		}

		foreach (Collider collider in colliders) {
			collider.gameObject.layer = 0;
			collider.enabled = false;
		}
	}
}
