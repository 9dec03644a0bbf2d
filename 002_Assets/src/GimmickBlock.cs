/*
 * Dresses a course block at startup. init reads the skin texture size and zoom. initRender copies
 * the skin materials onto child renderers and rewrites each child mesh so its UVs come from world
 * position, optionally stretching it down and adding edge shadow strips. initBlock raycasts along
 * the top of the colliders to add front strata as child "BLOCK" meshes. init must run first,
 * because both others rely on courseDefinition and the texture values it sets.
 */
using UnityEngine;
using System.Collections.Generic;

public class GimmickBlock : MonoBehaviour
{
	public	GameObject	skinMesh;
	public	GameObject	colliderMesh;
	public	bool		isCustomTextured = true;
	public	bool		isGroundFront	= true;
	public	bool		isShadowEnabled	= true;
	public	float		piece			= 1;
	public	float		volume			= 4;	// collider volume
	public	float		edgeHeight		= 1;
	public	bool		isStratum;
	protected CourseDefinition courseDefinition;

	protected float		floorHeight = 3.2f;
	protected float		texWidth;
	protected float		texHeight;
	protected float		texZoom		= 0.1f;
	protected float		heightPerMeter = 0.1f;

    void Start()
    {
		init();
		if(isCustomTextured) {
			initRender();
			initBlock();
		}
    }

	protected void	init()
	{
		courseDefinition = FindObjectOfType( typeof(CourseDefinition) ) as CourseDefinition;
		GameObject m = Instantiate(skinMesh, Vector3.zero, Quaternion.identity) as GameObject;
		MeshRenderer r = m.GetComponent<MeshRenderer>();
		Texture tex = r.sharedMaterial.mainTexture;
		Destroy(m);

		// A 128×128 texture is given fixed dimensions of 180 by 100; any other size is used as is.
		if( tex.width == 128 && tex.height == 128 ) {
			texWidth = 180;
			texHeight = 100;
		}
		else {
			texWidth = tex.width;
			texHeight = tex.height;
		}


		texZoom = courseDefinition.texZoom;
	}

