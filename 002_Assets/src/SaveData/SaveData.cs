/*
 * Keeps the player's progress and settings in memory and mirrors them to the
 * PreviewLabs.PlayerPrefs key-value store, one key per value or array element. The constructor
 * builds three per-title records, fills every field with defaults, then loads from the store if a
 * version key exists there, or applies first-play data if not. Save writes everything back,
 * including that version key, and ends with a Flush. Purchase flags and item stocks depend on the
 * shop table in DataManager, so they are read separately by LoadServerDependingData. Save writes
 * them only after that load has set IsReadyServerDependingData.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public class SaveData
{
	// セーブデータのバージョン。
	public const int SAVE_DATA_VERSION = 1;

	// セーブキー。
	private const string KEY_VERSION						= "version";
	private const string KEY_FIRST_BOOT						= "first_boot";
	private const string KEY_USERNAME						= "username";
	private const string KEY_NORMAL_COIN					= "normal_coin";
	private const string KEY_EXTRA_COIN					= "extra_coin";
	private const string KEY_SPECIAL_COIN					= "special_coin";
	private const string KEY_NORMAL_CROWN					= "normal_crown";
	private const string KEY_EXTRA_CROWN					= "extra_crown";
	private const string KEY_SPECIAL_CROWN					= "special_crown";
	private const string KEY_NORMAL_CLEAR					= "normal_clear";
	private const string KEY_EXTRA_CLEAR					= "extra_clear";
	private const string KEY_SPECIAL_CLEAR					= "special_clear";
	private const string KEY_NORMAL_UNLOCK					= "normal_unlock";
	private const string KEY_EXTRA_UNLOCK					= "extra_unlock";
	private const string KEY_NORMAL_SUCCESSION				= "normal_succession";
	private const string KEY_SPECIAL_UNLOCK					= "special_unlock";
	private const string KEY_LAST_PLAYSTAGE					= "last_play_stage";
	private const string KEY_LAST_PLAYSTAGESPECIAL			= "last_play_stage_special";
	private const string KEY_LAST_PLAYCOURSE				= "last_play_course";
	private const string KEY_LAST_PLAYCOURSESPECIAL			= "last_play_course_special";
	private const string KEY_HIGHSCORE						= "highscore";
	private const string KEY_TOTALSCORE						= "totalscore";
	private const string KEY_SAW_ENDING						= "saw_ending";
	private const string KEY_LAST_SELECTSKIN				= "last_select_skin";
	private const string KEY_LAST_PLAY_SERIES				= "last_play_series";
	private const string KEY_LAST_SELECT_TOUR				= "last_select_tour";
	private const string KEY_SUCCESSION_COMPLETED			= "succession_completed";
	private const string KEY_LOGIN_BONUS_VERSION			= "login_bonus_version";
	private const string KEY_LOGIN_STREAK_DAYS				= "login_streak_days";
	private const string KEY_LAST_LOGIN						= "last_login";
	private const string KEY_LAST_NOTICE					= "last_notice";
	private const string KEY_ORIENTATION					= "orientation";
	/// <summary>
	/// Format keys are filled by string.Format with a product ID, item ID or index. For example,
	/// KEYFMT_SAW_HELP with index 3 gives "saw_help_3".
	/// </summary>
	private const string KEYFMT_PURCHASED_FLAG				= "purchased_{0}";
	private const string KEYFMT_ITEM_STOCKS					= "item_{0}_stocks";
	private const string KEYFMT_PLAY_STAGE_WITH_TOUR		= "play_stage_with_tour_{0}";
	private const string KEYFMT_PLAY_COURSE_WITH_TOUR		= "play_course_with_tour_{0}";
	private const string KEYFMT_SAW_HELP					= "saw_help_{0}";
	private const string KEYFMT_SAW_TUTORIAL				= "saw_tutorial_{0}";
	private const string KEY_SUCCESSION_DATA				= "succession_data";
	private const string KEY_FRIEND_PLAY_LOG				= "friend_play_log";
	private const string KEY_FAILED_COUNT					= "failed_count";
	private const string KEY_PLAYED_COUNT					= "played_count";
	/// <summary>
	/// This key is not touched by Load or Save. TotalMedalsPassStage and SetTotalMedalPassStage
	/// read and write it straight from the store.
	/// </summary>
	private const string KEY_Total_Medal_Pass_Stage			= "TotalMedal_PassStage";
	private const string KEY_TRY_GRANDPRIX					= "TryGrandprix";
	private const string KEY_GRANDPRIX_TIME_LIMIT			= "GrandPrixTimeLimit";
	private const string KEY_Q1_UNLOCKED					= "Q1_Unlocked";
	private const string KEY_Q2_UNLOCKED					= "Q2_Unlocked";
	private const string KEY_SHOWED_PLAYGAMES				= "showedPlaygames";
	private const string KEY_CHECK_CAPSULE_STAGE			= "CheckCapsuleStage";
	private const string KEY_SET_BGM_BUTTON_ENABLE			= "setBgmButtonEnable";
	private const string KEY_SET_DATA_FOR_SUPPORT			= "SetDataForSupport";

	///////////////////////////////////////////////////////////////

	// システムデータ。

	// 起動設定。
	public bool IsFirstBoot;

	// ユーザー設定。
	public string UserName;

	/// <summary>
	/// Initialize does not reset these two counters. They start at the language default of 0 and
	/// only change through Load or callers.
	/// </summary>
	public int FailedCount;
	public int PlayedCount;

	// ハイスコア。
	public int Highscore;
	/// <summary>
	/// PushHighscoreAndTotal adds every submitted score to this total, whether or not it beats
	/// Highscore.
	/// </summary>
	public int Totalscore;

	// 最後に選んだスキン。
	public int LastSelectSkin;

	// 最後に遊んだシリーズ。
	public int LastPlaySeries;
	public int LastSelectTour;

	// サーバー依存セーブデータの準備が完了しているかどうか。
	public bool IsReadyServerDependingData;

	// 購入済みフラグのマップ (Key:商品ID, Value:購入済みフラグ)。
	public Dictionary<string, bool> StagePurchasedFlagMap;
	/// <summary>
	/// TourPurchasedFlagMap is filled from Extra_Pack shop items. LifeMaxPurchasedFlagMap gets no
	/// entries in LoadServerDependingData, but Save writes it and GetPurchasedLifeMaxCount counts
	/// it.
	/// </summary>
	public Dictionary<string, bool> TourPurchasedFlagMap;
	public Dictionary<string, bool> LifeMaxPurchasedFlagMap;

	// アイテムの在庫のマップ (Key:商品ID, Value:在庫数)。
	public Dictionary<int, int> ItemStockMap;

	// ヘルプを見たかどうか。
	public bool[] IsSawHelp;

	// チュートリアルを見たかどうか。
	public bool[] IsSawTutorial;

	// ログインボーナスのバージョン。
	public int LoginBonusVersion;

	// 連チャンした日数。
	public int LoginStreakDays;

	// 最後にログインした日。
	public DateTime LastLoginDate;
	/// <summary>
	/// Stored as a tick-count string, like LastLoginDate.
	/// </summary>
	public DateTime LastNoticeDate;

	// 画面の向き。
	public int Orientation;

	/// <summary>
	/// There are seven tour slots, each saved under its own index key. The stage defaults 11, 18,
	/// 13 and 11 are the same stage numbers that SetInitialData unlocks, and every course slot
	/// defaults to 1.
	/// </summary>
	public int[] PlayStageWithTour = new int[7];
	public int[] PlayCourseWithTour = new int[7];
	private int[] PlayStageWithTourDefault = new int[] { 1, 1, 1, 11, 18, 13, 11 };

	// 継承を行った（継承先から見て継承元からデータを取得した）場合は true を入れます。
	public bool IsSuccessionData;

	// 一緒にプレイしたのでマークしたユーザーのハッシュセットの JSON。
	public string FriendPlayLogJson;

	/// <summary>
	/// Saved under KEY_TRY_GRANDPRIX and reset to 0 by Initialize.
	/// </summary>
	public int TryGrandPrixCount;

	/// <summary>
	/// Kept as a raw string. An empty string is both the default and the fallback when the key is
	/// missing.
	/// </summary>
	public string GrandPrixTimeLimit;

	/// <summary>
	/// Persisted with SetBool/GetBool and false when absent. Initialize does not set it.
	/// </summary>
	public bool Q1_Unlocked;

	public bool Q2_Unlocked;

	/// <summary>
	/// Persisted like the Q flags and false when absent.
	/// </summary>
	public bool ShowedPlaygames;

	/// <summary>
	/// Initialize resets these two popup flags, but neither Load nor Save touches them, so they
	/// last only as long as this object.
	/// </summary>
	public bool isShownCollaboPopup;

	public bool isShownCollaboDialog;

	/// <summary>
	/// Loaded and saved, but Initialize does not set it, so it stays false until a Load finds a
	/// stored true.
	/// </summary>
	public bool isCheckCapsuleStage;
	///使用しなくなった変数を削除するとエラーが発生するため
	///一応残しておく
	public bool SetBgmButtonEnable;
	/// <summary>
	/// Both of these flags are still loaded and saved. SetBgmButtonEnable defaults to true in
	/// Initialize and in Load.
	/// </summary>
	public bool SetDataForSupport;

	///////////////////////////////////////////////////////////////

	// タイトルデータ。
	private TitleSaveData[] Datas = new TitleSaveData[3];

	///////////////////////////////////////////////////////////////
	//	コンストラクタ

	public SaveData()
	{ 
		// The title names become key prefixes such as "dx1.". They must exist before Initialize,
		// which loops over Datas.
		Datas[0] = new TitleSaveData("dx1");
		Datas[1] = new TitleSaveData("dx2");
		Datas[2] = new TitleSaveData("dx3");

		// Initialize has to run before Prepare. Load's read helpers fill existing arrays in place,
		// and the allocated lengths decide how many keys are read.
		Initialize();
		Prepare();
	}

	// デュエル・クラシックス１～３。
	public TitleSaveData DX1
	{
		get
		{
			// Index 0 to 2 matches series 1 to 3 in GetTitle.
			return Datas[0];
		}
	}
	public TitleSaveData DX2
	{
		get
		{
			return Datas[1];
		}
	}
	public TitleSaveData DX3
	{
		get
		{
			return Datas[2];
		}
	}

	///////////////////////////////////////////////////////////////
	//	セーブデータ管理メソッド

	// 初期化を行います。
	private void Initialize()
	{
		// タイトルの初期化。
		for (var i=0; i<Datas.Length; i++)
		{
			// Every title record gets its stage arrays allocated here.
			InitializeTitle(Datas[i]);
		}
		// Thirty-two flags each, so Load and Save use keys saw_help_0 to saw_help_31 and the same
		// range for tutorials.
		IsSawHelp = new bool[32];
		IsSawTutorial = new bool[32];

		// This stays false until LoadServerDependingData succeeds. Until then Save skips every
		// purchase and stock key.
		IsReadyServerDependingData = false; //サーバー通信前

		StagePurchasedFlagMap = new Dictionary<string, bool>();
		TourPurchasedFlagMap = new Dictionary<string, bool>();
		LifeMaxPurchasedFlagMap = new Dictionary<string, bool>();
		ItemStockMap = new Dictionary<int, int>();

		// システムの初期化。
		IsFirstBoot = true;
		UserName = string.Empty;
		Highscore = 0;
		Totalscore = 0;
		// If the key is missing, Load falls back to 0, not 49.
		LastSelectSkin = 49; // 花３。
		LastPlaySeries = 1;
		LastSelectTour = 1;
		TryGrandPrixCount = 0;
		GrandPrixTimeLimit = string.Empty;
		// Each tour slot gets its stage default from PlayStageWithTourDefault and course 1.
		for (int loopIndex = 0; loopIndex < PlayStageWithTour.Length; ++loopIndex)
		{
			PlayStageWithTour[loopIndex] = PlayStageWithTourDefault[loopIndex];
			PlayCourseWithTour[loopIndex] = 1;
		}
		
		Array.Clear(IsSawHelp, 0, IsSawHelp.Length);
		Array.Clear(IsSawTutorial, 0, IsSawTutorial.Length);

		LoginBonusVersion = 0;
		LoginStreakDays = 0;
		// If a date key is missing, Load falls back to 1900-01-01 rather than MinValue.
		LastLoginDate = DateTime.MinValue;
		LastNoticeDate = DateTime.MinValue;
		Orientation = 0;
		IsSuccessionData = false;
		FriendPlayLogJson = string.Empty;
		//還付対応
		isShownCollaboPopup = false;
		isShownCollaboDialog = false;
		// This matches Load's fallback of true.
		SetBgmButtonEnable = true;
		SetDataForSupport = false;
	}

	// タイトルを初期化します。
	private void InitializeTitle(TitleSaveData data)
	{
		// ステージ情報の初期化。
		data.NormalCoinFlag = new int[(int)StageKind.NumOf][];
		// Coin, crown and clear flags are jagged arrays of StageKind.NumOf rows by
		// StageLevelKind.NumOf columns. These sizes fix the set of keys Load and Save use.
		for (int loopIndex = 0; loopIndex < data.NormalCoinFlag.Length; ++loopIndex)
		{
			data.NormalCoinFlag[loopIndex] = new int[(int)StageLevelKind.NumOf];
		}
		data.NormalCrownFlag = new int[(int)StageKind.NumOf][];
		for (int loopIndex = 0; loopIndex < data.NormalCrownFlag.Length; ++loopIndex)
		{
			data.NormalCrownFlag[loopIndex] = new int[(int)StageLevelKind.NumOf];
		}
		data.NormalClearFlag = new int[(int)StageKind.NumOf][];
		for (int loopIndex = 0; loopIndex < data.NormalClearFlag.Length; ++loopIndex)
		{
			data.NormalClearFlag[loopIndex] = new int[(int)StageLevelKind.NumOf];
		}
		// One unlock flag and one succession flag per stage kind.
		data.NormalUnlockFlag = new int[(int)StageKind.NumOf];
		data.NormalSuccessionFlag = new int[(int)StageKind.NumOf];
		for (int loopIndex = 0; loopIndex < data.NormalCoinFlag.Length; ++loopIndex)
		{
			Array.Clear(data.NormalCoinFlag[loopIndex], 0, (int)StageLevelKind.NumOf);
		}
		for (int loopIndex = 0; loopIndex < data.NormalCrownFlag.Length; ++loopIndex)
		{
			Array.Clear(data.NormalCrownFlag[loopIndex], 0, (int)StageLevelKind.NumOf);
		}
		for (int loopIndex = 0; loopIndex < data.NormalClearFlag.Length; ++loopIndex)
		{
			Array.Clear(data.NormalClearFlag[loopIndex], 0, (int)StageLevelKind.NumOf);
		}
		Array.Clear(data.NormalUnlockFlag, 0, (int)StageKind.NumOf);
		Array.Clear(data.NormalSuccessionFlag, 0, (int)StageKind.NumOf);
		data.LastSelectStage = 0;
		data.LastSelectSpecialStage = 0;
		// One remembered course per stage kind. It is 0 here and set to 1 by BasicInitializeTitle.
		data.LastSelectCourse = new int[(int)StageKind.NumOf];
		Array.Clear(data.LastSelectCourse, 0, (int)StageKind.NumOf);
		// IsSuccessionCompleted is not reset here. It only comes from LoadTitle.
		data.IsSawEnding = false;
	}

	// データをチェックし、セーブしてある場合は Load を、セーブしていない場合は SetInitialData を実行します。
	private bool CheckData()
	{
		// Only Save writes the version key. A store that was never saved returns the fallback 0,
		// so this counts as having no data.
		if (GetSaveDataVersion() > 0)
		{
			return true;
		}
		return false;
	}
	private void Prepare()
	{
		// In both branches Initialize has already run, so Load only overwrites keys it finds.
		// SetInitialData only unlocks stages and sets selections.
		if (CheckData())
		{
			// セーブデータがあります。
			Load();
		}
		else
		{
			// セーブデータがありません。
			SetInitialData();
		}
	}

	// 全セーブデータを取り込みます。
	public void Load()
	{
		DebugLog.D("Load");

		for (var i=0; i<Datas.Length; i++)
		{
			// Titles are read first. Each one reads keys under its own "dxN." prefix.
			LoadTitle(Datas[i]);
		}

		// Stored as an int. Any positive value means true and a missing key means false.
		IsFirstBoot				= PreviewLabs.PlayerPrefs.GetInt(KEY_FIRST_BOOT, 0) > 0;
		UserName				= PreviewLabs.PlayerPrefs.GetString(KEY_USERNAME, string.Empty);
		Highscore				= PreviewLabs.PlayerPrefs.GetInt(KEY_HIGHSCORE,0);
		Totalscore				= PreviewLabs.PlayerPrefs.GetInt(KEY_TOTALSCORE,0);
		LastSelectSkin			= PreviewLabs.PlayerPrefs.GetInt(KEY_LAST_SELECTSKIN, 0);
		LastPlaySeries			= PreviewLabs.PlayerPrefs.GetInt(KEY_LAST_PLAY_SERIES, 1);
		LastSelectTour			= PreviewLabs.PlayerPrefs.GetInt(KEY_LAST_SELECT_TOUR, 1);
		TryGrandPrixCount		= PreviewLabs.PlayerPrefs.GetInt(KEY_TRY_GRANDPRIX, 0);
		GrandPrixTimeLimit		= PreviewLabs.PlayerPrefs.GetString(KEY_GRANDPRIX_TIME_LIMIT, string.Empty);
		for (int loopIndex = 0; loopIndex < IsSawHelp.Length; ++loopIndex)
		{
			// For example, index 5 reads "saw_help_5".
			string key = string.Format(KEYFMT_SAW_HELP, loopIndex);
			IsSawHelp[loopIndex] = PreviewLabs.PlayerPrefs.GetBool(key, false);
		}
		for (int loopIndex = 0; loopIndex < IsSawTutorial.Length; ++loopIndex)
		{
			string key = string.Format(KEYFMT_SAW_TUTORIAL, loopIndex);
			IsSawTutorial[loopIndex] = PreviewLabs.PlayerPrefs.GetBool(key, false);
		}
		for (int loopIndex = 0; loopIndex < PlayStageWithTour.Length; ++loopIndex)
		{
			string key = string.Format(KEYFMT_PLAY_STAGE_WITH_TOUR, loopIndex);
			// A missing slot key falls back to that slot's entry in PlayStageWithTourDefault.
			PlayStageWithTour[loopIndex] = PreviewLabs.PlayerPrefs.GetInt(key, PlayStageWithTourDefault[loopIndex]);
			key = string.Format(KEYFMT_PLAY_COURSE_WITH_TOUR, loopIndex);
			PlayCourseWithTour[loopIndex] = PreviewLabs.PlayerPrefs.GetInt(key, 1);
		}
		LoginBonusVersion		= PreviewLabs.PlayerPrefs.GetInt(KEY_LOGIN_BONUS_VERSION, 0);
		LoginStreakDays			= PreviewLabs.PlayerPrefs.GetInt(KEY_LOGIN_STREAK_DAYS, 0);
		var minDate = new DateTime(1900, 1, 1);
		// Dates are stored as a decimal tick count. If the key is absent, the 1900 date's ticks
		// are parsed instead. A non-numeric stored string makes Convert.ToInt64 throw.
		LastLoginDate			= new DateTime(Convert.ToInt64(PreviewLabs.PlayerPrefs.GetString(KEY_LAST_LOGIN, minDate.Ticks.ToString())));
		LastNoticeDate			= new DateTime(Convert.ToInt64(PreviewLabs.PlayerPrefs.GetString(KEY_LAST_NOTICE, minDate.Ticks.ToString())));
		// キーは、画面の向きが横に固定された直後のものに合わせて、orientation としている。
		Orientation				= PreviewLabs.PlayerPrefs.GetInt(KEY_ORIENTATION, 0);
		// Stored with SetBool under KEY_SUCCESSION_DATA. It is false when absent.
		IsSuccessionData		= PreviewLabs.PlayerPrefs.GetBool(KEY_SUCCESSION_DATA, false);
		FriendPlayLogJson		= PreviewLabs.PlayerPrefs.GetString(KEY_FRIEND_PLAY_LOG, string.Empty);
		FailedCount = PreviewLabs.PlayerPrefs.GetInt(KEY_FAILED_COUNT, 0);
		PlayedCount = PreviewLabs.PlayerPrefs.GetInt(KEY_PLAYED_COUNT, 0);

		Q1_Unlocked = PreviewLabs.PlayerPrefs.GetBool(KEY_Q1_UNLOCKED, false);
		Q2_Unlocked = PreviewLabs.PlayerPrefs.GetBool(KEY_Q2_UNLOCKED, false);
		ShowedPlaygames = PreviewLabs.PlayerPrefs.GetBool(KEY_SHOWED_PLAYGAMES, false);

		isCheckCapsuleStage = PreviewLabs.PlayerPrefs.GetBool(KEY_CHECK_CAPSULE_STAGE, false);
		SetBgmButtonEnable = PreviewLabs.PlayerPrefs.GetBool(KEY_SET_BGM_BUTTON_ENABLE, true);
		SetDataForSupport = PreviewLabs.PlayerPrefs.GetBool(KEY_SET_DATA_FOR_SUPPORT, false);
	}
	/// <summary>
	/// keyPrefix is the title name plus a dot, so DX2's coin flags are read from keys like
	/// "dx2.normal_coin_0_1". Convert.ToInt32(false) is 0, so every missing flag reads as 0.
	/// </summary>
	public void LoadTitle(TitleSaveData data)
	{
		// keyPrefix.FulKey の形式による。
		var keyPrefix = data.TitleName + ".";

		// ステージ情報。
		ReadIntArray2D(keyPrefix + KEY_NORMAL_COIN, Convert.ToInt32(false),data.NormalCoinFlag);
		ReadIntArray2D(keyPrefix + KEY_NORMAL_CROWN, Convert.ToInt32(false),data.NormalCrownFlag);
		ReadIntArray2D(keyPrefix + KEY_NORMAL_CLEAR, Convert.ToInt32(false),data.NormalClearFlag);
		ReadIntArray(keyPrefix + KEY_NORMAL_UNLOCK, Convert.ToInt32(false),data.NormalUnlockFlag);
		ReadIntArray(keyPrefix + KEY_NORMAL_SUCCESSION, Convert.ToInt32(false), data.NormalSuccessionFlag);
		// A missing last stage reads 0 here, while first-play data sets it to 1.
		data.LastSelectStage			= PreviewLabs.PlayerPrefs.GetInt(keyPrefix + KEY_LAST_PLAYSTAGE, 0);
		data.LastSelectSpecialStage		= PreviewLabs.PlayerPrefs.GetInt(keyPrefix + KEY_LAST_PLAYSTAGESPECIAL, 0);
		// Missing course entries read 0.
		ReadIntArray(keyPrefix + KEY_LAST_PLAYCOURSE, 0, data.LastSelectCourse);
		data.IsSawEnding				= PreviewLabs.PlayerPrefs.GetInt(keyPrefix + KEY_SAW_ENDING, 0) > 0;
		// Both flags are ints on disk, and any value above 0 means true.
		data.IsSuccessionCompleted		= PreviewLabs.PlayerPrefs.GetInt(keyPrefix + KEY_SUCCESSION_COMPLETED, 0) > 0;
	}

	// サーバー通信が必要なもののセーブデータを取り込みます。
	public void LoadServerDependingData()
	{
		// データベースの準備が出来ていない場合は中断。
		if (!DataManager.IsReadyDatabase)
		{
			// Returning here leaves IsReadyServerDependingData false, so Save keeps skipping shop
			// keys until a later call gets through.
			return;
		}

		// Every shop item's flag is read from purchased_{ProductID}. Only the two pack kinds are
		// stored. The ContainsKey checks stop Add from throwing on a ProductID that is already
		// present.
		foreach (KeyValuePair<int, ShopItemInfo> entry in DataManager.ShopItemInfoMap)
		{
			var productID = entry.Value.ProductID;
			var key = string.Format(KEYFMT_PURCHASED_FLAG, productID);
			var flag = PreviewLabs.PlayerPrefs.GetInt(key, 0) > 0;

			if (entry.Value.ItemType == (int)ShopItemKind.Shop_ItemKindPack && !StagePurchasedFlagMap.ContainsKey(productID))
			{
				StagePurchasedFlagMap.Add(productID, flag);
			}
			if (entry.Value.ItemType == (int)ShopItemKind.Extra_Pack && !TourPurchasedFlagMap.ContainsKey(productID))
			{
				TourPurchasedFlagMap.Add(productID, flag);
			}
		}

		// Stock keys use the dictionary key (item ID), not ProductID. This loop has no ContainsKey
		// check, so it expects ItemStockMap to hold none of these IDs yet, because Dictionary.Add
		// throws on a duplicate.
		foreach (KeyValuePair<int, ShopItemInfo> entry in DataManager.ShopItemInfoMap)
		{
			var itemID = entry.Key;
			var key = string.Format(KEYFMT_ITEM_STOCKS, entry.Key);
			var keta = PreviewLabs.PlayerPrefs.GetInt(key, 0);
			ItemStockMap.Add(itemID, keta);
		}

		// Setting this lets Save write purchase flags and stocks from now on.
		IsReadyServerDependingData = true;
	}

	// 全セーブデータを書き出します。
	public void Save()
	{
		// Titles are written first, using the same keys LoadTitle reads.
		for (var i=0; i<Datas.Length; i++)
		{
			SaveTitle(Datas[i]);
		}

		PreviewLabs.PlayerPrefs.SetInt(KEY_FIRST_BOOT, IsFirstBoot ? 1 : 0);
		PreviewLabs.PlayerPrefs.SetString(KEY_USERNAME, UserName);
		PreviewLabs.PlayerPrefs.SetInt(KEY_HIGHSCORE,Highscore);
		PreviewLabs.PlayerPrefs.SetInt(KEY_TOTALSCORE,Totalscore);
		PreviewLabs.PlayerPrefs.SetInt(KEY_LAST_SELECTSKIN,LastSelectSkin);
		PreviewLabs.PlayerPrefs.SetInt(KEY_LAST_PLAY_SERIES, LastPlaySeries);
		PreviewLabs.PlayerPrefs.SetInt(KEY_LAST_SELECT_TOUR, LastSelectTour);
		PreviewLabs.PlayerPrefs.SetInt(KEY_TRY_GRANDPRIX, TryGrandPrixCount);
		PreviewLabs.PlayerPrefs.SetString(KEY_GRANDPRIX_TIME_LIMIT, GrandPrixTimeLimit);
		for (int loopIndex = 0; loopIndex < IsSawHelp.Length; ++loopIndex)
		{
			string key = string.Format(KEYFMT_SAW_HELP, loopIndex);
			PreviewLabs.PlayerPrefs.SetBool(key, IsSawHelp[loopIndex]);
		}
		for (int loopIndex = 0; loopIndex < IsSawTutorial.Length; ++loopIndex)
		{
			string key = string.Format(KEYFMT_SAW_TUTORIAL, loopIndex);
			PreviewLabs.PlayerPrefs.SetBool(key, IsSawTutorial[loopIndex]);
		}
		for (int loopIndex = 0; loopIndex < PlayStageWithTour.Length; ++loopIndex)
		{
			string key = string.Format(KEYFMT_PLAY_STAGE_WITH_TOUR, loopIndex);
			PreviewLabs.PlayerPrefs.SetInt(key, PlayStageWithTour[loopIndex]);
			key = string.Format(KEYFMT_PLAY_COURSE_WITH_TOUR, loopIndex);
			PreviewLabs.PlayerPrefs.SetInt(key, PlayCourseWithTour[loopIndex]);
		}
		PreviewLabs.PlayerPrefs.SetInt(KEY_LOGIN_BONUS_VERSION, LoginBonusVersion);
		PreviewLabs.PlayerPrefs.SetInt(KEY_LOGIN_STREAK_DAYS, LoginStreakDays);
		// Ticks is a long, so it is written as a decimal string and parsed back in Load.
		PreviewLabs.PlayerPrefs.SetString(KEY_LAST_LOGIN, LastLoginDate.Ticks.ToString());
		PreviewLabs.PlayerPrefs.SetString(KEY_LAST_NOTICE, LastNoticeDate.Ticks.ToString());
		PreviewLabs.PlayerPrefs.SetInt(KEY_ORIENTATION, Orientation);
		PreviewLabs.PlayerPrefs.SetBool(KEY_SUCCESSION_DATA, IsSuccessionData);
		PreviewLabs.PlayerPrefs.SetString(KEY_FRIEND_PLAY_LOG, FriendPlayLogJson);
		// セーブしていないものに対して値を書き込んでいたので、エラーチェック。
		if (IsReadyServerDependingData)
		{
			// All three purchase maps share the purchased_{id} key format. If a product ID appears
			// in more than one map, the loop that runs later decides the stored value.
			foreach (var entry in StagePurchasedFlagMap)
			{
				var productID = entry.Key;
				var key = string.Format(KEYFMT_PURCHASED_FLAG, productID);
				var flag = entry.Value;
				PreviewLabs.PlayerPrefs.SetInt(key, flag ? 1 : 0);
			}
			
			foreach (var entry in TourPurchasedFlagMap)
			{
				var productID = entry.Key;

				var key = string.Format(KEYFMT_PURCHASED_FLAG, productID);
				var flag = entry.Value;
				PreviewLabs.PlayerPrefs.SetInt(key, flag ? 1 : 0);
			}

			foreach (var entry in LifeMaxPurchasedFlagMap)
			{
				var productID = entry.Key;
				
				var key = string.Format(KEYFMT_PURCHASED_FLAG, productID);
				var flag = entry.Value;
				PreviewLabs.PlayerPrefs.SetInt(key, flag ? 1 : 0);
			}

			// Each stock is written under item_{itemID}_stocks, the key LoadServerDependingData
			// reads.
			foreach (var entry in ItemStockMap)
			{
				var itemID = entry.Key;
				var key = string.Format(KEYFMT_ITEM_STOCKS, entry.Key);
				var keta = entry.Value;
				PreviewLabs.PlayerPrefs.SetInt(key, keta);
			}
		}

		// Writing the version on every save is what makes CheckData take the Load path on the next
		// construction.
		PreviewLabs.PlayerPrefs.SetInt(KEY_VERSION, SAVE_DATA_VERSION);
		PreviewLabs.PlayerPrefs.SetInt(KEY_FAILED_COUNT, FailedCount);
		PreviewLabs.PlayerPrefs.SetInt(KEY_PLAYED_COUNT, PlayedCount);

		PreviewLabs.PlayerPrefs.SetBool(KEY_Q1_UNLOCKED, Q1_Unlocked);
		PreviewLabs.PlayerPrefs.SetBool(KEY_Q2_UNLOCKED, Q2_Unlocked);
		PreviewLabs.PlayerPrefs.SetBool(KEY_SHOWED_PLAYGAMES, ShowedPlaygames);

		PreviewLabs.PlayerPrefs.SetBool(KEY_CHECK_CAPSULE_STAGE, isCheckCapsuleStage);
		PreviewLabs.PlayerPrefs.SetBool(KEY_SET_BGM_BUTTON_ENABLE, SetBgmButtonEnable);
		PreviewLabs.PlayerPrefs.SetBool(KEY_SET_DATA_FOR_SUPPORT, SetDataForSupport);

		// All Set calls above come before this single Flush.
		PreviewLabs.PlayerPrefs.Flush();
	}
	/// <summary>
	/// Mirrors LoadTitle key for key. Arrays expand to one key per element through WriteIntArray
	/// and WriteIntArray2D.
	/// </summary>
	public void SaveTitle(TitleSaveData data)
	{
		// keyPrefix.FulKey の形式による。
		var keyPrefix = data.TitleName + ".";

		WriteIntArray2D(keyPrefix + KEY_NORMAL_COIN, data.NormalCoinFlag);
		WriteIntArray2D(keyPrefix + KEY_NORMAL_CROWN, data.NormalCrownFlag);
		WriteIntArray2D(keyPrefix + KEY_NORMAL_CLEAR, data.NormalClearFlag);
		WriteIntArray(keyPrefix + KEY_NORMAL_UNLOCK, data.NormalUnlockFlag);
		WriteIntArray(keyPrefix + KEY_NORMAL_SUCCESSION, data.NormalSuccessionFlag);
		PreviewLabs.PlayerPrefs.SetInt(keyPrefix + KEY_LAST_PLAYSTAGE, data.LastSelectStage);
		PreviewLabs.PlayerPrefs.SetInt(keyPrefix + KEY_LAST_PLAYSTAGESPECIAL, data.LastSelectSpecialStage);
		WriteIntArray(keyPrefix + KEY_LAST_PLAYCOURSE, data.LastSelectCourse);
		PreviewLabs.PlayerPrefs.SetInt(keyPrefix + KEY_SAW_ENDING, data.IsSawEnding ? 1 : 0);
		PreviewLabs.PlayerPrefs.SetInt(keyPrefix + KEY_SUCCESSION_COMPLETED, data.IsSuccessionCompleted ? 1 : 0);
	}

	// 初期データを取り込みます。
	public void SetInitialData()
	{
		// システム関連。
		Orientation = 0;
		// First play starts on series 1 and tour 1.
		LastPlaySeries = 1;

		LastSelectTour = 1;

		// タイトル関連(1/3)
		DX1.UnlockStage(1);
		DX1.UnlockStage(11);
		DX1.UnlockStage(18); //カミンスキー戦

		DX2.UnlockStage(1);
		DX2.UnlockStage(13); //カミンスキー戦

		DX3.UnlockStage(1);
		DX3.UnlockStage(11); //カミンスキー戦

		// 上記以外のデータに関して初期化を行います。
		BasicInitializeTitle(DX1);
		BasicInitializeTitle(DX2);
		BasicInitializeTitle(DX3);
	}

	// 一部タイトル情報を初期化します。
	private void BasicInitializeTitle(TitleSaveData data)
	{
		// 最後に遊んだステージ。
		data.LastSelectStage = 1;
		data.LastSelectSpecialStage = 1;
		// 最後に選んだコース。
		for (int loopIndex = 0; loopIndex < data.LastSelectCourse.Length; ++loopIndex)
		{
			data.LastSelectCourse[loopIndex] = 1;
		}
	}

	// セーブデータのバージョンを取得します。
	private int GetSaveDataVersion()
	{
		// Returns 0 when no save has ever been written.
		return PreviewLabs.PlayerPrefs.GetInt(KEY_VERSION, 0);
	}

	// ライフ上限アイテムを買った数を取得します。
	public int GetPurchasedLifeMaxCount()
	{
		// Counts only the true entries. For example, three products with two bought gives 2.
		var result = 0;
		foreach (var flag in LifeMaxPurchasedFlagMap.Values)
		{
			result += flag ? 1 : 0;
		}
		return result;
	}
	
	// 持ってるアイテムの数を取得します。
	public int GetItemCount(int itemID)
	{
		var result = 0;
		// An unknown item ID gives 0 rather than throwing.
		if (ItemStockMap.TryGetValue(itemID, out result))
		{
			return result;
		}
		return 0;
	}

	// 持ってるアイテムの数を指定します。
	public void SetItemCount(int itemID, int value, int max = 999)
	{
		// The value is clamped to the range 0 to max. For example, 1200 is stored as 999 with the
		// default max, and -5 is stored as 0. Unknown IDs are added.
		ItemStockMap[itemID] = Mathf.Clamp(value, 0, max);
	}

	// 持ってるアイテムの数を変更します。
	public void AddItem(int itemID, int value, int max = 999)
	{
		// The indexer read throws if itemID is not already in ItemStockMap. The analytics call
		// reports the requested amount, not the amount left after clamping.
		ItemStockMap[itemID] = Mathf.Clamp(ItemStockMap[itemID] + value, 0, max);

		// 利用したアイテムの記録。
		if (value < 0)
		{
			SeltabexGoogleAnalytics.sendEvent_UseItem(itemID.ToString(), SeltabexGoogleAnalytics.getMapCourseStageUri(), Mathf.Abs(value));
		}
	}

	// 全快チケットのカケラを増やし、全快チケットを付与する。
	// completion にはチケットへの引換が何度起きたかが入る。
	// （チケットに引き換え可能なカケラがない場合、チケットを付与しても completion には 0 が入る。）
	public void AddRevivePiece(int value, out int completion)
	{
		// This works through DataManager.SaveData rather than this instance. Six pieces make one
		// ticket. For example, 4 held plus 9 added is 13, which leaves 1 piece and gives
		// completion 2.
		var nowPiece = DataManager.SaveData.GetItemCount(ItemData.ID_REVIVE_FRAGMENT);
		var afterPiece = (nowPiece + value) % 6;
		completion = (nowPiece + value) / 6;
		
		DataManager.SaveData.SetItemCount(ItemData.ID_REVIVE_FRAGMENT, afterPiece);
		// AddItem runs even when completion is 0, but adding 0 sends no analytics event. Tickets
		// are capped at 99.
		DataManager.SaveData.AddItem(ItemData.ID_REVIVE, completion, 99);
		DataManager.Save();
		CommonMenu.UpdateReviveLabel();
	}

	// ハイスコア更新を試みます。
	public bool PushHighscoreAndTotal(int score)
	{
		//ハイスコア
		Totalscore += score;

		// Totalscore is updated before this check. A score equal to the current Highscore still
		// counts as a new high and returns true.
		if (Highscore > score)
		{
			return false;
		}

		Highscore = score;
		return true;
	}

	// ログイン処理を行います。
	public LoginBonusInfo Login()
	{
		var loginBonusInfoMap = DataManager.LoginBonusInfoMap;
		// The streak wraps to 1 when it passes LoginBonusMaxDay. For example, with a maximum of 7,
		// day 7 goes to 8 and then resets to 1.
		LoginStreakDays += 1;
		if (LoginStreakDays > DataManager.LoginBonusMaxDay)
		{
			LoginStreakDays = 1;
		}
		if (!loginBonusInfoMap.ContainsKey(LoginStreakDays))
		{
			return null;
		}
		var info = loginBonusInfoMap[LoginStreakDays];
		// If the bonus table version changed, the streak restarts at day 1 and is saved at once.
		// The lookup is then repeated for day 1. Other streak changes are not saved here.
		if (LoginBonusVersion != info.Version)
		{
			LoginStreakDays = 1;
			LoginBonusVersion = info.Version;
			Save();
		}
		if (!loginBonusInfoMap.ContainsKey(LoginStreakDays))
		{
			return null;
		}
		info = loginBonusInfoMap[LoginStreakDays];
		return info;

	}

	// シリーズに対応するTitleSaveDataを取得します。
	public TitleSaveData GetTitle(int series)
	{
		// Series 1 to 3 map to DX1 to DX3. Any other value returns null.
		switch (series)
		{
		case 1 :
			return DX1;
		case 2 :
			return DX2;
		case 3 :
			return DX3;
		}
		return null;
	}

	// 引き継ぎで失われるメダルの総数を得ます。
	public int TotalMedalsPassStage()
	{
		// This reads from the store on every call. No field caches it.
		return PreviewLabs.PlayerPrefs.GetInt(KEY_Total_Medal_Pass_Stage,0);
	}

	// セーブデータ更新時に利用してください。
	public void SetTotalMedalPassStage(int medals)
	{
		// This adds to the stored total instead of replacing it. For example, a stored 40 plus
		// medals 5 writes 45. It calls no Flush itself.
		PreviewLabs.PlayerPrefs.SetInt(KEY_Total_Medal_Pass_Stage, TotalMedalsPassStage() + medals);
	}

	// 指定したキーの接頭辞に従って、整数配列を書き出します。
	private void WriteIntArray(string keyPrefix, int[] value)
	{
		// Each element gets the key prefix_index, for example "dx1.normal_unlock_4".
		var max = value.Length;
		for (var i = 0; i < max; ++i)
		{
			PreviewLabs.PlayerPrefs.SetInt(keyPrefix + "_" + i.ToString(), value[i]);
		}
	}

	// 指定したキーの接頭辞に従って、二次元整数配列を書き出します。
	private void WriteIntArray2D(string keyPrefix, int[][] value)
	{
		// Each element gets the key prefix_row_column, for example "dx1.normal_coin_2_1". Row
		// lengths are taken per row.
		var max0 = value.Length;
		for (var i0 = 0; i0 < max0; ++i0)
		{
			var max1 = value[i0].Length;
			for (var i1 = 0; i1 < max1; ++i1)
			{
				PreviewLabs.PlayerPrefs.SetInt(keyPrefix + "_" + i0.ToString() + "_" + i1.ToString(), value[i0][i1]);
			}
		}
	}

	// 指定したキーの接頭辞に従って、エントリ数が known な整数配列として読み込みます。
	private void ReadIntArray(string keyPrefix, int defaultValue, int[] array)
	{
		// This reads exactly array.Length keys into the given array, so the array must already be
		// allocated. Absent keys get defaultValue.
		var max = array.Length;
		for (var i = 0; i < max; ++i)
		{
			array[i] = PreviewLabs.PlayerPrefs.GetInt(keyPrefix + "_" + i.ToString(), defaultValue);
		}
	}

	// 指定したキーの接頭辞に従って、エントリ数が known な二次元整数配列として読み込みます。
	private void ReadIntArray2D(string keyPrefix, int defaultValue, int[][] array)
	{
		// Same as ReadIntArray but per row of the jagged array. Each row must be allocated before
		// the call.
		var max0 = array.Length;
		for (var i0 = 0; i0 < max0; ++i0)
		{
			var max1 = array[i0].Length;
			for (var i1 = 0; i1 < max1; ++i1)
			{
				array[i0][i1] = PreviewLabs.PlayerPrefs.GetInt(keyPrefix + "_" + i0.ToString() + "_" + i1.ToString(), defaultValue);
			}
		}
	}

	// 引き継ぎコードを生成します。
	public void CreateSuccessionData()
	{
		// This passes the whole job to the store's Output method.
		PreviewLabs.PlayerPrefs.Output();
	}

	// 引き継ぎコードを入力します。
	public void Succession(string source)
	{
	}

	// テンポラリフォルダにファイルを書き出します。
	public static void SaveTempFile(string fileName)
	{
		// This creates an empty file, or empties an existing one, under persistentDataPath. Only
		// its existence is checked later. Close releases the handle at once.
		var stream = File.Create(Application.persistentDataPath + "/" + fileName);
		stream.Close();
	}
	// テンポラリフォルダからファイルが存在するか判定します。
	public static bool IsExistTempFile(string fileName)
	{
		// The same path is built here as in SaveTempFile, so the file names must match exactly.
		return File.Exists(Application.persistentDataPath + "/" + fileName);
	}
	// テンポラリフォルダからファイルを削除します。
	public static void DeleteTempFile(string fileName)
	{
		if (IsExistTempFile(fileName) == true)
		{
			// Deletion happens only after the existence check returns true.
			File.Delete(Application.persistentDataPath + "/" + fileName);
		}
	}
}
