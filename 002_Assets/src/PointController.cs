/*
 * Makes a clickable square from a WallScript on the same object. Awake sets its four corners to
 * ±18 and calls SetUp, Start tints it cyan, and each Fire1 press tests the mouse's world position
 * against the square. A hit sets collision and turns it red, while a miss clears collision and
 * restores cyan. setSmallPoint shrinks the corners to ±10, and isCollision reports the last
 * click's result.
 */
using UnityEngine;

public class PointController : MonoBehaviour {

	int type;
	bool collision;

	// Use this for initialization
	void Awake () {
		type = 0;
		collision = false;

		// Corner order as read by click: 0 top-left, 1 bottom-left, 2 bottom-right, 3 top-right,
		// each an offset from the object's position.
		GetComponent<WallScript>().vertices[0].x = -18.0f;
		GetComponent<WallScript>().vertices[0].y = 18.0f;
		GetComponent<WallScript>().vertices[3].x = 18.0f;
		GetComponent<WallScript>().vertices[3].y = 18.0f;
		GetComponent<WallScript>().vertices[1].x = -18.0f;
		GetComponent<WallScript>().vertices[1].y = -18.0f;
		GetComponent<WallScript>().vertices[2].x = 18.0f;
		GetComponent<WallScript>().vertices[2].y = -18.0f;
		GetComponent<WallScript>().SetUp();
	}

	void Start() {
		GetComponent<WallScript>().SetColor(new Color(0.0f, 1.0f, 1.0f, 1.0f));
	}

	// Update is called once per frame
	void Update () {
		if (Input.GetButtonDown("Fire1")) {
			click();
		}
	}

	void Initialize(int type){
		this.type = type;

	}

	public void click(){
		Vector3 mouseVec = Camera.main.ScreenToWorldPoint( Input.mousePosition );
		float vec0x = GetComponent<WallScript>().vertices[0].x;
		float vec3x = GetComponent<WallScript>().vertices[3].x;
		float vec0y = GetComponent<WallScript>().vertices[0].y;
		float vec1y = GetComponent<WallScript>().vertices[1].y;

		// Bounds are strict, so a click exactly on an edge is a miss; e.g. at position (5,0) with
		// ±18 corners, x must lie strictly between -13 and 23.
		if (mouseVec.x > transform.position.x + vec0x) {
			if (mouseVec.x < transform.position.x + vec3x) {
				if (mouseVec.y > transform.position.y + vec1y) {
					if (mouseVec.y < transform.position.y + vec0y) {
						collision = true;
						GetComponent<WallScript>().SetColor(new Color(1.0f, 0.0f, 0.0f, 1.0f));
						return;
					}
				}
			}
		}
		collision = false;
		GetComponent<WallScript>().SetColor(new Color(0.0f, 1.0f, 1.0f, 1.0f));
	}

	public void setSmallPoint(){
		GetComponent<WallScript>().vertices[0].x = -10.0f;
		GetComponent<WallScript>().vertices[0].y = 10.0f;
		GetComponent<WallScript>().vertices[3].x = 10.0f;
		GetComponent<WallScript>().vertices[3].y = 10.0f;
		GetComponent<WallScript>().vertices[1].x = -10.0f;
		GetComponent<WallScript>().vertices[1].y = -10.0f;
		GetComponent<WallScript>().vertices[2].x = 10.0f;
		GetComponent<WallScript>().vertices[2].y = -10.0f;
		GetComponent<WallScript>().SetUp();
	}

	public bool isCollision(){
		return collision;
	}

	public void setPosition(float x, float y, float z){

		Vector3 newVec = new Vector3(x, y, z);
		transform.position = newVec;
	}
}
