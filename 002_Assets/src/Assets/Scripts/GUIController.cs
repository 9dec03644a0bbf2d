/*
 * Holds the course editor's shared state, which other editor scripts read and change through
 * getters and setters: grid settings, the current layer, duplicate-free lists of selected blocks
 * and mechas, and dialog flags. saveCourse gets the course as an int array from the
 * CourseController on the object named Block and writes it as a binary file under RootPath.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// コースエディタの GUI ("GUI" オブジェクト): 選択中のブロック/メカ, ダイアログ, グリッド, 壁のプレハブ, コースの保存.
/// </summary>
public class GUIController : MonoBehaviour
{
	public GameObject[] prefabWalls;
	public GameObject[] prefabWallTops;
	public string version;

	public bool gridToggle = true;
	private float gridSize = 25f;
	private bool grouping = false;

	private int selectLayer = 0;
	private string selectBlockName = string.Empty;
	private List<Block> selectBlocks = new List<Block>();
	private List<Mecha> selectMecha = new List<Mecha>();

	private bool saveDialog = false;
	private bool loadDialog = false;
	private bool mechaDialog = false;

	void Awake()
	{
		if (string.IsNullOrEmpty(version)) {
			// An empty inspector value falls back to the application version.
			version = Application.version;
		}
	}

	public string getVersion()
	{
		return version;
	}

	public float getGridSize()
	{
		return gridSize;
	}

	public bool getGrouping()
	{
		return grouping;
	}

	public int getSelectLayer()
	{
		return selectLayer;
	}

	public GameObject getPrefabWall(int layer)
	{
		// layer indexes the inspector array directly, so it must be below the array's length.
		return prefabWalls[layer];
	}

	public GameObject getPrefabWallTop(int layer)
	{
		return prefabWallTops[layer];
	}

	// ブロックの選択
	public List<Block> getSelectBlocks()
	{
		// The live list is returned, so callers change the selection itself.
		return selectBlocks;
	}

	public void setSelectBlocks(Block block)
	{
		if (!selectBlocks.Contains(block)) {
			selectBlocks.Add(block);
		}
	}

	public void clearSelectBlocks()
	{
		selectBlocks.Clear();
		selectBlockName = string.Empty;
	}

	public void setSelectBlockName(string name)
	{
		selectBlockName = name;
	}

	// メカの選択
	public List<Mecha> getSelectMecha()
	{
		return selectMecha;
	}

	public void setSelectMecha(Mecha mecha)
	{
		if (!selectMecha.Contains(mecha)) {
			selectMecha.Add(mecha);
		}
	}

	public void clearSelectMecha()
	{
		selectMecha.Clear();
	}

	// ダイアログ
	public bool getSaveDialog()
	{
		return saveDialog;
	}

	public void setSaveDialog(bool flag)
	{
		if (flag && !saveDialog) {
			// A dialog object is created only when the flag goes from false to true, so repeated
			// true calls do not stack dialogs.
			new GameObject("SaveDialog").AddComponent<SaveDialogController>();
		}
		saveDialog = flag;
	}

	public bool getLoadDialog()
	{
		return loadDialog;
	}

	public bool getMechaDialog()
	{
		return mechaDialog;
	}

	/// <summary>
	/// コースを保存する: CourseController.setParts() のコースデータを, 個数+1 と各 int (リトルエンディアン) で
	/// RootPath のフォルダに書く (Stage.ReadStageDataFromAsset の読む形).
	/// </summary>
	public void saveCourse(string fileName)
	{
		GameObject block = GameObject.Find("Block");
		if (block == null) {
			return;
		}
		CourseController course = block.GetComponent<CourseController>();
		int[] data = course.setParts();
		string path = Path.Combine(RootPath.GetPathString(), fileName);
		// FileMode.Create replaces any existing file with the same name.
		using (BinaryWriter writer = new BinaryWriter(File.Open(path, FileMode.Create))) {
			// The count written is one more than the data length; BinaryWriter writes each int
			// little-endian, so 3 values take 16 bytes.
			writer.Write(data.Length + 1);
			for (int i = 0; i < data.Length; i++) {
				writer.Write(data[i]);
			}
		}
		Debug.Log("saveCourse : " + path);
	}
}
