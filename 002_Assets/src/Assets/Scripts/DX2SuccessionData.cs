/*
 * Reads a previous game's save, handed over as one serialized string, and merges its progress into
 * the current save. The constructor sizes every array with Initialize, parses the string into a
 * key table with Deserialize, then fills the public fields from that table in Load and
 * LoadServerDependingData. This order matters: the readers look keys up in the table, and the
 * array sizes decide how many keys are read. Marge then writes this progress into a TitleSaveData,
 * keeping the higher value of each coin and crown flag, adding clear and unlock flags, and mapping
 * three special stages onto normal stages.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class DX2SuccessionData 
{
	#region constant

	/// <summary>
	/// DXマン追加残機(１機セット、５機セット、１０機セット、３０機セット、５０機セット)
	/// </summary>
	public const string AndroidProductIDLife01 = "dxlife1";
	public const string AndroidProductIDLife02 = "dxlife5";
	public const string AndroidProductIDLife03 = "dxlife10";
	public const string AndroidProductIDLife04 = "dxlife30";
	public const string AndroidProductIDLife05 = "dxlife50";
	public const string iOSProductIDLife01 = "com.solrefen.charisodx2_plus7";
	public const string iOSProductIDLife02 = "com.solrefen.charisodx2_plus25";
	public const string iOSProductIDLife03 = "com.solrefen.charisodx2_plus35";
	public const string iOSProductIDLife04 = "com.solrefen.charisodx2_plus50";
	public const string iOSProductIDLife05 = "com.solrefen.charisodx2_plus99";

	/// <summary>
	/// DXマン残機最大値アップ(１アップ、２アップ、３アップ)
	/// </summary>
	public const string AndroidProductIDMaxUp01 = "dxlifeup_1";
	public const string AndroidProductIDMaxUp02 = "dxlifeup_2";
	public const string AndroidProductIDMaxUp03 = "dxlifeup_3";
	public const string iOSProductIDMaxUp01 = "com.solrefen.charisodx2_dxlifeup_1";
	public const string iOSProductIDMaxUp02 = "com.solrefen.charisodx2_dxlifeup_2";
	public const string iOSProductIDMaxUp03 = "com.solrefen.charisodx2_dxlifeup_3";

	/// <summary>
	/// ステージ追加パック(月、騎士、クレヨン、龍神)
	/// </summary>
	public const string AndroidProductIDStage01 = "dx_moon";
	public const string AndroidProductIDStage02 = "dx_rider";
	public const string AndroidProductIDStage03 = "dx_shinchan";
	public const string AndroidProductIDStage04 = "dx_tatsujin";
	public const string iOSProductIDStage01 = "com.solrefen.charisodx2_moon";
	public const string iOSProductIDStage02 = "com.solrefen.charisodx2_rider";
	public const string iOSProductIDStage03 = "com.solrefen.charisodx2_shinchan";
	public const string iOSProductIDStage04 = "com.solrefen.charisodx2_tatsujin";
	/// <summary>
	/// Eight product IDs, one per platform for each of four stage packs. LoadServerDependingData
	/// builds one purchase flag for each entry.
	/// </summary>
	private static readonly string[] StageProductIDList = new string[]
	{
		AndroidProductIDStage01,
		AndroidProductIDStage02,
		AndroidProductIDStage03,
		AndroidProductIDStage04,
		iOSProductIDStage01,
		iOSProductIDStage02,
		iOSProductIDStage03,
		iOSProductIDStage04,
	};

	/// <summary>
	/// データ分割文字列
	/// </summary>
	private const string PARAMETERS_SEPERATOR = ";";
	/// <summary>
	/// パラメータ分割文字列
	/// </summary>
	private const string KEY_VALUE_SEPERATOR = ":";

	/// <summary>
	/// データバージョン
	/// </summary>
	public const int SAVE_DATA_VERSION = 1;

	// データキー
	private const string KEY_VERSION = "charisodx2.version";
	/// <summary>
	/// Scalar values use these keys as they are. Array values append "_i" for each index, or "_i_j"
	/// for each pair, as built by ReadIntArray and ReadIntArray2D.
	/// </summary>
	private const string KEY_FIRST_BOOT = "charisodx2.first_boot";
	private const string KEY_USERNAME = "charisodx2.username";
	private const string KEY_NORMAL_COIN = "charisodx2.normal_coin";
	private const string KEY_EXTRA_COIN = "charisodx2.extra_coin";
	private const string KEY_SPECIAL_COIN = "charisodx2.special_coin";
	private const string KEY_NORMAL_CROWN = "charisodx2.normal_crown";
	private const string KEY_EXTRA_CROWN = "charisodx2.extra_crown";
	private const string KEY_SPECIAL_CROWN = "charisodx2.special_crown";
	private const string KEY_NORMAL_CLEAR = "charisodx2.normal_clear";
	private const string KEY_EXTRA_CLEAR = "charisodx2.extra_clear";
	private const string KEY_SPECIAL_CLEAR = "charisodx2.special_clear";
	private const string KEY_NORMAL_UNLOCK = "charisodx2.normal_unlock";//面数
	private const string KEY_EXTRA_UNLOCK = "charisodx2.extra_unlock";//面数
	private const string KEY_SPECIAL_UNLOCK = "charisodx2.special_unlock";//面数
	private const string KEY_LAST_PLAYSTAGE = "charisodx2.last_play_stage";
	private const string KEY_LAST_PLAYSTAGESPECIAL = "charisodx2.last_play_stage_special";
	private const string KEY_LAST_PLAYCOURSE = "charisodx2.last_play_course";
	private const string KEY_LAST_PLAYCOURSESPECIAL = "charisodx2.last_play_course_special";
	private const string KEY_HIGHSCORE = "charisodx2.highscore";//ハイスコア
	private const string KEY_TOTALSCORE = "charisodx2.totalscore";//トータルスコア
	private const string KEY_SAW_ENDING = "charisodx2.saw_ending";//エンディング閲覧フラグ
	/// <summary>
	/// Formatted with a product ID; for example, dx_moon gives charisodx2.purchased_dx_moon.
	/// </summary>
	private const string KEYFMT_PURCHASED_FLAG = "charisodx2.purchased_{0}";//{0}は商品ID

	#endregion

	#region variable

	// クラス内データ
	public bool IsFirstBoot;
	public string UserName;
	/// <summary>
	/// Indexed as [stage][course]. Initialize sizes the normal tables to 32x16 and the special
	/// tables to 16x16.
	/// </summary>
	public int[][] NormalCoinFlag;
	public int[][] SpecialCoinFlag;
	public int[][] NormalCrownFlag;
	public int[][] SpecialCrownFlag;
	public int[][] NormalClearFlag;
	public int[][] SpecialClearFlag;
	public int[] NormalUnlockFlag;
	public int[] SpecialUnlockFlag;
	public int LastSelectStage;
	public int LastSelectSpecialStage;
	public int[] LastSelectCourse;
	public int[] LastSelectSpecialCourse;
	public int Highscore;
	public int Totalscore;
	public bool IsSawEnding;

	/// <summary>
	/// Filled by LoadServerDependingData, keyed by the eight stage product IDs.
	/// </summary>
	public Dictionary<string, bool> StagePurchasedFlagMap;
	public Dictionary<string, bool> LifeMaxPurchasedFlagMap;

	/// <summary>
	/// Table of parsed keys and values. The readers in Load add any missing key with its default,
	/// so the table grows while loading.
	/// </summary>
	private Hashtable _hashtable = new Hashtable();
	private string _source = string.Empty;

	#endregion

	/// <summary>
	/// All parsing and loading happen here, so malformed entries in source can throw from this
	/// constructor.
	/// </summary>
	public DX2SuccessionData(string source)
	{
		_source = source;

		// 初期化
		Initialize();
		// データを解析
		Deserialize();
		// プレファレンスからデータ読み込み
		Load();
		// サーバー依存のデータ読み込み
		LoadServerDependingData();
	}

	/// <summary>
	/// Marge the specified data.
	/// </summary>
	/// <param name='data'>
	/// Data.
	/// </param>
	public void Marge(ref TitleSaveData data)
	{
		// ノーマルモードのクリアフラグをマージ
		for (int s = 0; s < data.NormalClearFlag.Length; ++s)
		{
			// Loops are bounded by data's array lengths but also index this object's arrays, so
			// data may not exceed 32 stages of 16 courses. data's arrays are changed in place.
			for (int c = 0; c < data.NormalClearFlag[s].Length; ++c)
			{
				// A clear is only ever added, never removed: a 1 here overwrites data, and a 0
				// leaves data's value as it is.
				if (NormalClearFlag[s][c] == 1)
				{
					data.NormalClearFlag[s][c] = 1;
				}
			}
		}

		// コインフラグのマージ
		for (int s = 0; s < data.NormalCoinFlag.Length; ++s)
		{
			for (int c = 0; c < data.NormalCoinFlag[s].Length; ++c)
			{
				// 小さい方を持っているならば大きい方に
				int normalCoinFlag = NormalCoinFlag[s][c];
				int saveDataCoinFlag = data.NormalCoinFlag[s][c];
				// Higher value wins; for example, 2 here and 1 in data leaves 2.
				data.NormalCoinFlag[s][c] = Mathf.Max(normalCoinFlag, saveDataCoinFlag);
			}
		}

		// 王冠フラグのマージ
		for (int s = 0; s < data.NormalCrownFlag.Length; ++s)
		{
			for (int c = 0; c < data.NormalCrownFlag[s].Length; ++c)
			{
				// 小さい方を持っているならば大きい方に
				int normalCrownFlag = NormalCrownFlag[s][c];
				int saveDataCrownFlag = data.NormalCrownFlag[s][c];
				data.NormalCrownFlag[s][c] = Mathf.Max(normalCrownFlag, saveDataCrownFlag);
			}
		}

		// ステージ開放データのマージ
		for (int s = 0; s < data.NormalUnlockFlag.Length; ++s)
		{
			if (NormalUnlockFlag[s] == 1)
			{
				// NormalSuccessionFlag marks a stage unlocked by this merge, as opposed to one
				// already unlocked in data.
				if (data.NormalUnlockFlag[s] == 0)
				{
					data.NormalSuccessionFlag[s] = 1;
				}
				// Unlock is set either way, so a stage already unlocked in data stays unlocked
				// without the succession mark.
				data.NormalUnlockFlag[s] = 1;
			}
		}


		// DXマンDX2の特別ステージの引継ぎデータをDX3のノーマルステージのデータに変換
		int[] dx3StageArray = new int[] { 20, 21, 22 };
		// Arrays pair by position: special stage 1 becomes normal stage 20, 2 becomes 21 and 3
		// becomes 22, each with the matching product IDs below. data must therefore hold at least
		// 23 normal stages.
		int[] dx2StageArray = new int[] { 1, 2, 3 };
		string[] dx3StageIdArray = new string[]
		{
			AndroidProductIDStage02,
			AndroidProductIDStage03,
			AndroidProductIDStage04,
		};
		// dx3StageIdArray holds the Android product IDs and this array the iOS ones. Both are
		// looked up below.
		string[] dx2StageIdArray = new string[]
		{
			iOSProductIDStage02,
			iOSProductIDStage03,
			iOSProductIDStage04,
		};

		for (int i = 0; i < dx3StageArray.Length; ++i)
		{
			int dx3Stage = dx3StageArray[i];
			int dx2Stage = dx2StageArray[i];
			string dx3StageId = dx3StageIdArray[i];
			string dx2StageId = dx2StageIdArray[i];
			

			// クリアフラグ
			for (int c = 0; c < data.NormalClearFlag[dx3Stage].Length; ++c)
			{
				// Course count comes from data's normal stage, while the source is a special stage
				// with 16 courses.
				if (SpecialClearFlag[dx2Stage][c] == 1)
				{
					data.NormalClearFlag[dx3Stage][c] = 1;
				}
			}

			// コインフラグのマージ
			for (int s = 0; s < data.NormalCoinFlag[dx3Stage].Length; ++s)
			{
				// 小さい方を持っているならば大きい方に
				int normalCoinFlag = SpecialCoinFlag[dx2Stage][s];
				int saveDataCoinFlag = data.NormalCoinFlag[dx3Stage][s];
				data.NormalCoinFlag[dx3Stage][s] = Mathf.Max(normalCoinFlag, saveDataCoinFlag);
			}

			// 王冠フラグのマージ
			for (int s = 0; s < data.NormalCrownFlag[dx3Stage].Length; ++s)
			{
				// 小さい方を持っているならば大きい方に
				int normalCrownFlag = SpecialCrownFlag[dx2Stage][s];
				int saveDataCrownFlag = data.NormalCrownFlag[dx3Stage][s];
				data.NormalCrownFlag[dx3Stage][s] = Mathf.Max(normalCrownFlag, saveDataCrownFlag);
			}

			// ステージ開放データのマージ
			// iOS/Android両DX2で特別ステージをアンロックしていれば、DXマンDXのノーマルステージのほうもアンロック
			bool isPurchasedAndroid = StagePurchasedFlagMap.ContainsKey(dx3StageId) && StagePurchasedFlagMap[dx3StageId];
			// A missing key counts as not purchased.
			bool isPurchasedIOS = StagePurchasedFlagMap.ContainsKey(dx2StageId) && StagePurchasedFlagMap[dx2StageId];
			// Any of three sources unlocks the stage: the special unlock flag, or a purchase on
			// either platform.
			if (SpecialUnlockFlag[dx2Stage] == 1 || isPurchasedAndroid || isPurchasedIOS)
			{
				if (data.NormalUnlockFlag[dx3Stage] == 0)
				{
					data.NormalSuccessionFlag[dx3Stage] = 1;
				}
				data.NormalUnlockFlag[dx3Stage] = 1;
				// These two writes go to DataManager.SaveData rather than to data, marking the
				// pack purchased under both platform IDs.
				DataManager.SaveData.StagePurchasedFlagMap[dx3StageId] = true;
				DataManager.SaveData.StagePurchasedFlagMap[dx2StageId] = true;
			}
		}
	}

	/// <summary>
	/// 初期化処理
	/// </summary>
	private void Initialize()
	{
		// Fixed sizes: 32 normal stages and 16 special stages, with 16 courses each. Load reads
		// exactly this many keys per table.
		NormalCoinFlag = new int[32][];
		for (int i = 0; i < NormalCoinFlag.Length; i++)
		{
			NormalCoinFlag[i] = new int[16];
		}
		SpecialCoinFlag = new int[16][];
		for (int i = 0; i < SpecialCoinFlag.Length; i++)
		{
			SpecialCoinFlag[i] = new int[16];
		}
		NormalCrownFlag = new int[32][];
		for (int i = 0; i < NormalCrownFlag.Length; i++)
		{
			NormalCrownFlag[i] = new int[16];
		}
		SpecialCrownFlag = new int[16][];
		for (int i = 0; i < SpecialCrownFlag.Length; i++)
		{
			SpecialCrownFlag[i] = new int[16];
		}
		NormalClearFlag = new int[32][];
		for (int i = 0; i < NormalClearFlag.Length; i++)
		{
			NormalClearFlag[i] = new int[16];
		}
		SpecialClearFlag = new int[16][];
		for (int i = 0; i < SpecialClearFlag.Length; i++)
		{
			SpecialClearFlag[i] = new int[16];
		}
		NormalUnlockFlag = new int[32];
		SpecialUnlockFlag = new int[16];
		LastSelectCourse = new int[32];
		LastSelectSpecialCourse = new int[16];

		// Load overwrites every one of these, using 0 or empty text for missing keys. IsFirstBoot
		// therefore ends up false when its key is absent.
		IsFirstBoot = true;
		UserName = string.Empty;
		for (int i = 0; i < NormalCoinFlag.Length; i++)
		{
			Array.Clear(NormalCoinFlag[i], 0, 16);
		}
		for (int i = 0; i < SpecialCoinFlag.Length; i++)
		{
			Array.Clear(SpecialCoinFlag[i], 0, 16);
		}
		for (int i = 0; i < NormalCrownFlag.Length; i++)
		{
			Array.Clear(NormalCrownFlag[i], 0, 16);
		}
		for (int i = 0; i < SpecialCrownFlag.Length; i++)
		{
			Array.Clear(SpecialCrownFlag[i], 0, 16);
		}
		for (int i = 0; i < NormalClearFlag.Length; i++)
		{
			Array.Clear(NormalClearFlag[i], 0, 16);
		}
		for (int i = 0; i < SpecialClearFlag.Length; i++)
		{
			Array.Clear(SpecialClearFlag[i], 0, 16);
		}
		Array.Clear(NormalUnlockFlag, 0, 32);
		Array.Clear(SpecialUnlockFlag, 0, 16);
		LastSelectStage = 0;
		LastSelectSpecialStage = 0;
		Array.Clear(LastSelectCourse, 0, 32);
		Array.Clear(LastSelectSpecialCourse, 0, 16);
		Highscore = 0;
		Totalscore = 0;
		IsSawEnding = false;
	}

	/// <summary>
	/// 解析済みデータから読み込み
	/// </summary>
	private void Load()
	{
		// Booleans are stored as integers, and any value above 0 reads as true.
		IsFirstBoot = GetInt(KEY_FIRST_BOOT, 0) > 0;
		UserName = GetString(KEY_USERNAME, string.Empty);
		// Each call reads one key per element, with 0 for missing keys. For example, stage 3
		// course 5 of the normal coins comes from charisodx2.normal_coin_3_5.
		ReadIntArray2D(KEY_NORMAL_COIN, 0, NormalCoinFlag);
		ReadIntArray2D(KEY_SPECIAL_COIN, 0, SpecialCoinFlag);
		ReadIntArray2D(KEY_NORMAL_CROWN, 0, NormalCrownFlag);
		ReadIntArray2D(KEY_SPECIAL_CROWN, 0, SpecialCrownFlag);
		ReadIntArray2D(KEY_NORMAL_CLEAR, 0, NormalClearFlag);
		ReadIntArray2D(KEY_SPECIAL_CLEAR, 0, SpecialClearFlag);
		ReadIntArray(KEY_NORMAL_UNLOCK, 0, NormalUnlockFlag);
		ReadIntArray(KEY_SPECIAL_UNLOCK, 0, SpecialUnlockFlag);
		LastSelectStage = GetInt(KEY_LAST_PLAYSTAGE, 0);
		LastSelectSpecialStage = GetInt(KEY_LAST_PLAYSTAGESPECIAL, 0);
		ReadIntArray(KEY_LAST_PLAYCOURSE, 0, LastSelectCourse);
		ReadIntArray(KEY_LAST_PLAYCOURSESPECIAL, 0, LastSelectSpecialCourse);
		Highscore = GetInt(KEY_HIGHSCORE, 0);
		Totalscore = GetInt(KEY_TOTALSCORE, 0);
		IsSawEnding = GetInt(KEY_SAW_ENDING, 0) > 0;

		// クリアフラグ
		for (int s = 0; s < NormalClearFlag.Length; ++s)
		{
			for (int c = 0; c < NormalClearFlag[s].Length; ++c)
			{
				Debug.Log("Stage " + (s + 1) + "-" + (c + 1) + " Clear: " + NormalClearFlag[s][c]);
			}
		}
	}

	/// <summary>
	/// サーバーからのデータ読み込み
	/// </summary>
	private void LoadServerDependingData()
	{
		StagePurchasedFlagMap = new Dictionary<string, bool>();
		for (int i = 0; i < StageProductIDList.Length; ++i)
		{
			string key = StageProductIDList[i];
			string purchaseKey = string.Format(KEYFMT_PURCHASED_FLAG, key);
			// Purchase flags come from the same parsed table as the rest of the data. A missing
			// key counts as false.
			bool flag = (GetInt(purchaseKey, 0) > 0);
			// Skips a repeated product ID, which Dictionary.Add would reject.
			if (StagePurchasedFlagMap.ContainsKey(key) == false)
			{
				StagePurchasedFlagMap.Add(key, flag);
			}
		}
	}

	#region helper

	/// <summary>
	/// A missing key is stored with its default, so later reads return the same value. Any stored
	/// object is returned through its ToString.
	/// </summary>
	private string GetString(string key, string defaultValue)
	{
		if(_hashtable.ContainsKey(key))
		{
			return _hashtable[key].ToString();
		}
		_hashtable.Add(key, defaultValue);
		return defaultValue;
	}

	/// <summary>
	/// Gets the int. Zero as default.
	/// </summary>
	/// <returns>
	/// The int.
	/// </returns>
	/// <param name='key'>
	/// Key.
	/// </param>
	private int GetInt(string key)
	{
		if (_hashtable.ContainsKey(key))
		{
			// Unboxes to int, so the entry must have been parsed as System.Int32. A Boolean,
			// Single, String or null entry throws here.
			return (int)_hashtable[key];
		}
		return 0;
	}

	/// <summary>
	/// Gets the int.
	/// </summary>
	/// <returns>
	/// The int.
	/// </returns>
	/// <param name='key'>
	/// Key.
	/// </param>
	/// <param name='defaultValue'>
	/// Default value.
	/// </param>
	private int GetInt(string key, int defaultValue)
	{
		if (_hashtable.ContainsKey(key))
		{
			return (int)_hashtable[key];
		}
		// Unlike the one-argument GetInt, this adds a missing key to the table with its default.
		_hashtable.Add(key, defaultValue);
		return defaultValue;
	}

	/// <summary>
	/// Reads the int array.
	/// </summary>
	/// <param name='array'>
	/// Array.
	/// </param>
	private void ReadIntArray(string keyPrefix, int defaultValue, int[] array)
	{
		// Reads array.Length keys named prefix_0, prefix_1 and so on. The array's size, not the
		// source data, decides how many keys are read.
		int length = array.Length;
		for (int i = 0; i < length; ++i)
		{
			// キー作成
			string key = keyPrefix + "_" + i;
			// 配列にセット
			array[i] = GetInt(key, defaultValue);
		}
	}

	/// <summary>
	/// Reads the int array.
	/// </summary>
	/// <param name='array'>
	/// Array.
	/// </param>
	private void ReadIntArray2D(string keyPrefix, int defaultValue, int[][] array)
	{
		// Row lengths are taken from each row, so keys run from prefix_i_0 to prefix_i_(length-1)
		// per row.
		int lengthA = array.Length;
		for (int i = 0; i < lengthA; ++i)
		{
			int lengthB = array[i].Length;
			for (int j = 0; j < lengthB; ++j)
			{
				// キー作成
				string key = keyPrefix + "_" + i + "_" + j;
				// 配列にセット
				array[i][j] = GetInt(key, defaultValue);
			}
		}
	}

	/// <summary>
	/// 変換ロジック。
	/// </summary>
	private void Deserialize()
	{
		// Entries are separated by " ; " and parts by " : ", spaces included. Each entry is read
		// as key, value, type; for example, "charisodx2.highscore : 120 : System.Int32" stores a
		// boxed 120 under charisodx2.highscore.
		string[] parameters = _source.Split(new string[] { " ; " }, StringSplitOptions.None);

		foreach (string parameters2 in parameters)
		{
			string[] parameterContent = parameters2.Split(new string[] { " : " }, StringSplitOptions.None);
			// An entry with fewer than three parts throws IndexOutOfRangeException. The value is
			// de-escaped before conversion, and a malformed number or boolean makes Convert throw.
			object parameter = GetTypeValue(parameterContent[2], DeEscapeNonSeperators(parameterContent[1]));

			// Check whether null
			if (parameter == null)
			{
				Debug.LogWarning("Error parameter -> " + parameters2);
			}

			// Stored even when null, so the key exists but GetInt would throw on it. A repeated
			// key makes Hashtable.Add throw.
			_hashtable.Add(DeEscapeNonSeperators(parameterContent[0]), parameter);

			// Parts beyond the third are ignored, apart from this warning.
			if(parameterContent.Length > 3)
			{
				Debug.LogWarning("PlayerPrefs::Deserialize() parameterContent has " + parameterContent.Length + " elements");
			}
		}
	}

	/// <summary>
	/// エスケープ処理.
	/// </summary>
	/// <param name="inputToEscape">入力する.</param>
	private static string EscapeNonSeperators(string inputToEscape)
	{
		// Check seps
		inputToEscape = inputToEscape.Replace(":", "\\:");
		// Puts a backslash before both separator characters; DeEscapeNonSeperators reverses it.
		inputToEscape = inputToEscape.Replace(";", "\\;");

		return inputToEscape;
	}

	/// <summary>
	/// エスケープ解除処理.
	/// </summary>
	/// <param name="inputToDeEscape">は de エスケープを入力します.</param>
	private static string DeEscapeNonSeperators(string inputToDeEscape)
	{
		// Check seps
		inputToDeEscape = inputToDeEscape.Replace("\\:", ":");
		inputToDeEscape = inputToDeEscape.Replace("\\;", ";");

		return inputToDeEscape;
	}

	/// <summary>
	/// Gets the type of the value.
	/// </summary>
	/// <returns>
	/// The type value.
	/// </returns>
	/// <param name='typeName'>
	/// Type name.
	/// </param>
	/// <param name='value'>
	/// Value.
	/// </param>
	private object GetTypeValue(string typeName, string value)
	{
		// Dispatches on the .NET type name written in the entry. Only these four types are
		// recognised.
		if (typeName == "System.String")
		{
			return value.ToString();
		}

		if (typeName == "System.Int32")
		{
			return Convert.ToInt32(value);
		}

		if (typeName == "System.Boolean")
		{
			return Convert.ToBoolean(value);
		}

		if (typeName == "System.Single")
		{
			return Convert.ToSingle(value);
		}

		Debug.LogError("Unsupported type: " + typeName + ", value = " + value);

		// Unsupported types yield null, which Deserialize logs and still stores.
		return null;
	}

	#endregion
}
