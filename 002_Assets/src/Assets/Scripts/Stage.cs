/*
 * Loads stage course data from binary resources as int arrays and keeps the most recent array in
 * static fields. ReadStageData turns a stage id into a file name under Resources/stage and returns
 * the cached array when the same id is asked for again. ReadStageDataFromAsset parses a TextAsset
 * it is given, clears the cached id and logs the values. Both methods reassign courseData, so each
 * load replaces what the next caller receives, although arrays returned earlier keep their old
 * contents.
 */
using System;
using UnityEngine;

public class Stage {
	public static int[] stageGalaxy = {
		1600,	//长度
		0,0,0,
		1600,	//自由难度 : 指定难度长度
		0,
		-1,-1,-1,-1
	};

	public static int[] stageGrandPrix = {
		8000,	//长度
		0,0,0,
		8000,	//自由难度 : 指定难度长度
		0,
		-1,-1,-1,1200,-1,-1,-1,-1,

		28,//SKY
		35,
		12,//WATER1
		16,
		2,//SHRINE
		16,
		-1
	};
	
	/// <summary>
	/// stageId indexes STAGE_FILENAME, so it must be 0 to 89; callers get the shared cached array,
	/// so any change they make shows up in later calls for the same id.
	/// </summary>
	public static int[] ReadStageData(int stageId) {
		
		// 同じデータを読み込もうとすると読み込みを終了
		if (loadedData == stageId) {
			return courseData;
		}
		int index = 0;		// 書き込みインデックス
		
		// The previous array is dropped and a collection forced before the new one is allocated.
		if (courseData != null){	// データがあれば消去してガーベージコレクタを実行
			loadedData = -1;
			courseData = null;
			GC.Collect();
		}
		
		// For example, stageId 0 loads "stage/01_1_stage01_ousi".
		TextAsset work = Resources.Load("stage/" + STAGE_FILENAME[stageId]) as TextAsset;

		// The first 4 bytes hold a count, and size - 1 values follow; a count of 5 gives 4 values
		// read from bytes 4 to 19.
		int size;
		// リトルエンディアンならそのまま表示
		if (BitConverter.IsLittleEndian) {
			size = BitConverter.ToInt32(work.bytes, index);
			index += 4;
			
			courseData = new int[size - 1];
			for (int i = 0; i < size - 1; i++) {
				courseData[i] = BitConverter.ToInt32(work.bytes, index);
				index += 4;
			}
		}
		else {
			// JavaのDataInputStreamと互換させるため、ビットシフト
			int b1 = work.bytes[index++] & 0xFF;
			int b2 = work.bytes[index++] & 0xFF;
			int b3 = work.bytes[index++] & 0xFF;
			int b4 = work.bytes[index++] & 0xFF;
			
			// b1 is the least significant byte, so bytes 05 00 00 00 decode to 5, the same result
			// BitConverter gives on a little-endian host.
			size = (b4 << 24) + (b3 << 16) + (b2 << 8) + b1;
			courseData = new int[size - 1];
			for (int i = 0; i < size - 1; i++) {
				b1 = work.bytes[index++] & 0xFF;
				b2 = work.bytes[index++] & 0xFF;
				b3 = work.bytes[index++] & 0xFF;
				b4 = work.bytes[index++] & 0xFF;
				courseData[i] = (b4 << 24) + (b3 << 16) + (b2 << 8) + b1;
			}
		}
		// The id is recorded only after the whole array has been parsed.
		loadedData = stageId;
		return courseData;
	}
	
	public static int[] ReadStageDataFromAsset(TextAsset work) {
		
		int index = 0;		// 書き込みインデックス
		string packDataSource = string.Empty;
		// Forces the next ReadStageData call to reload from resources even for the id cached
		// before, because courseData now holds this asset's data.
		loadedData = -1;
		
		// リトルエンディアンならそのまま表示
		if (BitConverter.IsLittleEndian) {
			int size = BitConverter.ToInt32(work.bytes, index);
			index += 4;
			
			courseData = new int[size - 1];
			for (int i = 0; i < size - 1; i++) {
				courseData[i] = BitConverter.ToInt32(work.bytes, index);
				index += 4;
				// Every value is followed by a comma, so values 3 and 7 log as "3,7,".
				packDataSource += string.Empty + courseData[i] + ",";
			}
		}
		else {
			// JavaのDataInputStreamと互換させるため、ビットシフト
			int b1 = work.bytes[index++] & 0xFF;
			int b2 = work.bytes[index++] & 0xFF;
			int b3 = work.bytes[index++] & 0xFF;
			int b4 = work.bytes[index++] & 0xFF;
			
			int size = (b4 << 24) + (b3 << 16) + (b2 << 8) + b1;
			courseData = new int[size - 1];
			for (int i = 0; i < size - 1; i++) {
				b1 = work.bytes[index++] & 0xFF;
				b2 = work.bytes[index++] & 0xFF;
				b3 = work.bytes[index++] & 0xFF;
				b4 = work.bytes[index++] & 0xFF;
				courseData[i] = (b4 << 24) + (b3 << 16) + (b2 << 8) + b1;
				packDataSource += string.Empty + courseData[i] + ",";
			}
		}
		Debug.Log("_/_/_/ StageDataSource _/_/_/_/_/_/\n"+packDataSource+"\n_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/");
		return courseData;
	}
	
