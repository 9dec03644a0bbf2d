/*
 * Reads a binary resource of big-endian 32-bit integers into static tables, as a coroutine that
 * yields while it fills the flat data array. The stream holds a table count, then each table's
 * length and entries, then the data length and entries. LoadComplete and LoadPercent are shared
 * static state that callers can poll, and once LoadComplete is set, later runs skip the reading.
 */
using UnityEngine;
using System.Collections;

public partial class GrandPrix : MonoBehaviour
{
	//--------------------------------------------------------
	//	データ
	//--------------------------------------------------------
	public static int[][] grandPrixIndex = null;
	public static int[] grandPrixData = null;
	/// <summary>
	/// These initializers copy the static array references as they stand when the component is
	/// created, so later assignments to those statics do not reach these arrays.
	/// </summary>
	public int[][] GRANDPRIX_NORMAL = new int[][] { grandPrixNormal_11
													};
	public int[][] GRANDPRIX_HARD = new int[][] { 	grandPrixHard_11, 
													grandPrixHard_12, 
													grandPrixHard_13,
													grandPrixHard_14,
													grandPrixHard_15,
													grandPrixHard_16,
													grandPrixHard_17 
													};
	static int[] grandPrixNormal_11 	= null;
	static int[] grandPrixHard_11 		= null;
	static int[] grandPrixHard_12 		= null;
	static int[] grandPrixHard_13 		= null;
	static int[] grandPrixHard_14 		= null;
	static int[] grandPrixHard_15 		= null;
	static int[] grandPrixHard_16 		= null;
	static int[] grandPrixHard_17 		= null;
	
	public static bool LoadComplete = false;
	public static float LoadPercent = 0;
	public IEnumerator LoadGrandPrixData(){
		if(LoadComplete == false){
			print ("GRANDPRIX DATA LOAD");
			//各データ読み込み
			int dataSetSize;
			int loadIndex = 0;
			TextAsset dataList = Resources.Load("stage/GrandPrixSet") as TextAsset;
			// Each value is four bytes with the most significant byte first, so bytes 00 00 01 02
			// give 258.
			int tableSize = ((dataList.bytes[loadIndex++] &0xff) << 24) | ((dataList.bytes[loadIndex++] &0xff) << 16) | ((dataList.bytes[loadIndex++] &0xff) << 8) | (dataList.bytes[loadIndex++] &0xff);
			print ("TABLE SIZE: " + tableSize);
			for(int i = 0; i < tableSize; i++){
				dataSetSize = ((dataList.bytes[loadIndex++] &0xff) << 24) | ((dataList.bytes[loadIndex++] &0xff) << 16) | ((dataList.bytes[loadIndex++] &0xff) << 8) | (dataList.bytes[loadIndex++] &0xff);
				grandPrixIndex[i] = new int[dataSetSize];
				for(int ii = 0; ii < dataSetSize; ii++){
					grandPrixIndex[i][ii] = ((dataList.bytes[loadIndex++] &0xff) << 24) | ((dataList.bytes[loadIndex++] &0xff) << 16) | ((dataList.bytes[loadIndex++] &0xff) << 8) | (dataList.bytes[loadIndex++] &0xff);
				}
			}
			dataSetSize = ((dataList.bytes[loadIndex++] &0xff) << 24) | ((dataList.bytes[loadIndex++] &0xff) << 16) | ((dataList.bytes[loadIndex++] &0xff) << 8) | (dataList.bytes[loadIndex++] &0xff);
			print ("DATA START: " +(loadIndex-4)+ " DATA SIZE: " + dataSetSize);
			grandPrixData = new int[dataSetSize];
			for(int i = 0; i < dataSetSize; i++){
				grandPrixData[i] = ((dataList.bytes[loadIndex++] &0xff) << 24) | ((dataList.bytes[loadIndex++] &0xff) << 16) | ((dataList.bytes[loadIndex++] &0xff) << 8) | (dataList.bytes[loadIndex++] &0xff);
				// Every 128th entry (i = 127, 255, ...) updates progress and yields a frame. The
				// percent uses integer math, so i = 127 of 1000 gives 12.
				if((i & 0x7f) == 0x7f){LoadPercent = (i * 100 / dataSetSize);yield return null;}
			}
			print ("byte Convert(<<) END");
		}
		LoadComplete = true;
		yield return null;
	}

	void Start () {
	}

	void Update () {
		
	}
}
