/*
 * Moves a block around an elliptical path centred on its start position and carries any vehicle
 * standing on it along with it. Start builds a three-part skin mesh in a child object and hides
 * the block's own renderer. It then records the start position as the path centre. FixedUpdate
 * advances the angle, moves the block, and shifts every captured vehicle by the same step. The
 * collision handlers keep the captured list in step with which vehicles have a wheel on the block.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ブロックがサインをかいて移動するギミック
/// </summary>
public class GimmickSinMovingBlock : GimmickLightFloat
{

    public GameObject mesh;

    public Vector3 amplitudeSin = Vector3.up;
    public Vector3 amplitudeCos = Vector3.right;
    public float cycle = 2.0f;
    public float SideWidth = 2.0f;
    public float CenterBaseWidth = 2.0f;
    /// <summary>
    /// Vehicles to carry along. Each holds at most one entry, however many wheels touch.
    /// </summary>
    protected LinkedList<Vehicle> captured;

    /// <summary>
    /// Centre of the path, not a point on it: at time zero the block sits at basePosition +
    /// amplitudeCos.
    /// </summary>
    protected Vector3 basePosition;
    protected float timer;

    // Use this for initialization
    void Start()
    {
        // Must exist before any collision callback adds to it.
        captured = new LinkedList<Vehicle>();
        isCustomTextured = false;
        InitSkin();
        initFloat();
        collider.isTrigger = true;
        // Read after setup, so the centre is wherever the block was placed.
        basePosition = transform.position;
    }

    void FixedUpdate()
    {
        // 経過時間
        timer += Time.fixedDeltaTime;

        // parametric functionで計算
        float deg = timer / cycle * 180 * Mathf.Deg2Rad;

        float sin = Mathf.Sin(deg);
        float cos = Mathf.Cos(deg);

        Vector3 next = basePosition + amplitudeSin * sin + amplitudeCos * cos;

        // タイヤごと動かすためのオフセット
        Vector3 offset = next - transform.position;
        transform.position = next;
        foreach (Vehicle vehicle in captured)
        {
            vehicle.transform.position += offset;
        }
    }

    /// <summary>
    /// この処理はオーバーライドされています。
    /// </summary>
    protected override void initRender()
    {
    }

    void OnCollisionEnter(Collision col)
    {
        // Only wheel objects count. Their parent must carry the Vehicle that gets moved.
        if (col.gameObject.name.CompareTo("WheelFront") == 0 || col.gameObject.name.CompareTo("WheelRear") == 0)
        {
            Vehicle vehicle = col.transform.parent.GetComponent<Vehicle>();
            if (vehicle != null)
            {
                // Both wheels usually land, so this keeps the second contact from adding the
                // vehicle twice.
                if (captured.Find(vehicle) == null)
                {
                    captured.AddLast(vehicle);
                }
            }
        }
    }

    void OnCollisionExit(Collision col)
    {
        // The vehicle is dropped as soon as either wheel leaves, even if the other wheel still
        // touches.
        if (col.gameObject.name.CompareTo("WheelFront") == 0 || col.gameObject.name.CompareTo("WheelRear") == 0)
        {
            Vehicle vehicle = col.transform.parent.GetComponent<Vehicle>();
            if (vehicle != null)
            {
                if (captured.Find(vehicle) != null)
                {
                    captured.Remove(vehicle);
                }
            }
        }
    }

    /// <summary>
    /// スキンを初期化する
    /// </summary>
    protected void InitSkin()
    {
        List<Vector3> vertices = new List<Vector3>(0);
        List<Vector2> uvs = new List<Vector2>(0);

        // Extents come from the local scale, so the skin spans the block's scaled size. Every
        // vertex lies on the front face at minZ.
        float minX = -transform.localScale.x / 2.0f;
        float maxX = transform.localScale.x / 2.0f;
        float minY = -transform.localScale.y / 2.0f;
        float maxY = transform.localScale.y / 2.0f;
        float minZ = -transform.localScale.z / 2.0f;

        // With localScale.x = 10 and SideWidth = 2, the centre strip is 6 wide.
        float centerWidth = maxX - minX - SideWidth * 2;

        // leftSide
        vertices.Add(new Vector3(minX, minY, minZ));
        vertices.Add(new Vector3(minX, maxY, minZ));
        vertices.Add(new Vector3(minX + SideWidth, minY, minZ));
        vertices.Add(new Vector3(minX + SideWidth, maxY, minZ));
        uvs.Add(new Vector2(0, 0));
        uvs.Add(new Vector2(0, 1));
        uvs.Add(new Vector2(1, 0));
        uvs.Add(new Vector2(1, 1));

        // center
        vertices.Add(new Vector3(minX + SideWidth, minY, minZ));
        vertices.Add(new Vector3(minX + SideWidth, maxY, minZ));
        vertices.Add(new Vector3(maxX - SideWidth, minY, minZ));
        vertices.Add(new Vector3(maxX - SideWidth, maxY, minZ));
        uvs.Add(new Vector2(0, 0));
        uvs.Add(new Vector2(0, 1));
        // The texture repeats once per CenterBaseWidth units. With a centre width of 6 and a
        // CenterBaseWidth of 2, u runs to 3, giving three tiles, while the side caps always show
        // the texture once.
        uvs.Add(new Vector2(centerWidth / CenterBaseWidth, 0));
        uvs.Add(new Vector2(centerWidth / CenterBaseWidth, 1));

        // rightSide
        vertices.Add(new Vector3(maxX - SideWidth, minY, minZ));
        vertices.Add(new Vector3(maxX - SideWidth, maxY, minZ));
        vertices.Add(new Vector3(maxX, minY, minZ));
        vertices.Add(new Vector3(maxX, maxY, minZ));
        uvs.Add(new Vector2(0, 0));
        uvs.Add(new Vector2(0, 1));
        uvs.Add(new Vector2(1, 0));
        uvs.Add(new Vector2(1, 1));

        int[] indicesLeft = new int[] { 0, 1, 2, 3 };
        int[] indicesCenter = new int[] { 4, 5, 6, 7 };
        int[] indocesRight = new int[] { 8, 9, 10, 11 };

        Mesh mesh = new Mesh();
        mesh.vertices = vertices.ToArray();
        mesh.uv = uvs.ToArray();
        // One submesh per strip, so renderer.materials index 0, 1 and 2 paint left, centre and
        // right in turn.
        mesh.subMeshCount = 3;

        // Four indices in a strip make two triangles, one quad per submesh.
        mesh.SetTriangleStrip(indicesLeft, 0);
        mesh.SetTriangleStrip(indicesCenter, 1);
        mesh.SetTriangleStrip(indocesRight, 2);

        mesh.RecalculateNormals();

        mesh.name = "SWAMP";

        GameObject swamp = Instantiate(this.mesh) as GameObject;
        swamp.GetComponent<MeshFilter>().mesh = mesh;
        swamp.renderer.materials = renderer.materials;
        swamp.name = "SWAMP";
        swamp.transform.position = transform.position;
        swamp.transform.parent = transform;

        // The child now draws the block, so the block's own renderer is turned off to avoid
        // drawing it twice.
        renderer.enabled = false;
    }
}