	protected virtual void initRender()
	{
		// A temporary copy of the skin prefab supplies the materials and is destroyed right after.
		GameObject skin = Instantiate(skinMesh, Vector3.zero, Quaternion.identity) as GameObject;
		MeshRenderer skinRenderer = skin.GetComponent<MeshRenderer>();

		// copy materials from original
		if( skinRenderer != null && skinRenderer.sharedMaterials[0] != null ) {
			// override materials into children renderer
			MeshRenderer[] renderers = GetComponentsInChildren<MeshRenderer>();
			skinRenderer.sharedMaterials = skinRenderer.sharedMaterials;
			foreach(MeshRenderer r in renderers) {
				r.sharedMaterials = skinRenderer.sharedMaterials;
			}
		}
		Destroy(skin);

		MeshFilter[] rs = GetComponentsInChildren<MeshFilter>();
		foreach(MeshFilter r in rs) {
			float posx = r.transform.position.x;
			float posy = r.transform.position.y;
			float ratex = r.transform.lossyScale.x;
			float ratey = r.transform.lossyScale.y;

			// The mesh is cloned and assigned back, so edits stay on this renderer instead of the
			// shared asset.
			Mesh m = Instantiate( r.sharedMesh ) as Mesh;
			r.sharedMesh = m;

			List<Vector3> vertices = new List<Vector3>(m.vertices);
			List<Vector2> uvs = new List<Vector2>(m.uv);
			List<int> triangles = new List<int>(m.triangles);
			List<int> tmpt = new List<int>(0);
			List<int> tmpl =  new List<int>(0);
			List<int> tmpr =  new List<int>(0);
			int world = vertices.Count;

			// Only the original vertices are visited; shadow vertices are appended past
			// m.vertexCount.
			for(int i = 0; i < m.vertexCount; ++i ) {
				/////////////////////////////////////////
				//	stratum: moving first line below
				/////////////////////////////////////////
				if( isStratum ) {
					if( vertices[i].y == -0.5f  ) {
						// Moves bottom-face vertices so the world bottom lands at
						// courseDefinition.bottom times heightPerMeter: with y 10, scale 4 and
						// bottom 20, the bottom at 8 shifts from local -0.5 to -2, i.e. world 2.
						// Once moved, such vertices no longer equal -0.5, so the bottom shadow
						// test below skips them unless the shift was zero.
						vertices[i] += new Vector3(0, -((posy-ratey/2.0f) - courseDefinition.bottom*heightPerMeter)/ratey, 0);
					}
				}

				/////////////////////////////////////////
				//	Shadows at edge
				/////////////////////////////////////////
				Vector2	uv = new Vector2((vertices[i].x*ratex + posx) / (texWidth*texZoom), (vertices[i].y*ratey + posy - courseDefinition.bottom) / (texHeight*texZoom));
				// UVs come from world position divided by the tile size, so the texture lines up
				// across blocks: texWidth 180 at zoom 0.1 repeats every 18 units, and v is
				// measured from courseDefinition.bottom.
				uvs[i] = uv;

				// Shadows apply only to 24-vertex meshes and only to vertices whose normal points
				// straight along -z. Edge vertices at x -0.5 or +0.5 each add a pair reaching 3
				// world units inward, and bottom vertices add a pair reaching 3.2 up, all offset
				// 0.05 along -z. Side strips take v from the vertex height over (over - bottom);
				// bottom strips reuse the face's u.
				if(isShadowEnabled && m.vertexCount == 24 && m.normals[i].z < 0 && m.normals[i].z == -1 ) {
				if( vertices[i].x == -0.5f ) {
					// shadow at left
					vertices.Add( vertices[i] + new Vector3(3/ratex, 0, -0.05f) );
					vertices.Add( vertices[i] + new Vector3(0, 0, -0.05f) );
					uvs.Add( new Vector2(1,((vertices[i].y+0.5f)*ratey) / (courseDefinition.over - courseDefinition.bottom)) );
					uvs.Add( new Vector2(0,((vertices[i].y+0.5f)*ratey) / (courseDefinition.over - courseDefinition.bottom)) );
					tmpl.Add(world++);
					tmpl.Add(world++);
				}
				else if(vertices[i].x == 0.5f){
					// shadow at right
					vertices.Add( vertices[i] + new Vector3(0, 0, -0.05f) );
					vertices.Add( vertices[i] + new Vector3(-3/ratex, 0, -0.05f) );
					uvs.Add( new Vector2(1,((vertices[i].y+0.5f)*ratey) / (courseDefinition.over - courseDefinition.bottom)) );
					uvs.Add( new Vector2(0,((vertices[i].y+0.5f)*ratey) / (courseDefinition.over - courseDefinition.bottom)) );
					tmpr.Add(world++);
					tmpr.Add(world++);
				}
				if( vertices[i].y == -0.5f ) {
					// shadow at bottom
					vertices.Add( vertices[i] + new Vector3(0, 3.2f/ratey, -0.05f) );
					vertices.Add( vertices[i] + new Vector3(0, 0, -0.05f) );
					uvs.Add( new Vector2(uvs[i].x,1) );
					uvs.Add( new Vector2(uvs[i].x,0) );
					tmpt.Add(world++);
					tmpt.Add(world++);
				}
				}
			}

			// Submesh 0 keeps the original triangles; the left, right and bottom shadow strips go
			// to submeshes 2, 3 and 4 when any were made, and submesh 1 stays empty.
			r.sharedMesh.Clear();
			r.sharedMesh.subMeshCount = 5;
			r.sharedMesh.vertices = vertices.ToArray();
			r.sharedMesh.uv = uvs.ToArray();
			r.sharedMesh.SetTriangles(triangles.ToArray(),0);
			r.sharedMesh.RecalculateNormals();

			if(tmpl.Count > 0) r.sharedMesh.SetTriangleStrip(tmpl.ToArray(),2);
			if(tmpr.Count > 0) r.sharedMesh.SetTriangleStrip(tmpr.ToArray(),3);
			if(tmpt.Count > 0) r.sharedMesh.SetTriangleStrip(tmpt.ToArray(),4);
		}
	}

