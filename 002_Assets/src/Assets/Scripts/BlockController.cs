/*
 * Controls one editable wall segment of a course: it builds the wall's four-corner outline through
 * WallScript, lets the user select it with the mouse, and reshapes or moves it by dragging six
 * handle objects. Update turns mouse input into a click, then per-frame drag calls, then a
 * release. click picks a drag mode from the handle or region that was hit, drag applies the cursor
 * movement in that mode, and release optionally snaps to the GUI grid and writes the result to the
 * map block and the Block data. Selection changes are requested through flags that the next Update
 * applies, which also registers the block with the GUI and course and creates the handles. Blocks
 * linked as previous and next neighbours limit horizontal resizing, and a block whose start height
 * is -100000 is turned into a lowered "hell" wall that a GUI button can restore.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BlockController : MonoBehaviour {

	/// <summary>
	/// Prefab cloned by setPoints for each of the six handle objects.
	/// </summary>
	public GameObject point;

	/// <summary>
	/// Snap step for release; Update replaces it every frame with the GUI's grid size before any
	/// early return, so the initial 25 only holds before the first Update.
	/// </summary>
	private float GRID = (float)25;
	/// <summary>
	/// Height of the hit-test triangles below the top edge in isClickLeft and isClickRight.
	/// </summary>
	private const float DEPTH = 1000f;
	/// <summary>
	/// Smallest width a horizontal resize in drag modes 20 and 21 may leave; a step that would make
	/// vertex[3].x - vertex[0].x fall below 25 is skipped.
	/// </summary>
	private const float BASE_GRID = 25f;

	/// <summary>
	/// id and layer are parsed from the object name in Initialize; layer also indexes color, so it
	/// must be 0 to 4.
	/// </summary>
	private int id;
	private int layer;
	/// <summary>
	/// Also takes the handle drag modes 18 to 22 chosen in click; the button-up step in Update
	/// drops any value above 1 back to 1.
	/// </summary>
	private int selectMode; // 0 : not selected, 1 : selected, 2 : move
	/// <summary>
	/// Set by click when this block was hit and cleared by release; Update only forwards the held
	/// button to drag while it is true.
	/// </summary>
	private bool clicked; // downned Mouse
	/// <summary>
	/// isSelected and isUnselected are requests; the next Update applies and clears them, so
	/// selection changes take effect one frame later.
	/// </summary>
	private bool isSelected;
	private bool isUnselected;
	/// <summary>
	/// True while the wall is shown in its lowered form from createHellBlock; it blocks clicks and
	/// enables the back button in OnGUI.
	/// </summary>
	private bool isHell;

	private string selectBlockName;

	/// <summary>
	/// Cursor screen position at click time; its z of 1 is the depth drag uses for every
	/// ScreenToWorldPoint call.
	/// </summary>
	private Vector3 screenPoint;
	/// <summary>
	/// Cursor world position from the previous click or drag step, so each drag step measures only
	/// the movement since the last frame.
	/// </summary>
	private Vector3 worldPoint;
	/// <summary>
	/// Neighbouring wall objects; drag uses them to stop resizing into a neighbour, and the hell
	/// code reads their positions and heights.
	/// </summary>
	private GameObject preBlock;
	private GameObject nextBlock;
	private Vector3 currentScreenPoint;
	private Vector3 currentPosition;
	/// <summary>
	/// Last drag step, read by Update to replay the same movement on the other selected blocks.
	/// </summary>
	private Vector3 delta;

	/// <summary>
	/// Corner points relative to transform.position: 0 is the start of the top edge, 3 its end, and
	/// 1 and 2 the bottom corners under them.
	/// </summary>
	private Vector3[] vertex = new Vector3[4];
	/// <summary>
	/// Normal wall colour per layer, picked as color[layer]; selection paints the wall red instead.
	/// </summary>
	private Color[] color = new Color[] {
		new Color(255/255f, 219/255f, 0, 1),
		Color.cyan,
		new Color(175/255f, 1, 49/255f, 1),
		new Color(243/255f, 132/255f, 243/255f, 1),	
		Color.white
	};
	/// <summary>
	/// Handles shown while selected: 0 at the start vertex, 1 at the end vertex, 2 at the top-edge
	/// midpoint, and 3, 4 and 5 placed 200 units below 2, 0 and 1.
	/// </summary>
	private GameObject[] points = new GameObject[6];
	
	private GUIController gui;
	private MapBlockController map;
	private CourseController course;
	private Block block;
	
	// Use this for initialization`
	void Start () {
		Debug.Log ("--- BlockController Start ---");
		// Looks up the shared GUI and course controllers by their scene object names.
		gui = (GUIController)GameObject.Find("GUI").GetComponent ("GUIController");
		course = (CourseController)GameObject.Find("Block").GetComponent("CourseController");
		
		Debug.Log ("layer = "+layer+", id = "+id);
		// The map counterpart's name is built from layer and id, so layer 2 and id 15 give
		// mapblock2_15; if it is not found here, Update keeps retrying while map is null.
		GameObject obj = GameObject.Find ("mapblock" + layer + "_" + id);
		if(obj != null){
			map = (MapBlockController)obj.GetComponent("MapBlockController");
		}
		if(map == null) {
			Debug.Log("--- 654 ---");
		}
	}

	/// <summary>
	/// Removes the handle objects together with the block so none stay behind in the scene.
	/// </summary>
	void OnDestroy(){
		Destroy (points[0]);
		Destroy (points[1]);
		Destroy (points[2]);
		Destroy (points[3]);
		Destroy (points[4]);
		Destroy (points[5]);
	}
	
	/// <summary>
	/// Sets up the wall from saved Block data: reads layer and id from the name, copies only x and
	/// y of each vertex so z stays 0, and hands a separate array to WallScript.
	/// </summary>
	public void Initialize(Block obj){
		// The name must hold the layer as one digit at index 5 and the id from index 7 on; a name
		// abcde2_15 gives layer 2 and id 15, and any other layout makes int.Parse throw.
		id = int.Parse (this.name.Substring (7));
		layer = int.Parse (this.name.Substring (5, 1));
		Debug.Log("--- BlockController Initialize --- : "+id+", vertex[3] = "+obj.vertex[3]);
		clicked = false;

		Vector3[] vert = new Vector3[4];
		vert[0].x = obj.vertex[0].x; vert[0].y = obj.vertex[0].y;
		vert[3].x = obj.vertex[3].x; vert[3].y = obj.vertex[3].y;
		vert[1].x = obj.vertex[1].x; vert[1].y = obj.vertex[1].y;
		vert[2].x = obj.vertex[2].x; vert[2].y = obj.vertex[2].y;
		
		// vertex receives copies of the same points, so vertex and the array given to WallScript
		// start equal but are separate arrays.
		vertex [0] = vert [0];
		vertex [1] = vert [1];
		vertex [2] = vert [2];
		vertex [3] = vert [3];
		GetComponent<WallScript> ().vertices = vert;
		GetComponent<WallScript> ().SetUp ();
		this.gameObject.GetComponent<WallScript> ().SetColor (color[layer]);
		// Kept so release can write the final position and vertices back to this Block.
		this.block = obj;
	}
	
	/// <summary>
	/// Sets up a default wall without Block data: a flat top 100 units wide at local height 0, with
	/// the bottom at -10000.
	/// </summary>
	public void Initialize(){
		id = int.Parse (this.name.Substring (7));
		layer = int.Parse (this.name.Substring (5, 1));
		Debug.Log ("--- BlockController Initialize --- : " + id);
		clicked = false;
		
		Vector3[] vert = new Vector3[4];
		vert [0].x = 0.0f;
		vert [0].y = 0.0f;
		vert [3].x = 100.0f;
		vert [3].y = 0.0f;
		vert [1].x = 0.0f;
		vert [1].y = -10000.0f;
		vert [2].x = 100.0f;
		vert [2].y = -10000.0f;
		
		vertex [0] = vert [0];
		vertex [1] = vert [1];
		vertex [2] = vert [2];
		vertex [3] = vert [3];
		GetComponent<WallScript> ().vertices = vert;
		GetComponent<WallScript> ().SetUp ();
		this.gameObject.GetComponent<WallScript> ().SetColor (color[layer]);
	}

	/// <summary>
	/// Runs the per-frame input flow: filter by cursor area and dialogs, apply pending selection
	/// requests, then pass the button's held, pressed and released states to drag, click and
	/// release.
	/// </summary>
	void Update () {
		GRID = gui.getGridSize ();

		Vector3 mouse = Input.mousePosition;
		// The cursor must be at least 110 px from the left edge, 170 px from the right and 100 px
		// from the top. Outside that area the frame is ignored, except for the release of a click
		// already in progress, so a drag that leaves the area still ends.
		if (110f <= mouse.x && mouse.x <= Screen.width - 170
		    && 0 <= mouse.y && mouse.y <= Screen.height - 100) {
		} else if (!(clicked && Input.GetButtonUp ("Fire1"))) {
			return;
		}

		// Nothing is handled while a save, load or mecha dialog is open or during a two-finger
		// touch.
		if(gui.getSaveDialog() || gui.getLoadDialog() || gui.getMechaDialog() || Input.touchCount == 2){
			return;
		}

		// A start height of exactly -100000 marks a wall that should be shown in the hell state;
		// isHell stops this from repeating every frame.
		if(vertex[0].y == -100000.0f && !isHell){
			createHellBlock();
		}

		// Retries the map lookup that Start may have made before the map block existed or before
		// layer and id were set.
		if(map == null){
			GameObject obj = GameObject.Find ("mapblock" + layer + "_" + id);
			if (obj != null) {
				map = (MapBlockController)obj.GetComponent ("MapBlockController");
			}
		}

		// Applies a pending selection: red colour, mode 1, this block's index and layer in the
		// course, this Block and name in the GUI, then the handles are created or moved.
		if (isSelected) {
			this.gameObject.GetComponent<WallScript>().SetColor(new Color(1f, 0f, 0f, 1));
			selectMode = 1;

			if(course != null){
				course.setCurrentIndex(id, layer);
				course.setCurrentLayer(layer);
			}
			if(gui != null){
				gui.setSelectBlocks(block);
				gui.setSelectBlockName(this.name);
			}
			if(map != null){
				map.selected();
			}
			setPoints();
			isSelected = false;
		}

		// Applies a pending deselection: the layer colour returns, mode goes to 0, and the handles
		// are destroyed and their slots set to null so setPoints recreates them next time.
		if (isUnselected) {
			this.gameObject.GetComponent<WallScript>().SetColor(color[layer]);
			selectMode = 0;
			if(map != null){
				map.unselected();
			}
			Destroy (points[0]);
			Destroy (points[1]);
			Destroy (points[2]);
			Destroy (points[3]);
			Destroy (points[4]);
			Destroy (points[5]);
			points [0] = null;
			points [1] = null;
			points [2] = null;
			points [3] = null;
			points [4] = null;
			points [5] = null;
			isUnselected = false;
		}

		// While the button is held, only a block that took the click drags; Vector3.back tells
		// drag to use its own cursor movement.
		if (Input.GetButton ("Fire1")) {
			if (clicked) {
				Debug.Log ("BlockController Update...");
				drag (Input.mousePosition, selectMode, Vector3.back);

				// In modes 2 and 6 with several blocks selected, this block's delta goes to each
				// other block as drag's third argument, so they all move by exactly the same
				// amount.
				if(selectMode == 2 || selectMode == 6){
					if(gui.getSelectBlocks().Count > 1){
						for(int i = 0; i < gui.getSelectBlocks().Count; i++){
							Block block = gui.getSelectBlocks()[i];
							if(block.name != this.name){
								GameObject obj1 = GameObject.Find(block.name);
								BlockController controller = obj1.GetComponent<BlockController>();
								controller.drag(Input.mousePosition, selectMode, delta);
							}
						}
					}
				}
			}
		}
		// A hell block ignores presses; its only control is the back button from OnGUI.
		if(Input.GetButtonDown("Fire1")){
			if(!isHell){
				click ();
			}
		}
		if (Input.GetButtonUp ("Fire1")) {
			// The selection list is copied first because release clears the GUI's selection when
			// its mode is above 0, and the other selected blocks still have to be released
			// afterwards.
			List<Block> selectBlocks = new List<Block>(gui.getSelectBlocks());
			release (selectMode);
			if(selectMode == 2 || selectMode == 6){
				if(selectBlocks.Count > 1){
					for(int i = 0; i < selectBlocks.Count; i++){
						Block block = selectBlocks[i];
						if(block.name != this.name){
							GameObject obj1 = GameObject.Find(block.name);
							BlockController controller = obj1.GetComponent<BlockController>();
							controller.release (selectMode);
						}
					}
				}
			}
			// Ends any drag mode; the block stays selected in mode 1.
			if (selectMode > 1) {
				selectMode = 1;
			}
		}
	}

	/// <summary>
	/// In the hell state, draws a back button offset from the previous block's screen position by
	/// that block's end vertex; pressing it restores the wall through destroyHell. preBlock must be
	/// set for this.
	/// </summary>
	void OnGUI (){
		if (isHell) {
			Vector3 pos = Camera.main.WorldToScreenPoint (preBlock.transform.position);
			float width = preBlock.GetComponent<BlockController>().vertex[3].x;
			float height = preBlock.GetComponent<BlockController>().vertex[3].y;
			if(GUI.Button(new Rect(pos.x + width, pos.y - height, 50, 30), "back")){
				destroyHell();
			}
		}
	}

	public bool isClicked(){
		return clicked;
	}

	public int getID(){
		return id;
	}

	public bool getIsHell(){
		return isHell;
	}

	/// <summary>
	/// Lets another block set the drag reference point, so grouped blocks start measuring from the
	/// same cursor position.
	/// </summary>
	public void setWorldPoint(Vector3 point){
		worldPoint = point;
	}

	public int getMode(){
		return selectMode;
	}
	
	/// <summary>
	/// selected and unselected only set request flags; Update applies them on its next frame.
	/// </summary>
	public void selected(){
		isSelected = true;
	}
	
	public void unselected(){
		isUnselected = true;
	}

	public Vector3 getWorldPoint(){
		return worldPoint;
	}

	/// <summary>
	/// Reads the corners from WallScript rather than from vertex; the two can differ, for example
	/// after createHellBlock has lowered only WallScript's corners.
	/// </summary>
	public Vector3[] getVertices(){
		return GetComponent<WallScript> ().vertices;
	}
	
	/// <summary>
	/// Width of the top edge from WallScript's corners; with corner 0 at x 0 and corner 3 at x 100
	/// it returns 100.
	/// </summary>
	public float getWidth(){
		return GetComponent<WallScript> ().vertices[3].x - GetComponent<WallScript> ().vertices[0].x;
	}

	/// <summary>
	/// Takes corners in world coordinates: the block is moved to vec[0] and every corner is stored
	/// relative to it, so vertex[0] ends up at local (0, 0). Only x and y are converted; the z
	/// values in vertex are left as they were.
	/// </summary>
	public void setVertices(Vector3[] vec){
		Debug.Log ("--- setVertices ---");
		// vec[0] = start terminal, vec[3] = end terminal
		Vector3 pos = new Vector3 (vec [0].x, vec [0].y, vec[0].z);
		transform.position = pos;
		vertex [0].x = vec [0].x - transform.position.x;
		vertex [0].y = vec [0].y - transform.position.y;
		vertex [3].x = vec [3].x - transform.position.x;
		vertex [3].y = vec [3].y - transform.position.y;
		vertex [1].x = vec [1].x - transform.position.x;
		vertex [1].y = vec [1].y - transform.position.y;
		vertex [2].x = vec [2].x - transform.position.x;
		vertex [2].y = vec [2].y - transform.position.y;

		if (vertex [0].y == -100000.0f) {
			vertex[0].y = preBlock.GetComponent<BlockController>().getVertices()[0].y;
			vertex[3].y = nextBlock.GetComponent<BlockController>().getVertices()[0].y;
			vertex[1].y = -10000.0f;
			vertex[2].y = -10000.0f;
		} 

		GetComponent<WallScript> ().vertices = vertex;
		GetComponent<WallScript> ().SetUp ();
	}

	/// <summary>
	/// Replaces vertex with the caller's array instead of copying it, so later in-place edits here
	/// also change the caller's array; no conversion to local coordinates is done.
	/// </summary>
	public void setVertex(Vector3[] vec){
		vertex = vec;
		GetComponent<WallScript> ().vertices = vec;
		GetComponent<WallScript> ().SetUp ();
	}

	/// <summary>
	/// Tests whether the world-space mouse point lies in the triangle formed by the start of the
	/// top edge, its end, and the point DEPTH below the start. Each d is a 2D cross product that
	/// tells which side of one edge the point is on; three equal signs, or zeros, mean inside or on
	/// the border.
	/// </summary>
	private bool isClickLeft(Vector3 mouse){
		float vx = vertex[0].x + this.transform.position.x, vy = vertex[0].y + this.transform.position.y;
		float ex = vertex[3].x + this.transform.position.x, ey = vertex[3].y + this.transform.position.y;
		float vx2 = vertex[0].x + this.transform.position.x, vy2 = vertex[0].y - DEPTH + this.transform.position.y;
		float mousex = mouse.x, mousey = mouse.y;
		float d1 = (vx2 - ex) * (mousey - ey) - (vy2 - ey) * (mousex - ex);
		float d2 = (vx - vx2) * (mousey - vy2) - (vy - vy2) * (mousex - vx2);
		float d3 = (ex - vx) * (mousey - vy) - (ey - vy) * (mousex - vx);
		
		if ( (d1 <= 0 && d2 <= 0 && d3 <= 0) || (d1 >= 0 && d2 >= 0 && d3 >= 0) ){
			Debug.Log("--- click left triangle ---");
			return true;
		}
		return false;
	}

	/// <summary>
	/// Same test with the third corner DEPTH below the end; together the two triangles cover the
	/// band from the top edge down 1000 units, so a press anywhere in it counts as a body hit.
	/// </summary>
	private bool isClickRight(Vector3 mouse){
		float vx = vertex[0].x + this.transform.position.x, vy = vertex[0].y + this.transform.position.y;
		float ex = vertex[3].x + this.transform.position.x, ey = vertex[3].y + this.transform.position.y;
		float dx = vertex[3].x + this.transform.position.x, dy = vertex[3].y - DEPTH + this.transform.position.y;
		float mousex = mouse.x, mousey = mouse.y;
		float d1 = (dx - ex) * (mousey - ey) - (dy - ey) * (mousex - ex);
		float d2 = (vx - dx) * (mousey - dy) - (vy - dy) * (mousex - dx);
		float d3 = (ex - vx) * (mousey - vy) - (ey - vy) * (mousex - vx);
		
		if ( (d1 <= 0 && d2 <= 0 && d3 <= 0) || (d1 >= 0 && d2 >= 0 && d3 >= 0) ){
			Debug.Log("--- click right triangle ---");
			return true;
		}
		return false;
	}

	/// <summary>
	/// True when the mouse is within 30 world units of the start vertex, comparing the squared
	/// distance against 900 instead of taking a square root; an offset of (20, 20) gives 800 and
	/// hits.
	/// </summary>
	private bool isVertexLeft(Vector3 mouse){
		float dx = (mouse.x - this.vertex [0].x - this.transform.position.x)
				* (mouse.x - this.vertex [0].x - this.transform.position.x);
		float dy = (mouse.y - this.vertex [0].y - this.transform.position.y)
				* (mouse.y - this.vertex [0].y - this.transform.position.y);
		float dist = dx + dy;

		if(dist < 30 * 30){
			Debug.Log("--- click left vertex ---");
			return true;
		}
		return false;
	}

	/// <summary>
	/// Same 30-unit radius test around the end vertex.
	/// </summary>
	private bool isVertexRight(Vector3 mouse){
		float dx = (mouse.x - this.vertex [3].x - this.transform.position.x)
				* (mouse.x - this.vertex [3].x - this.transform.position.x);
		float dy = (mouse.y - this.vertex [3].y - this.transform.position.y)
				* (mouse.y - this.vertex [3].y - this.transform.position.y);
		float dist = dx + dy;
		
		if (dist < 30 * 30) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Squared distance from the mouse to the top-edge segment. The projection parameter along the
	/// edge is clamped to 0..1 to get the nearest point on the segment, and a distance below 1300
	/// squared units (about 36) counts as a hit. A zero-length edge first checks a 40-unit radius
	/// around the start vertex.
	/// </summary>
	private bool isClickTop(Vector3 mouse){
		float bx = this.transform.position.x, by = this.transform.position.y;
		float dx = vertex[3].x + bx - (vertex[0].x + bx), dy = vertex[3].y + by - (vertex[0].y + by);
		float l2 = dx * dx + dy * dy;
		float distMin = 10000f;
		if(l2 == 0){
			distMin = (vertex[0].x + bx - mouse.x) * (vertex[0].x + bx - mouse.x) + (vertex[0].y + by - mouse.y) * (vertex[0].y + by - mouse.y);
			if(distMin < 40 * 40){
				return true;
			}
		}
		// t is the dot product of the edge with the vector from the mouse to the start, so -t / l2
		// is the nearest point's position along the edge; an edge of (100, 0) starting at x 0 with
		// the mouse at x 30 gives t = -3000, l2 = 10000 and 0.3.
		float t = dx * (vertex[0].x + bx - mouse.x) + dy * (vertex[0].y + by - mouse.y);
		float dist = -(t / l2);
		if(dist < 0){
			dist = 0;
		}
		if(dist > 1){
			dist = 1;
		}
		float sx = dist * dx + vertex[0].x + bx;
		float sy = dist * dy + vertex[0].y + by;
		distMin = (sx - mouse.x) * (sx - mouse.x) + (sy - mouse.y) * (sy - mouse.y);
		if(distMin < 1300f){
			return true;
		}
		return false;
	}

	/// <summary>
	/// Handles a press on this block: notifies the existing handles, records what was hit, then
	/// either starts a drag mode on an already selected block or requests selection of an
	/// unselected one.
	/// </summary>
	private void click(){
		for(int i = 0; i < points.Length; i++){
			if(points[i] != null){
				points[i].GetComponent<PointController>().click ();
			}
		}

		// Flags 0 and 1 are body hits, 3 and 4 the end vertices, and 5 to 10 the handles 3, 0, 1,
		// 2, 4 and 5 in that order; flag 2 is always false here.
		bool[] flag = new bool[11];
		flag [0] = isClickLeft (Camera.main.ScreenToWorldPoint (Input.mousePosition));
		flag [1] = isClickRight (Camera.main.ScreenToWorldPoint (Input.mousePosition));
		flag [2] = false;
		flag [3] = isVertexLeft (Camera.main.ScreenToWorldPoint (Input.mousePosition));
		flag [4] = isVertexRight (Camera.main.ScreenToWorldPoint (Input.mousePosition));
		flag [5] = (points[3] != null) ? points[3].GetComponent<PointController>().isCollision () : false;
		flag [6] = (points[0] != null) ? points[0].GetComponent<PointController>().isCollision () : false;
		flag [7] = (points[1] != null) ? points[1].GetComponent<PointController>().isCollision () : false;
		flag [8] = (points[2] != null) ? points[2].GetComponent<PointController>().isCollision () : false;
		flag [9] = (points[4] != null) ? points[4].GetComponent<PointController>().isCollision () : false;
		flag [10] = (points[5] != null) ? points[5].GetComponent<PointController>().isCollision () : false;
		// Presses at a screen y of 525 px or more are ignored for hit testing.
		if (Input.mousePosition.y < 525f) {
			if (flag [0] || flag [1] || flag [2] || flag [3] || flag [4] || flag [5] || flag [6]
				|| flag [7] || flag [8] || flag [9] || flag [10]) {
				clicked = true;
				// On an already selected block, the course is saved to temp.ccd and the chosen
				// mode is recorded with UndoSystem before dragging starts. Handles are checked in
				// the order 0, 1, 4, 5, 2, 3, so overlapping handles resolve to the first; a body
				// or vertex hit without a handle keeps mode 1, in which drag changes nothing.
				if (selectMode >= 1) {
					selectMode = 1;
					gui.saveCourse("temp.ccd");
					if (flag [6]) {
						UndoSystem.setHistory (18, this.gameObject);
						selectMode = 18;
					} else if (flag [7]) {
						UndoSystem.setHistory (19, this.gameObject);
						selectMode = 19;
					} else if (flag [9]) {
						UndoSystem.setHistory (20, this.gameObject);
						selectMode = 20;
					} else if (flag [10]) {
						UndoSystem.setHistory (21, this.gameObject);
						selectMode = 21;
					} else if (flag [8]) {
						UndoSystem.setHistory(22, this.gameObject);
						selectMode = 22;
					} else if (flag [5]) {
						UndoSystem.setHistory (2, this.gameObject);
						selectMode = 2;
					}
					// Depth 1 for the screen-to-world conversion; drag reuses this z for every
					// later conversion, so the start point and later cursor points are measured at
					// the same depth.
					screenPoint = Input.mousePosition;
					screenPoint.z = 1f;
					worldPoint = Camera.main.ScreenToWorldPoint (screenPoint);

					// In grouped mode 6, every other selected block gets the same starting cursor
					// point.
					if(selectMode == 6 && gui.getSelectBlocks().Count > 1){
						for(int i = 0; i < gui.getSelectBlocks().Count; i++){
							Block block = gui.getSelectBlocks()[i];
							if(block.name != this.name){
								GameObject obj1 = GameObject.Find(block.name);
								BlockController controller = obj1.GetComponent<BlockController>();
								controller.setWorldPoint(worldPoint);
							}
						}
					}
				} else if(selectMode == 0 && gui.getSelectLayer() == layer) {
					if(!gui.getGrouping()){
						gui.clearSelectBlocks();
					}
					selected ();
				}
			}
		}
		
		// A press that missed this block deselects it unless grouping is on, so clicking elsewhere
		// drops each block that was not hit.
		if (!clicked && !gui.getGrouping()) {
			unselected ();
		}
	}

	/// <summary>
	/// Applies one drag step. delta is the cursor's world movement since the last step, or the
	/// given depth vector when that is not Vector3.back, with z forced to 0. The mode decides what
	/// changes: 2 moves the whole block, 18 and 19 raise or lower one end, 20 and 21 move the left
	/// or right edge, and 22 and 6 shift both ends vertically; the handles follow and WallScript is
	/// rebuilt.
	/// </summary>
	public void drag(Vector3 pos, int mode, Vector3 depth){
		currentScreenPoint = new Vector3 (pos.x, pos.y, screenPoint.z);
		currentPosition = Camera.main.ScreenToWorldPoint (new Vector3 (pos.x, pos.y, screenPoint.z));
		// With worldPoint (100, 50) and the cursor now at (112, 47), delta is (12, -3); worldPoint
		// then becomes the cursor point, so the next frame only adds new movement.
		delta = currentPosition - worldPoint;
		if(depth != Vector3.back){
			Debug.Log("--- \\('0')/ --- : "+depth);
			delta = depth;
		}
		Debug.Log ("delta = "+delta);
		worldPoint = currentPosition;
		delta.z = 0f;
		switch (mode) {
		case 1:
			break;
		case 2:
			// Move mode shifts the block and every existing handle by the same step; the vertices
			// stay unchanged because they are relative to the transform.
			this.transform.position += delta; // 移動量
			for(int i = 0; i < 6; i++){
				if(points[i] != null){
					points[i].transform.position += delta;
				}
			}
			break;
		case 18: 
			// The end nearest the cursor moves: a cursor x right of the block's origin plus half
			// its width adjusts vertex[3], otherwise vertex[0]. Only y changes, so the top edge
			// tilts.
			if(currentPosition.x > base.transform.position.x + (vertex[3].x - vertex[0].x)/2){
				vertex[3].y += delta.y;
				points[1].GetComponent<PointController>().setPosition(transform.position.x + vertex[3].x, transform.position.y + vertex[3].y, 10*layer - 0.5f);
			} else {
				vertex[0].y += delta.y;
				points[0].GetComponent<PointController>().setPosition(transform.position.x + vertex[0].x, transform.position.y + vertex[0].y, 10*layer - 0.5f);
			}

			// Handle 2 goes to the top-edge midpoint: x is half the width right of the origin, y
			// is the lower end plus half the height difference. For ends at 0 and 50 both branches
			// give 25.
			if(vertex[3].y > vertex[0].y){
				points[2].GetComponent<PointController>().setPosition(transform.position.x + (vertex[3].x - vertex[0].x)/2, transform.position.y + (vertex[3].y - vertex[0].y)/2+ vertex[0].y, 10*layer - 0.5f);
			} else {
				points[2].GetComponent<PointController>().setPosition(transform.position.x + (vertex[3].x - vertex[0].x)/2, transform.position.y + (vertex[0].y - vertex[3].y)/2+ vertex[3].y, 10*layer - 0.5f);
			}
			points[3].transform.position = points[2].transform.position + new Vector3(0, -200f, 0);
			points[4].transform.position = points[0].transform.position + new Vector3(0, -200f, 0);
			points[5].transform.position = points[1].transform.position + new Vector3(0, -200f, 0);

			// Only the two top corners are written into WallScript's array before SetUp; the
			// bottom corners there are kept.
			GetComponent<WallScript> ().vertices [0] = vertex [0];
			GetComponent<WallScript> ().vertices [3] = vertex [3];
			GetComponent<WallScript> ().SetUp ();
			screenPoint = currentScreenPoint;
			break;
		// Mode 19 behaves exactly as mode 18; which end moves depends on the cursor's x, not on
		// which handle was grabbed.
		case 19:
			if(currentPosition.x > base.transform.position.x + (vertex[3].x - vertex[0].x)/2){
				vertex[3].y += delta.y;
				points[1].GetComponent<PointController>().setPosition(transform.position.x + vertex[3].x, transform.position.y + vertex[3].y, 10*layer - 0.5f);
			} else {
				vertex[0].y += delta.y;
				points[0].GetComponent<PointController>().setPosition(transform.position.x + vertex[0].x, transform.position.y + vertex[0].y, 10*layer - 0.5f);
			}
			
			if(vertex[3].y > vertex[0].y){
				points[2].GetComponent<PointController>().setPosition(transform.position.x + (vertex[3].x - vertex[0].x)/2, transform.position.y + (vertex[3].y - vertex[0].y)/2+ vertex[0].y, 10*layer - 0.5f);
			} else {
				points[2].GetComponent<PointController>().setPosition(transform.position.x + (vertex[3].x - vertex[0].x)/2, transform.position.y + (vertex[0].y - vertex[3].y)/2+ vertex[3].y, 10*layer - 0.5f);
			}
			points[3].transform.position = points[2].transform.position + new Vector3(0, -200f, 0);
			points[4].transform.position = points[0].transform.position + new Vector3(0, -200f, 0);
			points[5].transform.position = points[1].transform.position + new Vector3(0, -200f, 0);
			
			GetComponent<WallScript> ().vertices [0] = vertex [0];
			GetComponent<WallScript> ().vertices [3] = vertex [3];
			GetComponent<WallScript> ().SetUp ();
			screenPoint = currentScreenPoint;
			break;
		case 20:
			// In the right third of the width, the end edge follows the cursor as long as it does
			// not reach the next block and the width stays at least BASE_GRID; with width 100, a
			// step of -80 would leave 20 and is ignored.
			if(currentPosition.x > base.transform.position.x + vertex[0].x + (vertex[3].x - vertex[0].x) * 2/3f){
				if(!isCollisionRight(delta.x) && (vertex[3].x - vertex[0].x + delta.x) >= BASE_GRID){
					vertex[3].x += delta.x;
					vertex[2].x += delta.x;
					points[1].GetComponent<PointController>().setPosition(transform.position.x + vertex[3].x, transform.position.y + vertex[3].y, 10*layer - 0.5f);
					if(vertex[3].y > vertex[0].y){
						points[2].GetComponent<PointController>().setPosition(transform.position.x + (vertex[3].x - vertex[0].x)/2, transform.position.y + vertex[3].y - (vertex[3].y - vertex[0].y)/2, 10*layer - 0.5f);
					} else if(vertex[3].y == vertex[0].y){
						points[2].GetComponent<PointController>().setPosition(transform.position.x + (vertex[3].x - vertex[0].x)/2, transform.position.y + vertex[3].y, 10*layer - 0.5f);
					} else {
						points[2].GetComponent<PointController>().setPosition(transform.position.x + (vertex[3].x - vertex[0].x)/2, transform.position.y + vertex[0].y - (vertex[0].y - vertex[3].y)/2, 10*layer - 0.5f);
					}
					points[3].transform.position = points[2].transform.position + new Vector3(0, -200f, 0);
					points[5].transform.position = points[1].transform.position + new Vector3(0, -200f, 0);
				} 
			} else if(currentPosition.x < base.transform.position.x + vertex[0].x + (vertex[3].x - vertex[0].x) * 1/3f
			          && !isCollisionLeft(delta.x) && (vertex[3].x - vertex[0].x - delta.x) >= BASE_GRID){
				// In the left third, the origin moves by the x step while the right corners move
				// back by the same amount, so the right edge stays fixed in the world and only the
				// left edge moves; the middle third changes nothing. Vertical movement is dropped
				// first, which also changes the delta field.
				delta.y = 0;
				delta.z = 0;
				base.transform.position += delta;
				vertex[3].x -= delta.x;
				vertex[2].x -= delta.x;
				points[0].GetComponent<PointController>().setPosition(transform.position.x + vertex[0].x, transform.position.y + vertex[0].y, 10*layer - 0.5f);
				if(vertex[3].y > vertex[0].y){
					points[2].GetComponent<PointController>().setPosition(transform.position.x + (vertex[3].x - vertex[0].x)/2, transform.position.y + vertex[3].y - (vertex[3].y - vertex[0].y)/2, 10*layer - 0.5f);
				} else if(vertex[3].y == vertex[0].y){
					points[2].GetComponent<PointController>().setPosition(transform.position.x + (vertex[3].x - vertex[0].x)/2, transform.position.y + vertex[3].y, 10*layer - 0.5f);
				} else {
					points[2].GetComponent<PointController>().setPosition(transform.position.x + (vertex[3].x - vertex[0].x)/2, transform.position.y + vertex[0].y - (vertex[0].y - vertex[3].y)/2, 10*layer - 0.5f);
				}
				points[3].transform.position = points[2].transform.position + new Vector3(0, -200f, 0);
				points[4].transform.position = points[0].transform.position + new Vector3(0, -200f, 0);
			}
			screenPoint = currentScreenPoint;
			
			GetComponent<WallScript> ().vertices = vertex;
			GetComponent<WallScript> ().SetUp ();
			break;
		// Mode 21 resizes exactly as mode 20; the side comes from the third of the width the
		// cursor is in.
		case 21:
			if(currentPosition.x > base.transform.position.x + vertex[0].x + (vertex[3].x - vertex[0].x) * 2/3f){
				if(!isCollisionRight(delta.x) && (vertex[3].x - vertex[0].x + delta.x) >= BASE_GRID){
					vertex[3].x += delta.x;
					vertex[2].x += delta.x;
					points[1].GetComponent<PointController>().setPosition(transform.position.x + vertex[3].x, transform.position.y + vertex[3].y, 10*layer - 0.5f);
					if(vertex[3].y > vertex[0].y){
						points[2].GetComponent<PointController>().setPosition(transform.position.x + (vertex[3].x - vertex[0].x)/2, transform.position.y + vertex[3].y - (vertex[3].y - vertex[0].y)/2, 10*layer - 0.5f);
					} else if(vertex[3].y == vertex[0].y){
						points[2].GetComponent<PointController>().setPosition(transform.position.x + (vertex[3].x - vertex[0].x)/2, transform.position.y + vertex[3].y, 10*layer - 0.5f);
					} else {
						points[2].GetComponent<PointController>().setPosition(transform.position.x + (vertex[3].x - vertex[0].x)/2, transform.position.y + vertex[0].y - (vertex[0].y - vertex[3].y)/2 , 10*layer - 0.5f);
					}
					points[3].transform.position = points[2].transform.position + new Vector3(0, -200f, 0);
					points[5].transform.position = points[1].transform.position + new Vector3(0, -200f, 0);
				} 
			} else if(currentPosition.x < base.transform.position.x + vertex[0].x + (vertex[3].x - vertex[0].x) * 1/3f
			          && !isCollisionLeft(delta.x) && (vertex[3].x - vertex[0].x - delta.x) >= BASE_GRID){
				delta.y = 0;
				delta.z = 0;
				base.transform.position += delta;
				vertex[3].x -= delta.x;
				vertex[2].x -= delta.x;
				points[0].GetComponent<PointController>().setPosition(transform.position.x + vertex[0].x, transform.position.y + vertex[0].y, 10*layer - 0.5f);
				if(vertex[3].y > vertex[0].y){
					points[2].GetComponent<PointController>().setPosition(transform.position.x + (vertex[3].x - vertex[0].x)/2, transform.position.y + vertex[3].y - (vertex[3].y - vertex[0].y)/2, 10*layer - 0.5f);
				} else if(vertex[3].y == vertex[0].y){
					points[2].GetComponent<PointController>().setPosition(transform.position.x + (vertex[3].x - vertex[0].x)/2, transform.position.y + vertex[3].y, 10*layer - 0.5f);
				} else {
					points[2].GetComponent<PointController>().setPosition(transform.position.x + (vertex[3].x - vertex[0].x)/2, transform.position.y + vertex[0].y - (vertex[0].y - vertex[3].y)/2, 10*layer - 0.5f);
				}
				points[3].transform.position = points[2].transform.position + new Vector3(0, -200f, 0);
				points[4].transform.position = points[0].transform.position + new Vector3(0, -200f, 0);
			}
			screenPoint = currentScreenPoint;
			
			GetComponent<WallScript> ().vertices = vertex;
			GetComponent<WallScript> ().SetUp ();
			break;
		// Shifts both top ends by the same vertical step, keeping the slope while moving the top
		// edge up or down.
		case 22:
			vertex[0].y += delta.y;
			vertex[3].y += delta.y;
			points[0].GetComponent<PointController>().setPosition(transform.position.x + vertex[0].x, transform.position.y + vertex[0].y, 10*layer - 0.5f);
			points[1].GetComponent<PointController>().setPosition(transform.position.x + vertex[3].x, transform.position.y + vertex[3].y, 10*layer - 0.5f);
			if(vertex[0].y > vertex[3].y){
				points[2].GetComponent<PointController>().setPosition(transform.position.x + (vertex[3].x - vertex[0].x)/2, transform.position.y + (vertex[0].y - vertex[3].y)/2+ vertex[3].y, 10*layer - 0.5f);
			} else {
				points[2].GetComponent<PointController>().setPosition(transform.position.x + (vertex[3].x - vertex[0].x)/2, transform.position.y + (vertex[3].y - vertex[0].y)/2+ vertex[0].y, 10*layer - 0.5f);
			}
			points[3].transform.position = points[2].transform.position + new Vector3(0, -200f, 0);
			points[4].transform.position = points[0].transform.position + new Vector3(0, -200f, 0);
			points[5].transform.position = points[1].transform.position + new Vector3(0, -200f, 0);
			screenPoint = currentScreenPoint;
			
			GetComponent<WallScript> ().vertices = vertex;
			GetComponent<WallScript> ().SetUp ();
			break;
		// Same vertical shift as mode 22; Update also replays this mode's delta on the other
		// selected blocks.
		case 6:
			vertex[0].y += delta.y;
			vertex[3].y += delta.y;
			points[0].GetComponent<PointController>().setPosition(transform.position.x + vertex[0].x, transform.position.y + vertex[0].y, 10*layer - 0.5f);
			points[1].GetComponent<PointController>().setPosition(transform.position.x + vertex[3].x, transform.position.y + vertex[3].y, 10*layer - 0.5f);
			if(vertex[0].y > vertex[3].y){
				points[2].GetComponent<PointController>().setPosition(transform.position.x + (vertex[3].x - vertex[0].x)/2, transform.position.y + (vertex[0].y - vertex[3].y)/2+ vertex[3].y, 10*layer - 0.5f);
			} else {
				points[2].GetComponent<PointController>().setPosition(transform.position.x + (vertex[3].x - vertex[0].x)/2, transform.position.y + (vertex[3].y - vertex[0].y)/2+ vertex[0].y, 10*layer - 0.5f);
			}
			points[3].transform.position = points[2].transform.position + new Vector3(0, -200f, 0);
			points[4].transform.position = points[0].transform.position + new Vector3(0, -200f, 0);
			points[5].transform.position = points[1].transform.position + new Vector3(0, -200f, 0);
			screenPoint = currentScreenPoint;
			
			GetComponent<WallScript> ().vertices = vertex;
			GetComponent<WallScript> ().SetUp ();
			Debug.Log ("--- 666 --- : " + gui.getSelectBlocks().Count);
			break;
		}
	}
	
	/// <summary>
	/// Ends a drag. With the GUI grid on, the mode's result is rounded to GRID, sent to the map
	/// block and the wall rebuilt; in every case position and vertices go back to the Block.
	/// Rounding uses floor(v / GRID + 0.5) * GRID, so with GRID 25 a value of 37 becomes 25 and 38
	/// becomes 50.
	/// </summary>
	private void release(int mode){
		if (gui.gridToggle) {
			switch (mode) {
			case 2: {
				// The origin is rounded first, then the gap between the start handle's world
				// position and the grid is subtracted, so the start vertex lands on a grid point
				// even when vertex[0] is not at the origin.
				float x = (float)Math.Floor (this.transform.position.x / GRID + 0.5f) * GRID;
				float y = (float)Math.Floor (this.transform.position.y / GRID + 0.5f) * GRID;
				float z = this.transform.position.z;
				this.transform.position = new Vector3 (x, y, z);
				
				float gabx = 0;
				float gaby = 0;
				float gabz = 0;
				this.points [0].GetComponent<PointController>().setPosition(transform.position.x + vertex[0].x, transform.position.y + vertex[0].y, 10*layer - 0.5f);
				float v1x = (float)Math.Floor (this.points [0].transform.position.x / GRID + 0.5f) * GRID;
				gabx = this.points [0].transform.position.x - v1x;
				float v1y = (float)Math.Floor (this.points [0].transform.position.y / GRID + 0.5f) * GRID;
				gaby = this.points[0].transform.position.y - v1y;
				Vector3 gab = new Vector3(gabx, gaby, gabz);
				this.transform.position -= gab;
				
				setPoints ();
				this.map.setPosition (transform.position);
				break;
			}
			case 18:
				// Uses the cursor position from the last drag step, with the same half-width split
				// as drag, to decide which end was adjusted.
				if (currentPosition.x > base.transform.position.x + (vertex[3].x - vertex[0].x) / 2) {
					vertex [3].y = (float)Math.Floor (vertex [3].y / GRID + 0.5f) * GRID;
					this.points [1].GetComponent<PointController>().setPosition(transform.position.x + vertex[3].x, transform.position.y + vertex[3].y, 10*layer - 0.5f);
				} else {
					// The local height is rounded, then the start handle's remaining world-space
					// gap is removed, so the start lands on the grid in world terms even when the
					// block's own y is off-grid; the end only gets the local rounding.
					vertex [0].y = (float)Math.Floor (vertex [0].y / GRID + 0.5f) * GRID;
					this.points [0].GetComponent<PointController>().setPosition(transform.position.x + vertex[0].x, transform.position.y + vertex[0].y, 10*layer - 0.5f);
					
					float gabx = 0;
					float gaby = 0;
					float gabz = 0;
					float v1y = (float)Math.Floor (this.points [0].transform.position.y / GRID + 0.5f) * GRID;
					gaby = this.points[0].transform.position.y - v1y;
					Vector3 gab = new Vector3(gabx, gaby, gabz);
					vertex [0].y -= gaby;
				}
				
				if (vertex [0].y > vertex [3].y) {
					this.points [2].GetComponent<PointController>().setPosition (transform.position.x + (vertex [3].x - vertex [0].x) / 2, transform.position.y + (vertex [0].y - vertex [3].y) / 2 + vertex [3].y, 10 * layer - 0.5f);
				} else {
					this.points [2].GetComponent<PointController>().setPosition (transform.position.x + (vertex [3].x - vertex [0].x) / 2, transform.position.y + (vertex [3].y - vertex [0].y) / 2 + vertex [0].y, 10 * layer - 0.5f);
				}
				this.points [3].transform.position = this.points [2].transform.position + new Vector3 (0, -200f, 0);
				this.points [4].transform.position = this.points[0].transform.position + new Vector3 (0, -200f, 0);
				this.points [5].transform.position = this.points[1].transform.position + new Vector3 (0, -200f, 0);
				
				GetComponent<WallScript> ().vertices = vertex;
				GetComponent<WallScript> ().SetUp ();
				this.map.setVertex (vertex);
				break;
			// Mirror of mode 18: here the end vertex gets the extra world-space correction and the
			// start only the local rounding.
			case 19:
				if (currentPosition.x > base.transform.position.x + (vertex[3].x - vertex[0].x) / 2) {
					vertex [3].y = (float)Math.Floor (vertex [3].y / GRID + 0.5f) * GRID;
					this.points [1].GetComponent<PointController>().setPosition(transform.position.x + vertex[3].x, transform.position.y + vertex[3].y, 10*layer - 0.5f);
					
					float gabx = 0;
					float gaby = 0;
					float gabz = 0;
					float v1y = (float)Math.Floor (this.points [1].transform.position.y / GRID + 0.5f) * GRID;
					gaby = this.points[1].transform.position.y - v1y;
					Vector3 gab = new Vector3(gabx, gaby, gabz);
					vertex [3].y -= gaby;
				} else {
					vertex [0].y = (float)Math.Floor (vertex [0].y / GRID + 0.5f) * GRID;
					this.points [0].GetComponent<PointController>().setPosition(transform.position.x + vertex[0].x, transform.position.y + vertex[0].y, 10*layer - 0.5f);
				}
				
				if (vertex [0].y > vertex [3].y) {
					this.points [2].GetComponent<PointController>().setPosition (transform.position.x + (vertex [3].x - vertex [0].x) / 2, transform.position.y + (vertex [0].y - vertex [3].y) / 2 + vertex [3].y, 10 * layer - 0.5f);
				} else {
					this.points [2].GetComponent<PointController>().setPosition (transform.position.x + (vertex [3].x - vertex [0].x) / 2, transform.position.y + (vertex [3].y - vertex [0].y) / 2 + vertex [0].y, 10 * layer - 0.5f);
				}
				this.points [3].transform.position = this.points [2].transform.position + new Vector3 (0, -200f, 0);
				this.points [4].transform.position = this.points[0].transform.position + new Vector3 (0, -200f, 0);
				this.points [5].transform.position = this.points[1].transform.position + new Vector3 (0, -200f, 0);
				
				GetComponent<WallScript> ().vertices = vertex;
				GetComponent<WallScript> ().SetUp ();
				this.map.setVertex (vertex);
				break;
			case 20:
				// Rounds the origin x to the grid and adds the removed amount to the right
				// corners, so the right edge keeps its place. An origin of 137 with GRID 25
				// becomes 125, a gap of 12, so a vertex[3].x of 100 becomes 112 and the right edge
				// stays at 237.
				float gabx1 = 0;
				float gaby1 = 0;
				float gabz1 = 0;
				float v1x0 = (float)Math.Floor (this.transform.position.x / GRID + 0.5f) * GRID;
				gabx1 = this.transform.position.x - v1x0;
				Vector3 gab1 = new Vector3(gabx1, gaby1, gabz1);
				this.transform.position = new Vector3(v1x0, transform.position.y, transform.position.z);
				
				vertex[2].x += gabx1;
				vertex[3].x += gabx1;
				if(vertex[3].y > vertex[0].y){
					points[2].GetComponent<PointController>().setPosition(transform.position.x + (vertex[3].x - vertex[0].x)/2, transform.position.y + vertex[3].y - (vertex[3].y - vertex[0].y)/2, 10*layer - 0.5f);
				} else if(vertex[3].y == vertex[0].y){
					points[2].GetComponent<PointController>().setPosition(transform.position.x + (vertex[3].x - vertex[0].x)/2, transform.position.y + vertex[3].y, 10*layer - 0.5f);
				} else {
					points[2].GetComponent<PointController>().setPosition(transform.position.x + (vertex[3].x - vertex[0].x)/2, transform.position.y + vertex[0].y - (vertex[0].y - vertex[3].y)/2, 10*layer - 0.5f);
				}
				points[3].transform.position = points[2].transform.position + new Vector3(0, -200f, 0);
				this.points [4].transform.position = this.points[0].transform.position + new Vector3 (0, -200f, 0);
				GetComponent<WallScript> ().vertices = vertex;
				GetComponent<WallScript> ().SetUp ();
				this.map.setPosition (transform.position);
				this.map.setVertex (vertex);
				break;
			case 21:
				// Rounds the right corners in local x and places the end handle there, then shifts
				// both right corners by the difference between that handle's world x and its
				// grid-rounded x.
				vertex [3].x = (float)Math.Floor (vertex [3].x / GRID + 0.5f) * GRID;
				vertex [2].x = (float)Math.Floor (vertex [2].x / GRID + 0.5f) * GRID;
				this.points [1].GetComponent<PointController>().setPosition(transform.position.x + vertex[3].x, transform.position.y + vertex[3].y, 10*layer - 0.5f);
				
				float gabx2 = 0;
				float gaby2 = 0;
				float gabz2 = 0;
				float v1x1 = (float)Math.Floor (this.points [1].transform.position.x / GRID + 0.5f) * GRID;
				gabx2 = this.points [1].transform.position.x - v1x1;
				Vector3 gab2 = new Vector3(gabx2, gaby2, gabz2);
				
				vertex[2].x += gabx2;
				vertex[3].x += gabx2;
				if(vertex[3].y > vertex[0].y){
					points[2].GetComponent<PointController>().setPosition(transform.position.x + (vertex[3].x - vertex[0].x)/2, transform.position.y + vertex[3].y - (vertex[3].y - vertex[0].y)/2, 10*layer - 0.5f);
				} else if(vertex[3].y == vertex[0].y){
					points[2].GetComponent<PointController>().setPosition(transform.position.x + (vertex[3].x - vertex[0].x)/2, transform.position.y + vertex[3].y, 10*layer - 0.5f);
				} else {
					points[2].GetComponent<PointController>().setPosition(transform.position.x + (vertex[3].x - vertex[0].x)/2, transform.position.y + vertex[0].y - (vertex[0].y - vertex[3].y)/2, 10*layer - 0.5f);
				}
				points[3].transform.position = points[2].transform.position + new Vector3(0, -200f, 0);
				points[5].transform.position = points[1].transform.position + new Vector3(0, -200f, 0);
				GetComponent<WallScript> ().vertices = vertex;
				GetComponent<WallScript> ().SetUp ();
				this.map.setPosition (transform.position);
				this.map.setVertex (vertex);
				break;
			case 22:
				// Keeps the height difference between the ends: both are rounded and shifted so
				// the start lies on the grid in world y, then the end is put back at the original
				// difference. Ends at 12 and 40 with origin y 0 and GRID 25 round to 0 and 50, and
				// the end is corrected by 28 - 50 to 28.
				float dify = vertex[3].y - vertex[0].y;
				float gaby3 = 0;
				vertex[0].y = (float)Math.Floor(vertex[0].y / GRID + 0.5f) * GRID;
				vertex[3].y = (float)Math.Floor(vertex[3].y / GRID + 0.5f) * GRID;
				this.points[0].GetComponent<PointController>().setPosition(transform.position.x + vertex[0].x, transform.position.y + vertex[0].y, 10*layer - 0.5f);
				this.points[1].GetComponent<PointController>().setPosition(transform.position.x + vertex[3].x, transform.position.y + vertex[3].y, 10*layer - 0.5f);
				float v1x2 = (float)Math.Floor (this.points [0].transform.position.y / GRID + 0.5f) * GRID;
				gaby3 = this.points [0].transform.position.y - v1x2;
				Vector3 gab3 = new Vector3(0, gaby3, 0);
				
				vertex[0].y -= gaby3;
				vertex[3].y -= gaby3;
				float dify2 = vertex[3].y - vertex[0].y;
				vertex[3].y += dify - dify2;
				if(vertex[0].y > vertex[3].y){
					points[2].GetComponent<PointController>().setPosition(transform.position.x + (vertex[3].x - vertex[0].x)/2, transform.position.y + (vertex[0].y - vertex[3].y)/2 + vertex[3].y, 10*layer - 0.5f);
				} else {
					points[2].GetComponent<PointController>().setPosition(transform.position.x + (vertex[3].x - vertex[0].x)/2, transform.position.y + (vertex[3].y - vertex[0].y)/2 + vertex[0].y, 10*layer - 0.5f);
				}
				points[3].transform.position = points[2].transform.position + new Vector3(0, -200f, 0);
				points[4].transform.position = points[0].transform.position + new Vector3(0, -200f, 0);
				points[5].transform.position = points[1].transform.position + new Vector3(0, -200f, 0);
				
				GetComponent<WallScript> ().vertices = vertex;
				GetComponent<WallScript> ().SetUp ();
				this.map.setVertex (vertex);
				break;
			// Rounds both end heights in local coordinates only.
			case 6:
				vertex[0].y = (float)Math.Floor(vertex[0].y / GRID + 0.5f) * GRID;
				vertex[3].y = (float)Math.Floor(vertex[3].y / GRID + 0.5f) * GRID;
				this.points[0].GetComponent<PointController>().setPosition(transform.position.x + vertex[0].x, transform.position.y + vertex[0].y, 10*layer - 0.5f);
				this.points[1].GetComponent<PointController>().setPosition(transform.position.x + vertex[3].x, transform.position.y + vertex[3].y, 10*layer - 0.5f);
				if(vertex[0].y > vertex[3].y){
					points[2].GetComponent<PointController>().setPosition(transform.position.x + (vertex[3].x - vertex[0].x)/2, transform.position.y + (vertex[0].y - vertex[3].y)/2 + vertex[3].y, 10*layer - 0.5f);
				} else {
					points[2].GetComponent<PointController>().setPosition(transform.position.x + (vertex[3].x - vertex[0].x)/2, transform.position.y + (vertex[3].y - vertex[0].y)/2 + vertex[0].y, 10*layer - 0.5f);
				}
				points[3].transform.position = points[2].transform.position + new Vector3(0, -200f, 0);
				points[4].transform.position = points[0].transform.position + new Vector3(0, -200f, 0);
				points[5].transform.position = points[1].transform.position + new Vector3(0, -200f, 0);
				
				GetComponent<WallScript> ().vertices = vertex;
				GetComponent<WallScript> ().SetUp ();
				this.map.setVertex (vertex);
				break;
			}
		}
		// Runs with or without the grid: the Block data receives the final origin and the vertex
		// array.
		if(block != null){
			block.position = base.transform.position;
			block.vertex = vertex;
		}
		// Clearing the GUI selection and then requesting selection makes the next Update register
		// only this block with the GUI and course and refresh its handles.
		if (mode > 0) {
			gui.clearSelectBlocks();
			isSelected = true;
		}
		clicked = false;
	}

	/// <summary>
	/// True when moving the end edge by delta would reach or pass the next block's start edge; with
	/// no next block it returns false. A next start at 300, an end at 290 and a step of 15 give
	/// 305, which collides.
	/// </summary>
	private bool isCollisionRight(float delta){
		if(nextBlock == null){
			return false;
		}
		float nextLeft = nextBlock.transform.position.x + nextBlock.GetComponent<BlockController>().vertex[0].x;
		float myRight = this.transform.position.x + this.vertex[3].x + delta;
		if(nextLeft > myRight){
			return false;
		}
	 	return true;
	}

	/// <summary>
	/// True when moving the start edge by delta would reach or pass the previous block's end edge;
	/// with no previous block it returns false.
	/// </summary>
	private bool isCollisionLeft(float delta){
		if(preBlock == null){
			return false;
		}
		float preRight = preBlock.transform.position.x + preBlock.GetComponent<BlockController>().vertex[3].x;
		float myLeft = this.transform.position.x + this.vertex[0].x + delta;
		if(preRight < myLeft){
			return false;
		}
		return true;
	}

	/// <summary>
	/// Creates the six handles on first use and moves them on later calls, all at z layer * 10 -
	/// 0.5. Handles 0 and 1 sit at the origin x and at the origin plus the width, at the start and
	/// end heights; handle 2 sits at the midpoint.
	/// </summary>
	private void setPoints(){
		Vector3 pos = this.transform.position;
		pos.z = layer * 10 - 0.5f;
		pos.y = this.transform.position.y + vertex [0].y;
		if (points [0] == null) {
			points [0] = Instantiate (point, pos, Quaternion.identity) as GameObject;
			points [0].name = "point0";
		} else {
			points [0].transform.position = pos;
		}
		pos.x = this.transform.position.x + getWidth();
		pos.y = this.transform.position.y + vertex [3].y;
		if (points [1] == null) {
			points [1] = Instantiate (point, pos, Quaternion.identity) as GameObject;
			points [1].name = "point1";
		} else {
			points [1].transform.position = pos;
		}
		pos.x = this.transform.position.x + getWidth()/2;
		if(vertex[0].y > vertex[3].y){
			pos.y = this.transform.position.y + (vertex [0].y - vertex [3].y) / 2 + vertex [3].y;
		} else {
			pos.y = this.transform.position.y + (vertex [3].y - vertex [0].y) / 2 + vertex [0].y;
		}
		if (points [2] == null) {
			points [2] = Instantiate (point, pos, Quaternion.identity) as GameObject;
			points [2].name = "point2";
		} else {
			points [2].transform.position = pos;
		}
		pos.y -= 200f;
		if (points [3] == null) {
			points [3] = Instantiate (point, pos, Quaternion.identity) as GameObject;
			points [3].name = "point3";
		} else {
			points [3].transform.position = pos;
		}
		pos.x = this.transform.position.x;
		// Handles 4 and 5 take their height from handles 0 and 1, so those must already be placed.
		pos.y = points[0].transform.position.y - 200f;
		if (points [4] == null) {
			points [4] = Instantiate (point, pos, Quaternion.identity) as GameObject;
			points [4].name = "point4";
		} else {
			points [4].transform.position = pos;
		}
		pos.x = this.transform.position.x + getWidth();
		pos.y = points[1].transform.position.y - 200f;
		if (points [5] == null) {
			points [5] = Instantiate (point, pos, Quaternion.identity) as GameObject;
			points [5].name = "point5";
		} else {
			points [5].transform.position = pos;
		}
	}

	/// <summary>
	/// These return corner positions relative to the block's origin.
	/// </summary>
	public Vector3 getStartPoint(){
		return vertex [0];
	}
	public Vector3 getEndPoint(){
		return vertex [3];
	}
	public GameObject getNextBlock(){
		return nextBlock;
	}
	/// <summary>
	/// Neighbour links are set by other code; they feed the collision checks, the back button
	/// position and the hell restore.
	/// </summary>
	public void setNextBlock(GameObject obj){
		nextBlock = obj;
	}
	public GameObject getPreBlock(){
		return preBlock;
	}
	public void setPreBlock(GameObject obj){
		preBlock = obj;
	}

	/// <summary>
	/// Shows the wall lowered: vertex is synced from WallScript, WallScript gets a copy with the
	/// top at -100000 and the bottom at -110000, and vertex keeps the previous heights for
	/// destroyHell. map is called without a null check, so the map block must already have been
	/// found.
	/// </summary>
	public void createHellBlock(){
		Debug.Log ("CreateHell");
		if (isHell) {
			return;
		}
		
		Vector3[] vert = new Vector3[4];
		for (int i = 0; i < 4; i++) {
			Debug.Log("0 : vertex["+i+"] = "+vertex[i]);
			// Vector3 is a struct, so vert and vertex each get their own copy of the corner, and
			// lowering vert below leaves vertex unchanged.
			vert[i] = vertex[i] = this.GetComponent<WallScript>().vertices[i];
		}
		vert [0].y = -100000f;
		vert [3].y = -100000f;
		vert [1].y = -110000f;
		vert [2].y = -110000f;
		for (int i = 0; i < 4; i++) {
			Debug.Log("01 : vertex["+i+"] = "+vertex[i]);
		}
		GetComponent<WallScript> ().vertices = vert;
		GetComponent<WallScript> ().SetUp ();
		map.setNegative ();
		isHell = true;
	}
	
	/// <summary>
	/// Restores the wall from the hell state: the top corners take the heights kept in vertex, the
	/// bottom returns to -10000, WallScript is rebuilt, and the map block is updated and
	/// reactivated. preBlock and map must be set.
	/// </summary>
	public void destroyHell(){
		Debug.Log ("DeleteHell");
		Vector3[] vert = GetComponent<WallScript> ().vertices;
		vert[0].y = preBlock.GetComponent<WallScript>().vertices[3].y;
		if(nextBlock != null){
			Debug.Log("--- 000 ---");
			vert[3].y = nextBlock.GetComponent<WallScript>().vertices[0].y;
		} else {
			Debug.Log("--- 001 ---");
			vert[3].y = preBlock.GetComponent<WallScript>().vertices[0].y;
		}
		// The final top heights come from vertex, which createHellBlock left at the values from
		// before the wall was lowered.
		vert[0].y = vertex[0].y;
		vert[3].y = vertex[3].y; 
		vert[1].y = -10000f;
		vert[2].y = -10000f;
		for (int i = 0; i < 4; i++) {
			Debug.Log("1 : vertex["+i+"] = "+vertex[i]);
		}
		GetComponent<WallScript> ().vertices = vert;
		GetComponent<WallScript> ().SetUp ();
		map.setVertex (vert);
		map.setActive ();
		isHell = false;
	}
}
