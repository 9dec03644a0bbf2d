/*
 * Builds and recycles the ground of a course laid out along x, from a sliding window of road
 * pieces that each hold an x position and an integer height. Heights are queued with AddQueue;
 * Push or PushFromQueue then drops the front piece and appends a new one a piece-width further on,
 * releasing the front piece's block and destroying objects bound to it. ReConstruct destroys
 * blocks that no piece still uses, then builds skin and collision meshes for untagged pieces
 * through ConstructBlock and CreateBLOCK. Initialize, run from Awake, reads every size from the
 * scene's CourseDefinition and must run before the other calls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CourseSurfacer : MonoBehaviour
{
    /// <summary>
    /// One built stretch of ground: o holds the rendered skin, o2 the collision object, and
    /// referense counts the road pieces still drawn by it; ReConstruct destroys the block once that
    /// count reaches zero.
    /// </summary>
    protected class BLOCK
    {
        public GameObject o;
        public GameObject o2;
        public GameObject o3;
        /// <summary>
        /// Set by CreateBLOCK to the number of pieces it tagged, from left up to but not including
        /// right, and lowered by one in Push for each of them dropped from the front.
        /// </summary>
        public int referense;
    }

    /// <summary>
    /// One road slot along x; heights are in course units and become world y through
    /// heightPerMeter.
    /// </summary>
    protected class PIECE
    {
        /// <summary>
        /// Block that draws this piece, or null while it still needs building; ConstructBlock uses
        /// null to find where to start.
        /// </summary>
        public BLOCK look;
        /// <summary>
        /// Objects bound with BindObjectLastPiece, destroyed when this piece leaves the front of
        /// the road.
        /// </summary>
        public List<GameObject> ev;
        public float x;
        public int height;
        /// <summary>
        /// Grows by one per pushed piece, so differences between indices measure distance in
        /// pieces.
        /// </summary>
        public int index;
        /// <summary>
        /// Set by ForcedReconstruct; ConstructBlock stops its backward scan here, so a block ends
        /// at this piece.
        /// </summary>
        public bool forced;
    }

    public GameObject skinMesh;
    public GameObject colliderMesh;
    public GameObject[] gimmicks;
    public GameObject[] effects;
    /// <summary>
    /// Pieces in x order; Push removes one and adds one, so the length stays fixed.
    /// </summary>
    protected LinkedList<PIECE> road;
    protected List<BLOCK> blocks;
    /// <summary>
    /// Heights waiting to be pushed, already clamped to bottom.
    /// </summary>
    protected Queue<int> queue;
    /// <summary>
    /// Overwritten from the skin texture in every CreateBLOCK call.
    /// </summary>
    protected float texWidth = 270;
    protected float texHeight = 1500;
    /// <summary>
    /// Height at the right end of the last built block, used as the left neighbour height when a
    /// block starts at the road's first piece.
    /// </summary>
    protected int prev_h;
    protected Mesh prev_mesh;
    protected int defaultLayer;

    protected CourseDefinition defs;
    protected int defaultHeight;
    protected int over;
    protected int under;
    protected int edgeHeight;
    protected float piece;
    protected float heightPerMeter;
    protected float volume;
    protected int bottom;
    protected float texZoom;
    protected float texHeightScale;
    protected float grassSize;
    public float shadowSize = 3.0f;

    private void Awake()
    {
        Initialize();
    }

    public int GetSize()
    {
        return road.Count;
    }

    public int GetDeadline()
    {
        return defs.deadline;
    }

    public int GetQueueCount()
    {
        return queue.Count;
    }

    public int GetLast()
    {
        LinkedListNode<PIECE> last_p = road.Last;
        return last_p.Value.height;
    }

    public float GetLastX()
    {
        LinkedListNode<PIECE> last_p = road.Last;
        // Where the road will end once the queue is drained, e.g. last x 100, piece 2 and three
        // queued heights give 106.
        return last_p.Value.x + queue.Count * piece;
    }
	
    public void AddQueue(int height)
    {
		// Heights below bottom are raised to it, e.g. bottom 0 turns -3 into 0.
		queue.Enqueue((height < bottom) ? bottom : height);
    }
    
    /// <summary>
    /// Advances the window: the front piece is released and a new piece of the given height is
    /// appended, so the road needs at least one piece already.
    /// </summary>
    public void Push(int height)
    {
		LinkedListNode<PIECE> last_p = road.Last;
		LinkedListNode<PIECE> first_p = road.First;
		
		if(first_p.Value.look != null)
		{
			// The block's count drops for each of its pieces leaving; at zero ReConstruct frees
			// it.
			first_p.Value.look.referense--;
		}

		if(first_p.Value.ev != null)
		{	
			foreach (GameObject ev in first_p.Value.ev)
			{
				Destroy(ev);
			}
		}
		
		float	x = last_p.Value.x + piece;
		PIECE	p = new PIECE();
		p.x = x;
		p.height = height;
		p.index = last_p.Value.index + 1;
		// A null look makes the next ReConstruct build ground for this piece.
		p.look = null;
		road.RemoveFirst();
		road.AddLast(p);
    }
	
	public void PushFromQueue()
	{
		Push(queue.Dequeue());
	}

    /// <summary>
    /// Scans back from the newest piece and returns the first height above base_h, or base_h when
    /// none is, e.g. heights 2, 5, 3 with base_h 3 give 5.
    /// </summary>
    public int GetLastHeight(int base_h)
    {
        LinkedListNode<PIECE> last_p = road.Last;
        while (last_p != null)
        {
            if (last_p.Value.height > base_h)
            {
                return last_p.Value.height;
            }
            last_p = last_p.Previous;
        }
        return base_h;
    }
	
	/// <summary>
	/// Frees every block with no pieces left, then builds blocks for untagged pieces from the front
	/// of the road onward.
	/// </summary>
	public void ReConstruct()
    {
		foreach (BLOCK b in blocks)
		{
			if(b.referense <= 0)
			{
				// CreateBLOCK leaves o3 null, so each target is null-checked.
				GameObject[] targets = {b.o, b.o2, b.o3};
				foreach (GameObject t in targets)
				{
					if(!t){continue;}
					MeshFilter[]	m1 = t.GetComponentsInChildren<MeshFilter>();
					MeshCollider[]	mc = t.GetComponentsInChildren<MeshCollider>();
					foreach (MeshFilter m in m1)
					{
						m.mesh.Clear();
						Destroy(m.mesh);
						Destroy(m);
					}
					foreach (MeshCollider c in mc)
					{
						c.sharedMesh.Clear();
						Destroy(c.sharedMesh);
						Destroy(c);
					}
				}
				if(b.o)
				{
					Destroy(b.o);
				}
				if(b.o2)
				{
					Destroy(b.o2);
				}
				if(b.o3)
				{
					Destroy(b.o3);
				}
			}
		}
		// Removal comes after the loop so the list is not changed while foreach walks it, which
		// would throw.
		blocks.RemoveAll(IsNoReferense);	
        LinkedListNode<PIECE> p = road.First;
		// ConstructBlock returns the node to continue from, or null to stop.
		while(p != null)
		{
			p = ConstructBlock(p);
        }
    }

    /// <summary>
    /// Objects bound here go with the newest piece and are destroyed when it is pushed off the
    /// front.
    /// </summary>
    public void BindObjectLastPiece(GameObject o)
    {
		if(road.Last.Value.ev == null)
		{
			road.Last.Value.ev = new List<GameObject>();
		}
		road.Last.Value.ev.Add(o);
    }
	
	/// <summary>
	/// Makes the newest piece a block boundary for the next ConstructBlock.
	/// </summary>
	public void ForcedReconstruct()
	{
		road.Last.Value.forced = true;
	}
	
	protected static bool IsNoReferense(BLOCK b) {
		return b.referense <= 0;
	}

    /// <summary>
    /// Builds at most one block starting at the first untagged piece at or after p, and returns the
    /// node to continue from or null.
    /// </summary>
    protected LinkedListNode<PIECE> ConstructBlock(LinkedListNode<PIECE> p)
    {
        LinkedListNode<PIECE> i = p, j = i.Next;
        LinkedListNode<PIECE> next = null;
        // query marks the block's end. The scan back from the last piece stops at the first piece
        // that is at or below bottom, forced, or more than 16 indices past p; as indices fall
        // going back, the distance test can only stop it at the last piece: with p.index 10, last
        // index 30 gives query = last, while last index 20 lets the scan go on to the nearest low
        // or forced piece, or to null.
        LinkedListNode<PIECE> query = road.Last;
        while (query != null && query.Value.height > bottom && !query.Value.forced && query.Value.index - p.Value.index <= 16)
		{
			query = query.Previous;
		}
        // Skips pieces already drawn by a block.
        while (i != query && i.Value.look != null)
		{
			i = i.Next;
		}
        // When every piece up to query is drawn, there is nothing to build.
        if (i != query)
		{
			while (j != query)
			{
				j = j.Next;
			}
			if (j == query)
			{
				// A null query, meaning no boundary was found, makes the block run to the last
				// piece.
				j = (query != null)? query : road.Last;
			}
			else
			{
				next = j;
				j = j.Previous;
            }
			// Equal ends would give a block with no pieces.
			if (i != j)
			{
				BLOCK o = CreateBLOCK(i, j);
				blocks.Add(o);
			}
			return next;
        }
        return null;
    }
    
	/// <summary>
	/// Builds the skin and collision meshes for pieces from left up to right, tags them with the
	/// new block and returns it with its piece count. Vertices are relative to left's x and height,
	/// and the objects are scaled by heightPerMeter in y, so vertex heights stay in course units.
	/// </summary>
	protected BLOCK CreateBLOCK(LinkedListNode<PIECE> left, LinkedListNode<PIECE> right)
    {
		GameObject o = Instantiate(skinMesh, new Vector3(left.Value.x, left.Value.height * heightPerMeter, 0), Quaternion.identity) as GameObject;
		o.transform.parent = transform;
		
		MeshRenderer renderer = o.GetComponent<MeshRenderer>();
		Texture t1 = renderer.material.mainTexture;
		// A 128×128 texture uses fixed sizes instead of its pixel size.
		if(t1.width == 128 && t1.height == 128){
			texWidth = 180;
			texHeight = 100;
		}else{
			texWidth =  t1.width;
			texHeight =  t1.height;
		}
		
		BLOCK block = new BLOCK();
		block.referense = 0;
		
		// z1 and z2 span the collider depth volume centred on 0; z3 puts the front face 0.1 in
		// front of it and z4 the grass and shadow layer 0.2 further.
		float z1 = -volume * 0.5f;	
		float z2 = volume * 0.5f;
		float z3 = z1 - 0.1f;
		float z4 = z3 - 0.2f;
		float height = over - bottom;
		// deadend counts tagged pieces; worldEnd is the next skin vertex index, and c3 below the
		// next collider vertex index.
		int deadend = 0, worldEnd = 0;
		
		List<Vector3>	vertices = new List<Vector3>(0);
		List<Vector2>	uv = new List<Vector2>(0);
		List<int>		side_index = new List<int>(0);
		List<int>		side_index_reverse = new List<int>(0);
		List<int>		up_index = new List<int>(0);
		List<int>		down_index = new List<int>(0);
		
		List<Vector3>	collider = new List<Vector3>(0);
		List<Vector2>	collider_uv = new List<Vector2>(0);
		List<int>		collider_triangles = new List<int>(0);
		
		int c3 = 0;
		
		float startX  = left.Value.x;
		float startY  = left.Value.height;
		
		LinkedListNode<PIECE> target = left;
		// Top of a falling step's shadow; starts from the piece before left, else bottom.
		float before_h = (target.Previous != null)? target.Previous.Value.height - startY : bottom;
		LinkedListNode<PIECE> temp;
		while (target != right)
		{
			temp = target.Next;
			deadend++;
			// Merges a run of equal heights into one segment.
			while (temp != right && temp.Value.height == target.Value.height)
			{
				temp.Value.look = block;
				temp = temp.Next;
				deadend++;
			}
			// When the run covered more than one piece, temp steps back to its last piece, which
			// starts the next segment and is counted again there, so deadend is lowered once.
			// Example: heights 4, 4, 6 from left: temp reaches the 6, steps back to the second 4,
			// deadend becomes 1, and the next pass counts the second 4.
			if (temp.Previous != target)
			{
				temp = temp.Previous;
				deadend--;
			}
			
			target.Value.look = block;
			float x1 = target.Value.x - startX;
			float x2 = temp.Value.x - startX;
			// h1 is the left neighbour's height, falling back to prev_h.
			float h1 = ((target.Previous != null)? target.Previous.Value.height : prev_h) - startY;
			float h2 = target.Value.height - startY;
			// Steps of at most edgeHeight count as no step: with edgeHeight 1, h1 3 and h2 4 give
			// h1r 4.
			float h1r = (h1 <= h2 + edgeHeight && h1 >= h2 - edgeHeight)? h2 : h1;
			
			float h3 = temp.Value.height - startY;
			// A next height within edgeHeight is kept so the surface slopes to it; a larger step
			// keeps the segment flat at h2.
			float h3r = (h2 - edgeHeight <= h3 && h3 <= h2 + edgeHeight)? h3 : h2;
			// h4 is the height after temp, or right's when temp has no successor.
			float h4 = ((temp.Next != null)? temp.Next.Value.height : right.Value.height) - startY;
			float bot = bottom - startY;
			
			// A step taller than edgeHeight at x1 gets a vertical collider wall and a shadow quad.
			if(h1r != h2)
			{
				/*段差切り口*/	
				if(h1 < h2)
				{
					/*頭上げ*/				

					/*コリジョン用頂点*/
					collider.Add(new Vector3 (x1, h1, z1));		//A	0
					// Pair at the foot of the step; with the pair at h2 added below, the collider
					// strip rises straight up at x1.
					collider.Add(new Vector3 (x1, h1, z2));		//B 1

					collider_uv.Add(Vector2.zero);
					collider_uv.Add(Vector2.zero);
					
					/*コリジョン用三角形*/
					collider_triangles.Add(c3++);
					collider_triangles.Add(c3++);
					
					vertices.Add(new Vector3 (x1, h2, z4));		//C 2
					// Shadow quad on the upper side of a rising step, shadowSize wide, reaching
					// grassSize below the lower height, in submesh 2.
					vertices.Add(new Vector3 (x1 + shadowSize, h3, z4));
					vertices.Add(new Vector3 (x1 + shadowSize, h1 - grassSize, z4));//D 4		//B'
					vertices.Add(new Vector3 (x1, h1 - grassSize, z4));//E		//A'
					
					uv.Add(new Vector2 (0.0f,  h2 / height));
					uv.Add(new Vector2 (1.0f,  h2 / height));
					uv.Add(new Vector2 (1.0f,  (h1 - grassSize) / height));
					uv.Add(new Vector2 (0.0f,  (h1 - grassSize) / height));
					
					side_index.Add(worldEnd);
					side_index.Add(worldEnd + 1);
					side_index.Add(worldEnd + 2);
					side_index.Add(worldEnd + 2);
					side_index.Add(worldEnd + 3);
					side_index.Add(worldEnd);
					
					worldEnd += 4;

				}
				else
				{
					/*段落ち*/
			
					/*コリジョン用頂点*/
					collider.Add(new Vector3 (x1, h2, z1));		//A	0
					collider.Add(new Vector3 (x1, h2, z2));		//B 1

					collider_uv.Add(Vector2.zero);
					collider_uv.Add(Vector2.zero);
					
					
					/*コリジョン用三角形*/
					collider_triangles.Add(c3++);
					collider_triangles.Add(c3++);
					
					// Shadow quad on the lower side of a falling step, from before_h down to
					// grassSize below h2, in submesh 3.
					vertices.Add(new Vector3 (x1 - shadowSize, before_h, z4));		//C 2
					vertices.Add(new Vector3 (x1, before_h, z4));//D 3
					vertices.Add(new Vector3 (x1, h2 - grassSize, z4));//E	//B'	
					vertices.Add(new Vector3 (x1 - shadowSize, h2 - grassSize, z4));//F			//A'
					
					uv.Add(new Vector2 (0.0f,  before_h / height));
					uv.Add(new Vector2 (1.0f,  before_h / height));
					uv.Add(new Vector2 (1.0f,  (h2 - grassSize) / height));
					uv.Add(new Vector2 (0.0f,  (h2 - grassSize) / height));
				
					side_index_reverse.Add(worldEnd);
					side_index_reverse.Add(worldEnd + 1);
					side_index_reverse.Add(worldEnd + 2);
					side_index_reverse.Add(worldEnd + 2);
					side_index_reverse.Add(worldEnd + 3);
					side_index_reverse.Add(worldEnd);
					
					worldEnd += 4;
				
				}
			}
			
			/*段差切り口*/	
			/*コリジョン用頂点*/
			collider.Add(new Vector3 (x1, h2, z1));		//A	0
			// Each segment start adds a collider pair across the depth; consecutive pairs form the
			// triangle strip, so two pairs at one x with different heights make a wall.
			collider.Add(new Vector3 (x1, h2, z2));		//B 1
				
			collider_uv.Add(Vector2.zero);
			collider_uv.Add(Vector2.zero);
					
			/*コリジョン用三角形*/
			collider_triangles.Add(c3++);
			collider_triangles.Add(c3++);
			
			/*横面*/
		
			float xu = target.Value.x / (texWidth * texZoom);

			// Front face strip, submesh 0, one bottom-to-surface pair per x. u uses world x so the
			// texture runs on across blocks; v uses height above bottom scaled by texHeightScale.
			vertices.Add(new Vector3 (x1, bot, z3));		//A
			vertices.Add(new Vector3 (x1, h2, z3));		//B
			uv.Add(new Vector2 (xu, (bot + startY - bottom) * texHeightScale / (texHeight * texZoom)));
			uv.Add(new Vector2 (xu, (h2 + startY - bottom) * texHeightScale / (texHeight * texZoom)));
			up_index.Add(worldEnd++);
			up_index.Add(worldEnd++);
			
			// Grass band strip, submesh 1, grassSize tall just below the surface; its u restarts
			// at each block's left.
			vertices.Add(new Vector3 (x1, h2 - grassSize, z4));		//C
			vertices.Add(new Vector3 (x1, h2, z4));		//D
			uv.Add(new Vector2 (x1/4.0f, 0.1f));
			uv.Add(new Vector2 (x1/4.0f, 1.0f));

			down_index.Add(worldEnd++);
			down_index.Add(worldEnd++);

			
			// Small or no change at x2: the face ends at h3 so it slopes, and the collider takes
			// its next point from the following segment.
			if(h3r == h3){
				
				/*段差関係なし横面*/
				xu = temp.Value.x / (texWidth * texZoom);
				vertices.Add(new Vector3 (x2, bot, z3));		//A
				vertices.Add(new Vector3 (x2, h3r, z3));		//B
				uv.Add(new Vector2 (xu, (bot + startY - bottom) * texHeightScale / (texHeight * texZoom)));
				uv.Add(new Vector2 (xu, (h3r + startY - bottom) * texHeightScale / (texHeight * texZoom)));
				up_index.Add(worldEnd++);
				up_index.Add(worldEnd++);
				
				vertices.Add(new Vector3 (x2, h3r - grassSize, z4));		//C
				vertices.Add(new Vector3 (x2, h3r, z4));		//D
				uv.Add(new Vector2 (x2/4.0f, 0.1f));
				uv.Add(new Vector2 (x2/4.0f, 1.0f));
				down_index.Add(worldEnd++);
				down_index.Add(worldEnd++);
			
			}
			else if(h3r < h4)
			{
				/*頭上げ横面*/
				xu = temp.Value.x / (texWidth * texZoom);
				// Here h3r equals h2, since it differs from h3 only for a step taller than
				// edgeHeight, so the segment ends flat; this branch and the next add a collider
				// corner at x2 to keep the edge square before the step.
				vertices.Add(new Vector3 (x2, bot, z3));		//A
				vertices.Add(new Vector3 (x2, h2, z3));		//B
				uv.Add(new Vector2 (xu, (bot + startY - bottom) * texHeightScale / (texHeight * texZoom)));
				uv.Add(new Vector2 (xu, (h2 + startY - bottom) * texHeightScale / (texHeight * texZoom)));
				up_index.Add(worldEnd++);
				up_index.Add(worldEnd++);
				
				vertices.Add(new Vector3 (x2, h2 - grassSize, z4));		//C
				vertices.Add(new Vector3 (x2, h2, z4));		//D
				uv.Add(new Vector2 (x2/4.0f, 0.1f));
				uv.Add(new Vector2 (x2/4.0f, 1.0f));
				down_index.Add(worldEnd++);
				down_index.Add(worldEnd++);
				
				/*段差切り口*/
				/*コリジョン用頂点*/
				collider.Add(new Vector3 (x2, h2, z1));		//F
				collider.Add(new Vector3 (x2, h2, z2));		//E 			

				collider_uv.Add(Vector2.zero);
				collider_uv.Add(Vector2.zero);
				/*コリジョン用三角形*/
				collider_triangles.Add(c3++);
				collider_triangles.Add(c3++);
				
			}else{
			
				/*落ち込み用横面*/
				xu = temp.Value.x / (texWidth * texZoom);
				
				vertices.Add(new Vector3 (x2, bot, z3));		//A
				vertices.Add(new Vector3 (x2, h3r, z3));		//B
				uv.Add(new Vector2 (xu, (bot + startY - bottom) * texHeightScale / (texHeight * texZoom)));
				uv.Add(new Vector2 (xu, (h3r + startY - bottom) * texHeightScale / (texHeight * texZoom)));
				up_index.Add(worldEnd++);
				up_index.Add(worldEnd++);
				
				vertices.Add(new Vector3 (x2, h2 - grassSize, z4));		//C
				vertices.Add(new Vector3 (x2, h2, z4));		//D
				uv.Add(new Vector2 (x2/4.0f, 0.1f));
				uv.Add(new Vector2 (x2/4.0f, 1.0f));
				down_index.Add(worldEnd++);
				down_index.Add(worldEnd++);
				
				/*段差切り口*/
				/*コリジョン用頂点*/
				collider.Add(new Vector3 (x2, h2, z1));		//F
				collider.Add(new Vector3 (x2, h2, z2));		//E 			
			
				collider_uv.Add(Vector2.zero);
				collider_uv.Add(Vector2.zero);
			
				/*コリジョン用三角形*/
				collider_triangles.Add(c3++);
				collider_triangles.Add(c3++);
				
			}
			// Holds this segment's height for a falling step in the next one.
			before_h = h2;
			target = temp;
		}

		/*終端*/
		/*コリジョン用頂点*/
		collider.Add(new Vector3 (right.Value.x - left.Value.x, right.Value.height - startY, z1));		//A	0
		collider.Add(new Vector3 (right.Value.x - left.Value.x, right.Value.height - startY, z2));		//B 1
							
		collider_uv.Add(Vector2.zero);
		collider_uv.Add(Vector2.zero);
					
		/*コリジョン用三角形*/
		collider_triangles.Add(c3++);
		collider_triangles.Add(c3++);
		
		if(up_index.Count > 0 || down_index.Count > 0 || side_index.Count > 0 || side_index_reverse.Count > 0){
			Mesh m = new Mesh();
			m.vertices = vertices.ToArray();
			m.uv = uv.ToArray();
			m.subMeshCount = 5;
			
			if(up_index.Count > 0)
				m.SetTriangleStrip(up_index.ToArray(), 0);

			if(down_index.Count > 0)
				m.SetTriangleStrip(down_index.ToArray(), 1);
			
			if(side_index.Count > 0)	
				m.SetTriangles(side_index.ToArray(), 2);
			
			if(side_index_reverse.Count > 0)	
				m.SetTriangles(side_index_reverse.ToArray(), 3);
			
			m.RecalculateNormals();
		
			o.GetComponent<MeshFilter>().mesh = m;
			// Vertex heights are in course units, so y is scaled by heightPerMeter to match the
			// position given at instantiation.
			o.transform.localScale = new Vector3(1, heightPerMeter, 1);
			o.transform.parent = transform;
			o.name = "MESH(Clone)";
		}
		GameObject c = null;
		if(collider_triangles.Count >0){
			Mesh m = new Mesh();
			m.vertices = collider.ToArray();
			m.uv = collider_uv.ToArray();
			m.subMeshCount = 1;
			m.SetTriangleStrip(collider_triangles.ToArray(), 0);
			m.RecalculateNormals();
		
			c = Instantiate(colliderMesh, new Vector3(left.Value.x, left.Value.height * heightPerMeter, 0), Quaternion.identity) as GameObject;
			c.GetComponent<MeshFilter>().mesh = m;
			c.GetComponent<MeshCollider>().sharedMesh = m;
			c.transform.localScale = new Vector3(1, heightPerMeter, 1);
			c.tag = "Ground";
			c.layer = LayerMask.NameToLayer("Land");
			c.transform.parent = transform;
			c.name = "MESH_COLLISION(Clone)";
		}
		GameObject o3 = null;
		block.o = o;
		block.o2 = c;
		block.o3 = o3;
		// Piece count used by Push and ReConstruct to free this block.
		block.referense = deadend;
		// Lets the next block start its first step check from this block's right height.
		prev_h = right.Value.height;
		return block;
    }

    protected void Initialize()
    {
        // Every size comes from the first CourseDefinition found in the scene, so one must exist
        // before Awake.
        defs = FindObjectOfType(typeof(CourseDefinition)) as CourseDefinition;
        defaultHeight = defs.defaultHeight;
        over = defs.over;
        under = defs.under;
        edgeHeight = defs.edgeHeight;
        piece = defs.piece;
        heightPerMeter = defs.heightPerMeter;
        volume = defs.volume;
        bottom = defs.bottom;
        texZoom = defs.texZoom;
        defaultLayer = LayerMask.NameToLayer("Default");
        road = new LinkedList<PIECE>();
        blocks = new List<BLOCK>();
        queue = new Queue<int>();
		
        // Converts a fixed 3.2 world-unit grass height into course units, since meshes are scaled
        // by heightPerMeter in y: heightPerMeter 0.5 gives 6.4.
        grassSize = 3.2f / defs.heightPerMeter;
        texHeightScale = heightPerMeter;
    }
}
