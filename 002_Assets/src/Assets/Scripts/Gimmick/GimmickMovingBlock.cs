/*
 * Moves a block with constant acceleration on every physics step and carries along any vehicle
 * whose wheels touch it. It also builds a three-strip textured skin that replaces the block's own
 * renderer. OnCollisionEnter and OnCollisionExit keep the captured list in step with wheel
 * contact. FixedUpdate then moves each captured vehicle by the same vector as the block. Start
 * creates that list, which FixedUpdate and both callbacks use. Start also runs InitSkin, which
 * reads SideWidth and CenterBaseWidth.
 */
using UnityEngine;
using System.Collections.Generic;

public class GimmickMovingBlock : GimmickLightFloat
{
	public GameObject mesh;
	public Vector3 velocity = Vector3.zero;
	public Vector3 accelaration = Vector3.zero;
	/// <summary>
	/// Vehicles whose wheels are touching the block. A vehicle appears at most once, because
	/// OnCollisionEnter checks Find before adding it.
	/// </summary>
	protected LinkedList<Vehicle> captured;
	/// <summary>
	/// World width of each end strip. Its texture spans u 0 to 1 once.
	/// </summary>
	public float SideWidth = 2;
	/// <summary>
	/// World length of one texture width across the middle strip.
	/// </summary>
	public float CenterBaseWidth = 2;
	
	void Start()
	{
        captured = new LinkedList<Vehicle>();
        isCustomTextured = false;
		InitSkin ();
		initFloat();
        this.collider.isTrigger = true;
	}

    void FixedUpdate()
    {
        float ft = Time.fixedDeltaTime;

        // Velocity is updated before the move. With accelaration (0,1,0), velocity zero and a step
        // of 0.02 s, velocity becomes 0.02 and the first move is 0.0004 upward.
        velocity += accelaration * ft;
        Vector3 move_vector = velocity * ft;

        this.transform.position += move_vector;

        // Riders get the same offset as the block, so they keep their position relative to it.
        foreach (Vehicle captured_vehicle in captured)
        {
            captured_vehicle.transform.position += move_vector;
        }
    }

    protected override void initRender()
    {
    }

	void OnCollisionEnter(Collision col)
	{
		GameObject other = col.gameObject;
		// Only wheel objects count, and the Vehicle is looked up on the wheel's parent.
		if (other.name.CompareTo("WheelFront") == 0 || other.name.CompareTo("WheelRear") == 0)
		{
            Vehicle other_vehicle = other.transform.parent.GetComponent<Vehicle>();
            if (other_vehicle != null && captured.Find(other_vehicle) == null)
            {
                captured.AddLast(other_vehicle);
            }
		}
	}

	void OnCollisionExit(Collision col)
	{
		GameObject other = col.gameObject;
		if (other.name.CompareTo("WheelFront") == 0 || other.name.CompareTo("WheelRear") == 0)
		{
            Vehicle other_vehicle = other.transform.parent.GetComponent<Vehicle>();
            if (other_vehicle != null && captured.Find(other_vehicle) != null)
            {
                captured.Remove(other_vehicle);
            }
		}
	}

    protected void InitSkin()
	{
		var vertices = new List<Vector3>(0);
		var uvs = new List<Vector2>(0);
		
		// Vertices use half the block's scale on each side of the pivot, so the skin spans the
		// block's full extent centred on it.
		var topScaled = transform.localScale.y/2;
		var bottomScaled = -topScaled;
		
		var rightScaled = transform.localScale.x/2;
		var leftScaled = -rightScaled;
		// This is the width left for the middle strip. A block 10 wide with SideWidth 2 gives 10 -
		// 4 = 6. A block narrower than 2 * SideWidth makes this negative.
		var centerBaseWidth = rightScaled - leftScaled - SideWidth*2;
		
		var depthScaled = -transform.localScale.z/2;

		vertices.Add(new Vector3(leftScaled, bottomScaled, depthScaled));
		vertices.Add(new Vector3(leftScaled, topScaled, depthScaled));
		vertices.Add(new Vector3(leftScaled+SideWidth, bottomScaled, depthScaled));
		vertices.Add(new Vector3(leftScaled+SideWidth, topScaled, depthScaled));
		
		
		uvs.Add(new Vector2(0.0f, 0.0f));
		uvs.Add(new Vector2(0.0f, 1.0f));
		uvs.Add(new Vector2(1.0f, 0.0f));
		uvs.Add(new Vector2(1.0f, 1.0f));
		
		vertices.Add(new Vector3(leftScaled+SideWidth, bottomScaled, depthScaled));
		vertices.Add(new Vector3(leftScaled+SideWidth, topScaled, depthScaled));
		vertices.Add(new Vector3(rightScaled-SideWidth, bottomScaled, depthScaled));
		vertices.Add(new Vector3(rightScaled-SideWidth, topScaled, depthScaled));
		
		uvs.Add(new Vector2(0.0f, 0.0f));
		uvs.Add(new Vector2(0.0f, 1.0f));
		// With a middle width of 6 and CenterBaseWidth 2, u runs from 0 to 3, so the strip spans
		// three texture widths instead of stretching one.
		uvs.Add(new Vector2(centerBaseWidth/CenterBaseWidth, 0.0f));
		uvs.Add(new Vector2(centerBaseWidth/CenterBaseWidth, 1.0f));
		
		vertices.Add(new Vector3(rightScaled-SideWidth, bottomScaled, depthScaled));
		vertices.Add(new Vector3(rightScaled-SideWidth, topScaled, depthScaled));
		vertices.Add(new Vector3(rightScaled, bottomScaled, depthScaled));
		vertices.Add(new Vector3(rightScaled, topScaled, depthScaled));
		
		uvs.Add(new Vector2(0.0f, 0.0f));
		uvs.Add(new Vector2(0.0f, 1.0f));
		uvs.Add(new Vector2(1.0f, 0.0f));
		uvs.Add(new Vector2(1.0f, 1.0f));

		// Each group of four indices forms one quad of two triangles in its own submesh. The
		// renderer draws submesh i with material i.
		int[] surface1 = {0, 1, 2, 3};
		int[] surface2 = {4, 5, 6, 7};
		int[] surface3 = {8, 9, 10, 11};
		
		Mesh mesh = new Mesh();
		mesh.vertices = vertices.ToArray();
		mesh.uv = uvs.ToArray();
		mesh.subMeshCount = 3;
		mesh.SetTriangleStrip(surface1, 0);
		mesh.SetTriangleStrip(surface2, 1);
		mesh.SetTriangleStrip(surface3, 2);
		mesh.RecalculateNormals();
		
		mesh.name = "SWAMP";
		
		// The skin is a copy of the mesh prefab that uses the block's materials. It is parented to
		// the block so it follows FixedUpdate's moves.
		GameObject obj = Instantiate(this.mesh) as GameObject;
		obj.GetComponent<MeshFilter>().mesh = mesh;
		obj.GetComponent<MeshRenderer>().materials = this.renderer.materials;
		obj.name = "SWAMP";
		obj.transform.position = transform.position;
		obj.transform.parent = transform;
		
		// Hiding the block's renderer leaves only the skin visible. The block's collider is
		// unchanged.
		this.renderer.enabled = false;
	}
}