	/// <summary>
	/// Ninety names in eighteen groups of five, so file k (1-based) of group n is at index (n-1)*5
	/// + (k-1); for example, "02_3_stage02_ite" is at index 7.
	/// </summary>
	private static string[] STAGE_FILENAME = {
		
		"01_1_stage01_ousi",
		"01_2_stage01_ousi",
		"01_3_stage01_ousi",
		"01_4_stage01_ousi",
		"01_5_stage01_ousi",
		"02_1_stage02_ite",
		"02_2_stage02_ite",
		"02_3_stage02_ite",
		"02_4_stage02_ite",
		"02_5_stage02_ite",
		"03_1_stage03_mizu",
		"03_2_stage03_mizu",
		"03_3_stage03_mizu",
		"03_4_stage03_mizu",
		"03_5_stage03_mizu",
		"04_1_stage04_sasori",
		"04_2_stage04_sasori",
		"04_3_stage04_sasori",
		"04_4_stage04_sasori",
		"04_5_stage04_sasori",
		"05_1_stage05_hitsuji",
		"05_2_stage05_hitsuji",
		"05_3_stage05_hitsuji",
		"05_4_stage05_hitsuji",
		"05_5_stage05_hitsuji",
		"06_1_stage06_futago",
		"06_2_stage06_futago",
		"06_3_stage06_futago",
		"06_4_stage06_futago",
		"06_5_stage06_futago",
		"07_1_stage07_otome",
		"07_2_stage07_otome",
		"07_3_stage07_otome",
		"07_4_stage07_otome",
		"07_5_stage07_otome",
		"08_1_stage08_tenbin",
		"08_2_stage08_tenbin",
		"08_3_stage08_tenbin",
		"08_4_stage08_tenbin",
		"08_5_stage08_tenbin",
		"09_1_stage09_yagi",
		"09_2_stage09_yagi",
		"09_3_stage09_yagi",
		"09_4_stage09_yagi",
		"09_5_stage09_yagi",
		"10_1_stage10_uo",
		"10_2_stage10_uo",
		"10_3_stage10_uo",
		"10_4_stage10_uo",
		"10_5_stage10_uo",
		"11_1_stage11_kani",
		"11_2_stage11_kani",
		"11_3_stage11_kani",
		"11_4_stage11_kani",
		"11_5_stage11_kani",
		"12_1_stage12_sisi",
		"12_2_stage12_sisi",
		"12_3_stage12_sisi",
		"12_4_stage12_sisi",
		"12_5_stage12_sisi",
		"13_1_extra1",
		"13_2_extra1",
		"13_3_extra1",
		"13_4_extra1",
		"13_5_extra1",
		"14_1_extra2",
		"14_2_extra2",
		"14_3_extra2",
		"14_4_extra2",
		"14_5_extra2",
		"15_1_extra3",
		"15_2_extra3",
		"15_3_extra3",
		"15_4_extra3",
		"15_5_extra3",
		"16_1_extra4",
		"16_2_extra4",
		"16_3_extra4",
		"16_4_extra4",
		"16_5_extra4",
		"17_1_extra5",
		"17_2_extra5",
		"17_3_extra5",
		"17_4_extra5",
		"17_5_extra5",
		"18_1_extra6",
		"18_2_extra6",
		"18_3_extra6",
		"18_4_extra6",
		"18_5_extra6"
	};
	
	/// <summary>
	/// Holds the last array parsed by either reader.
	/// </summary>
	private static int[] courseData = null;		// 難易度情報を格納
	/// <summary>
	/// -1 means no stage id is cached.
	/// </summary>
	private static int loadedData = -1;			// 現在読み込まれているステージIDを格納
}
