/*
 * Builds a row of wall quads from a sprite prefab by writing their corner and UV arrays. Start
 * makes eight 200-unit-wide segments through MakeWall, and Update copies the inspector arrays to
 * segment 4 once each time testFlag is set, if that segment exists.
 */
using UnityEngine;

public class Test : MonoBehaviour {

	public GameObject prefabSprite;

	public bool testFlag;

	public Vector3[] vertices = {
		new Vector3(-128f, 64f, 0),
		new Vector3(-128f, -64f, 0),
		new Vector3(128f, -64f, 0),
		new Vector3(128f, 32f, 0)
	};

	public Vector2[] uvs = {
		new Vector2(0, 1),
		new Vector2(0, 0),
		new Vector2(1, 0),
		new Vector2(1, 1)
	};

	private GameObject[] sprite = new GameObject[8];

	// Use this for initialization
	void Start () {
		for(int i = 0; i < 8; i++){
			if(i == 4){
				// Tops of -100000 make MakeWall return null for this slot.
				sprite[i] = MakeWall((int)(200f*(i-3.5f)), -100000, (int)(200f*(i-2.5f)), -100000, -500, -1f);
			}else{
				// For i=0, x spans -700 to -500 with tops at 0 and 10.
				sprite[i] = MakeWall((int)(200f*(i-3.5f)), 10*i, (int)(200f*(i-2.5f)), 10*i + 10, -500, -1f);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(testFlag && sprite[4] != null){
			sprite[4].GetComponent<SimpleSprite>().SetVertices(vertices);
			sprite[4].GetComponent<SimpleSprite>().SetUVS(uvs);
			testFlag = false;
		}
	}

	/// <summary>
	/// Returns null for zero width or for a top at or below -100000.
	/// </summary>
	public GameObject MakeWall(int startX, int startY, int endX, int endY, int bottom, float posZ){
		if(startX == endX){
			return null;
		}

		if(startY <= -100000 || endY <= -100000){
			return null;
		}

		GameObject wall = (GameObject)Instantiate(prefabSprite, new Vector3(0,0,posZ), Quaternion.identity);

		WallScript my = wall.GetComponent<WallScript>();

		// Corners are 0 top-left, 1 bottom-left, 2 bottom-right and 3 top-right.
		my.vertices[0].x = my.vertices[1].x = startX;
		my.vertices[2].x = my.vertices[3].x = endX;
		my.vertices[1].y = my.vertices[2].y = bottom;
		my.vertices[0].y = startY;
		my.vertices[3].y = endY;

		// Each UV is the position divided by 256, so x -700 gives u -2.734.
		my.uvs[0].x = my.uvs[1].x = startX/256f;
		my.uvs[2].x = my.uvs[3].x = endX/256f;
		my.uvs[1].y = my.uvs[2].y = bottom/256f;
		my.uvs[0].y = startY/256f;
		my.uvs[3].y = endY/256f;

		my.SetUp();

		return wall;
	}
	
	/// <summary>
	/// Moves only the bottom corners and their UVs, then calls SetUp as MakeWall does.
	/// </summary>
	public void ChangeBottom(WallScript instance, int bottom){
		instance.vertices[1].y = instance.vertices[2].y = bottom;
		instance.uvs[1].y = instance.uvs[2].y = bottom/256f;

		instance.SetUp();
	}

}
