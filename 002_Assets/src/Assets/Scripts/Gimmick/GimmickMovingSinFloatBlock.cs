/*
 * Drives a block along a sine and cosine path around its starting position through its Rigidbody.
 * In Awake it replaces the block's look with a generated three-strip skin. Awake caches the
 * components and records basePosition, which FixedUpdate uses as the centre of the path.
 * FixedUpdate advances its timer only while the body's detectCollisions is on.
 */
using UnityEngine;
using System.Collections.Generic;

public class GimmickMovingSinFloatBlock : MonoBehaviour
{
	private Transform thisTransform;
	private Rigidbody thisRigidbody;
	private Renderer thisRenderer;
	/// <summary>
	/// These offsets are scaled by the sine and cosine of the phase. The defaults trace a unit
	/// circle in the XY plane.
	/// </summary>
	public Vector3 amplitudeSin = Vector3.up;
	public Vector3 amplitudeCos = Vector3.right;
	/// <summary>
	/// The phase advances 180 degrees every cycle seconds, so one full loop takes 2 * cycle
	/// seconds.
	/// </summary>
	public float cycle = 2.0f;
    private Vector3 basePosition;
    private float timer;

	private void Awake()
	{
		thisTransform = transform;
		thisRigidbody = rigidbody;
		thisRenderer = renderer;

        basePosition = thisTransform.position;
		
		var vertices = new List<Vector3>(0);
		var uvs = new List<Vector2>(0);
		
		// A fixed end-strip width and a fixed middle texture length, in the same roles as
		// SideWidth and CenterBaseWidth in GimmickMovingBlock.
		var sizeOfSide = 2;
		var sizeOfUp = 2;
		
		var leftScaled = -thisTransform.localScale.x/2;
		var rightScaled = thisTransform.localScale.x/2;
		var bottomScaled = -thisTransform.localScale.y/2;
		var topScaled = thisTransform.localScale.y/2;
		var depthScaled = -thisTransform.localScale.z/2;
		
		// A block 8 wide gives 8 - 4 = 4 here, so the middle u runs from 0 to 4 / 2 = 2.
		var centerBaseWidth = rightScaled - leftScaled - sizeOfSide*2;
		
		vertices.Add(new Vector3(leftScaled, bottomScaled, depthScaled));
		vertices.Add(new Vector3(leftScaled, topScaled, depthScaled));
		vertices.Add(new Vector3(leftScaled+sizeOfSide, bottomScaled, depthScaled));
		vertices.Add(new Vector3(leftScaled+sizeOfSide, topScaled, depthScaled));
		uvs.Add(new Vector2(0.0f, 0.0f));
		uvs.Add(new Vector2(0.0f, 1.0f));
		uvs.Add(new Vector2(1.0f, 0.0f));
		uvs.Add(new Vector2(1.0f, 1.0f));
		
		vertices.Add(new Vector3(leftScaled+sizeOfSide, bottomScaled, depthScaled));
		vertices.Add(new Vector3(leftScaled+sizeOfSide, topScaled, depthScaled));
		vertices.Add(new Vector3(rightScaled-sizeOfSide, bottomScaled, depthScaled));
		vertices.Add(new Vector3(rightScaled-sizeOfSide, topScaled, depthScaled));
		uvs.Add(new Vector2(0.0f, 0.0f));
		uvs.Add(new Vector2(0.0f, 1.0f));
		uvs.Add(new Vector2(centerBaseWidth/sizeOfUp, 0.0f));
		uvs.Add(new Vector2(centerBaseWidth/sizeOfUp, 1.0f));
		
		vertices.Add(new Vector3(rightScaled-sizeOfSide, bottomScaled, depthScaled));
		vertices.Add(new Vector3(rightScaled-sizeOfSide, topScaled, depthScaled));
		vertices.Add(new Vector3(rightScaled, bottomScaled, depthScaled));
		vertices.Add(new Vector3(rightScaled, topScaled, depthScaled));
		uvs.Add(new Vector2(0.0f, 0.0f));
		uvs.Add(new Vector2(0.0f, 1.0f));
		uvs.Add(new Vector2(1.0f, 0.0f));
		uvs.Add(new Vector2(1.0f, 1.0f));
		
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
		mesh.name = "BLOCK_SKIN";
		
		// The new object starts at world scale 1, and setting its parent keeps that world scale.
		// The vertices are already sized from localScale, so they are not scaled a second time.
		GameObject obj = new GameObject();
		obj.AddComponent<MeshFilter>();
		obj.AddComponent<MeshRenderer>();
		obj.GetComponent<MeshFilter>().mesh = mesh;
		obj.GetComponent<MeshRenderer>().materials = thisRenderer.materials;
		obj.name = "BLOCK_SKIN";
		obj.transform.position = thisTransform.position;
		obj.transform.parent = thisTransform;
		
		thisRenderer.enabled = false;
	}
	
	private void FixedUpdate()
	{
        // While collisions are switched off, the block stops and the timer holds. Motion resumes
        // from the same phase.
        if (!thisRigidbody.detectCollisions)
        {
            return;
        }

        timer += Time.fixedDeltaTime;
        // Example with cycle 2: at timer 1 the angle is 90 degrees, sin is 1 and cos is 0, so the
        // target is basePosition + amplitudeSin.
        float angle = timer / cycle * 180.0f * Mathf.Deg2Rad;
        float sinAmplitude = Mathf.Sin(angle);
        float cosAmplitude = Mathf.Cos(angle);

        // basePosition is the centre of the path, not a point on it. Near timer 0, cos is about 1,
        // so the first step puts the block about amplitudeCos away from where it was placed.
        Vector3 target_position = basePosition + amplitudeSin * sinAmplitude + amplitudeCos * cosAmplitude;
    
        // MovePosition moves the body through the physics engine rather than setting the transform
        // directly.
        thisRigidbody.MovePosition(target_position);
	}
}