	/// <summary>
	/// Builds one stratum mesh from the collected strip into submesh 1 and attaches it as a child
	/// copy of the skin prefab placed at (x, y, z); the strip's vertices are relative to that
	/// point.
	/// </summary>
	void	PushBlock(float x, float y, float z, ref List<Vector3> v, ref List<Vector2> uv, ref List<int> t)
	{
		Mesh mesh = new Mesh();
		mesh.vertices = v.ToArray();
		mesh.uv = uv.ToArray();
		mesh.subMeshCount = 4;
		mesh.SetTriangleStrip(t.ToArray(),1);
		mesh.RecalculateNormals();
		mesh.name = "BLOCK";

		GameObject block = Instantiate(skinMesh, new Vector3(x,y,z), Quaternion.identity) as GameObject;
		block.GetComponent<MeshFilter>().mesh = mesh;
		block.name = "BLOCK";

		block.transform.parent = transform;
	}

	protected void	initBlock()
	{
		///////////////////////////////////
		//	convert surface to stratum
		///////////////////////////////////

		List<Vector3> v = new List<Vector3>(0);
		List<Vector2> uv = new List<Vector2>(0);
		List<int> t = new List<int>(0);
		int world =0;
		float left = float.PositiveInfinity;
		float right = float.NegativeInfinity;
		float top = float.NegativeInfinity;
		float bottom = float.PositiveInfinity;
		float surface = float.PositiveInfinity;
		float stratum = float.NegativeInfinity;

		// Non-trigger colliders are moved to the "tmp" layer so the raycasts below hit only this
		// block, then returned to "Land" afterwards; each also gets the Ground tag and the physics
		// material of the colliderMesh prefab.
		int lnayer = LayerMask.NameToLayer("tmp");
		int llayer = LayerMask.NameToLayer("Land");

		//find left and right
		Collider[] colliders = GetComponentsInChildren<Collider>();
		foreach(Collider c in colliders) {
			if(c.isTrigger) continue;
			left = Mathf.Min (left, c.bounds.min.x);
			right = Mathf.Max (right, c.bounds.max.x);
			// Rays start one unit above the highest collider top.
			top = Mathf.Max (top, c.bounds.max.y +1);
			bottom = Mathf.Min (bottom, c.bounds.min.y);
			surface = Mathf.Min (surface, c.bounds.min.z);
			stratum = Mathf.Max (stratum, c.bounds.max.z);
			c.gameObject.layer = lnayer;
			c.gameObject.tag = "Ground";

			GameObject o = Instantiate(colliderMesh) as GameObject;
			c.material = o.GetComponent<Collider>().material;
			Destroy(o);
		}

		float mid;
		if( !float.IsInfinity(left) && !float.IsInfinity(right) && !float.IsInfinity(top) && !float.IsInfinity(bottom)) {
		// Samples every piece units from left to right; e.g. left 0, right 10 and piece 1 give 11
		// rays. Each hit adds a vertical pair from the surface down floorHeight (3.2), just in
		// front of the nearest face.
		for( mid = left; mid <= right; mid += piece ) {
			RaycastHit hit;
			if( Physics.Raycast(new Vector3(mid,top,0), -Vector3.up, out hit, top - bottom, 1 << lnayer) ) {
				float stratumHeight = hit.point.y - bottom;
				float bottomHeight = stratumHeight - floorHeight;
				v.Add( new Vector3(hit.point.x - left, bottomHeight, surface - 0.05f) );
				v.Add( new Vector3(hit.point.x - left, stratumHeight, surface - 0.05f) );
				uv.Add( new Vector2((hit.point.x + left)/4,0.1f) );
				uv.Add( new Vector2((hit.point.x + left)/4,1) );
				t.Add(world++);
				t.Add(world++);
			}
			else if( v.Count > 0 ) {
				// A miss after some hits closes the current strip as its own block and restarts
				// left at the gap, so separated surfaces become separate blocks.
				PushBlock(left, bottom, isGroundFront ? 0 : surface + volume/2, ref v, ref uv, ref t);
				v.Clear();
				uv.Clear();
				t.Clear();
				world = 0;
				left = mid;
			}
		}
		}
		foreach(Collider c in colliders) {
			if(c.isTrigger) continue;
			c.gameObject.layer = llayer;
		}
		// Flushes the final strip after the sweep.
		if( v.Count > 0 ) {
			PushBlock(left, bottom, isGroundFront ? 0 : surface + volume/2, ref v, ref uv, ref t);
		}
	}	// initBlock()
}
