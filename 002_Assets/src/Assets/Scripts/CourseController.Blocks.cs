/*
 * Keeps the course editor's floor blocks in three layers and its placed mechanics in fixed-size
 * arrays, each with a count of used slots. insertBlock appends a block to the end of a layer and
 * links it to the previous tail. sortFloor then reorders each layer by left edge (vertex[0].x +
 * position.x) and relinks every block to its new neighbours. insertHell reads each layer in array
 * order, so calling it after sortFloor makes it compare blocks that are neighbours along x. Start
 * looks up the GUI and Map objects by name and leaves each field null if its object is missing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// コースエディタのコース ("Block" オブジェクト): 3 レイヤーの床ブロックと設置物(メカ).
/// </summary>
public partial class CourseController : MonoBehaviour
{
	public const int LAYER_NUM = 3;
	public const int MAX_BLOCK = 1024;
	public const int MAX_MECHA = 4096;

	// 床 [レイヤー, 番号]
	private Block[,] blk = new Block[LAYER_NUM, MAX_BLOCK];
	/// <summary>
	/// Used slots per layer: blk[f, 0] to blk[f, floorSize[f] - 1] hold blocks, and the rest of the
	/// layer is empty.
	/// </summary>
	private int[] floorSize = new int[LAYER_NUM];
	// 編集中のブロック (レイヤーごと, 無ければ -1)
	private int[] currentIndex = new int[] { -1, -1, -1 };
	private int currentLayer = 0;

	// 設置物
	private Mecha[] mecha = new Mecha[MAX_MECHA];
	private int mechaSize = 0;

	private List<Block> copyBlocks = new List<Block>();
	private List<Mecha> copyMecha = new List<Mecha>();

	private GameObject saveData;
	private GUIController gui;
	private MapController map;

	void Start()
	{
		GameObject obj = GameObject.Find("GUI");
		if (obj != null) {
			gui = obj.GetComponent<GUIController>();
		}
		obj = GameObject.Find("Map");
		if (obj != null) {
			map = obj.GetComponent<MapController>();
		}
	}

	public void setCurrentIndex(int id, int layer)
	{
		currentIndex[layer] = id;
	}

	public void setCurrentLayer(int layer)
	{
		currentLayer = layer;
	}

	public int getMechanicsSize()
	{
		return mechaSize;
	}

	public Mecha getMechanicsBase(int index)
	{
		return mecha[index];
	}

	//****************************
	//  床ソート (左端の X 順)
	//****************************
	public void sortFloor()
	{
		for (int f = 0; f < LAYER_NUM; f++) {
			for (int i = 0; i < floorSize[f]; i++) {
				for (int j = 1; j < floorSize[f] - i; j++) {
					// This is a bubble sort: each pass moves the largest remaining left edge to
					// the end, so left edges 50, 10, 30 become 10, 30, 50.
					if (blk[f, j].vertex[0].x + blk[f, j].position.x < blk[f, j - 1].vertex[0].x + blk[f, j - 1].position.x) {
						Block t = blk[f, j];
						blk[f, j] = blk[f, j - 1];
						blk[f, j - 1] = t;
					}
				}
			}
			// The links set by insertBlock follow insertion order, so they are rebuilt after
			// sorting; the first block gets no previous block and the last gets no next block.
			for (int j = 0; j < floorSize[f]; j++) {
				blk[f, j].setPreBlock(j > 0 ? blk[f, j - 1] : null);
				blk[f, j].setNextBlock(j + 1 < floorSize[f] ? blk[f, j + 1] : null);
			}
		}
	}

	//****************************
	//  ヘルパー (床の切れ目: 穴) の数. setParts が切れ目ごとに 4 つ書く
	//****************************
	public int insertHell()
	{
		int hell = 0;
		for (int f = 0; f < LAYER_NUM; f++) {
			if (floorSize[f] <= 0) {
				continue;
			}
			// startx begins at block 0's right edge (vertex[3]), so block 0 is only counted if its
			// left edge lies to the right of its own right edge. With blocks spanning 0–100 and
			// 150–200, the check 100 < 150 gives one gap; blocks that touch (100 and 100) give
			// none.
			float startx = blk[f, 0].vertex[3].x + blk[f, 0].position.x;
			for (int j = 0; j < floorSize[f]; j++) {
				if (startx < blk[f, j].vertex[0].x + blk[f, j].position.x) {
					hell++;
				}
				startx = blk[f, j].vertex[3].x + blk[f, j].position.x;
			}
		}
		return hell;
	}

	//****************************
	//  床をレイヤーの最後に足す (obj の写し)
	//****************************
	public void insertBlock(int floor, Block obj)
	{
		// When the layer is full, the block is dropped without any notice.
		if (floorSize[floor] >= MAX_BLOCK) {
			return;
		}
		Block b = (Block)obj.Clone();
		int index = floorSize[floor];
		b.name = "block" + floor + "_" + index;
		b.layer = floor;
		// The new block is linked to the array's last block, not to its x neighbour, so sortFloor
		// is needed to restore x order.
		if (index > 0) {
			blk[floor, index - 1].setNextBlock(b);
			b.setPreBlock(blk[floor, index - 1]);
		}
		blk[floor, index] = b;
		floorSize[floor]++;
	}

	//****************************
	//  設置物を足す (ペースト)
	//****************************
	public void addMechaPaste(int layer, int mechanicsId, float topLeftX, float topLeftY, float topRightX, float topRightY, float angle, int[] param)
	{
		if (mechaSize >= MAX_MECHA) {
			return;
		}
		Mecha m = new Mecha();
		// id is the mechanic's index in mecha at the time it is added.
		m.id = mechaSize;
		m.name = "mechanics" + layer + "_" + mechaSize;
		m.layer = layer;
		m.mechanicsId = mechanicsId;
		m.topLeft = new Vector2(topLeftX, topLeftY);
		m.topRight = new Vector2(topRightX, topRightY);
		// Example: top-left (10, 5) and top-right (40, 5) give a size of (30, 0).
		m.size = new Vector2(topRightX - topLeftX, topRightY - topLeftY);
		m.angle = angle;
		m.scale = 1f;
		// With null param, parameters is not set; otherwise the mechanic keeps its own copy of the
		// array.
		if (param != null) {
			m.parameters = (int[])param.Clone();
		}
		mecha[mechaSize++] = m;
	}
}
