/*
 * Holds one stage's master-data record: ids, display and file names, difficulty range, unlock
 * counts, and lists of themes, course difficulties and help ids. The constructor sets every scalar
 * field and starts Themes as an empty list, while CourseDifficulties and HelpIDs stay null until
 * assigned. Clone builds a new instance from the scalar values and gives it its own list
 * instances, so adding to a copy's lists does not change the source. Type is kept as a raw int and
 * compared against StageType values by the Is checks.
 */
using System;
using System.Collections.Generic;

public class StageInfo
{
	/// <summary>
	/// Type stores these as ints in declaration order, so Normal is 0, Extra 1, AddOn 2, Parallel 3
	/// and Hidden 4.
	/// </summary>
	public enum StageType
	{
		Normal,		// 標準
		Extra,		// エキストラ
		AddOn,		// アドオン
		Parallel,	// パラレルワールド
		Hidden		// 隠しステージ
	}
			
	// ID
	public int	Id { get; set; }

	// バージョン
	public int	Version { get; set;}
	
	// シリーズ No.
	public int	Series { get; set; }

	// ステージ No.
	public int 	Stage { get; set; }

	// 表示名
	public string DisplayName { get; set; }

	// 固有名称
	public string Name { get; set; }

	// ステージorder
	public int Order { get; set; }

	// マップ名
	/// Tmxファイルの名前
	public string MapName { get; set; }

	// サムネイル名
	/// 一覧画面で表示するサムネイルのファイル名
	public string	ThumbName { get; set; }

	// タイトル名
	/// サムネイル上部に表示される画像のファイル名
	public string	TitleName { get; set; }

    // ステージタイプ
    public int Type { get; set; }

	// グランプリ用のゲーム、コース解放の必要枚数
	public int UnlockMedals { get; set; }

	// 開始時の難易度
	public int MinDifficulty { get; set; }
	// 最大難易度
	public int MaxDifficulty { get; set; }

	// UI情報ID
	public int UIID { get; set; }

	// パックID
	public int PackID { get; set; }

	// ワールド/銀河系/次元の開放に必要な枚数
	public int StageMax { get; set; }

	// 関連シーズンリスト
	public List<int> Themes { get; set; }

	// コース難易度リスト
	public List<int> CourseDifficulties { get; set; }
	
	// ヘルプIDリスト
	public List<int> HelpIDs { get; set; }

	public StageInfo(
		int id,
		int version,
		int series,
		int stage,
		string displayName,
		string name,
		int order,
		string mapName,
		string thumbName,
		string titleName,
		int type,
        int unlockMedals,
		int minDifficulty,
		int maxDifficulty,
		int uiId,
		int packId,
		int stageMax
	)
	{
		Id		 		= id;
		Version 		= version;
		Series			= series;
		this.Stage		= stage;
		DisplayName 	= displayName;
		Name			= name;
		Order 			= order;
		MapName 		= mapName;
		ThumbName 		= thumbName;
		TitleName 		= titleName;
		Type 			= type;
		UnlockMedals 	= unlockMedals;
		MinDifficulty	= minDifficulty;
		MaxDifficulty	= maxDifficulty;
		UIID			= uiId;
		PackID			= packId;
		StageMax		= stageMax;

		// Themes starts empty so callers can add to it right away; the other two lists are not set
		// here.
		Themes = new List<int>();
	}

	// 内容を複製します
	public StageInfo Clone()
	{		
		// The object initializer runs after the constructor, so its Themes replaces the empty list
		// made there, and a null Themes on the source yields a null Themes on the copy.
		return new StageInfo(
			Id, 
			Version, 
			Series, 
			this.Stage, 
			DisplayName, 
			Name,
			Order,			
			MapName,
			ThumbName,
			TitleName,
			Type,
			UnlockMedals,
			MinDifficulty,
			MaxDifficulty,
			UIID,
			PackID,
			StageMax)
		{
			HelpIDs = new List<int>(HelpIDs), // ヘルプIDリストをコピー	
			Themes = Themes == null ? null : new List<int>(Themes),
			CourseDifficulties = CourseDifficulties == null ? null : new List<int>(CourseDifficulties)
		};
	}
	
	/// <summary>
	/// 標準のステージかどうか 
	/// </summary>
	public bool IsNormal(){
		// For example, Type 1 makes IsExtra true and IsNormal false; a Type outside 0 to 4 makes
		// every check false.
		return (int)StageType.Normal == Type;
	}
	
	/// <summary>
	/// エキストラステージかどうか
	/// </summary>
	public bool IsExtra()
	{
		return (int)StageType.Extra == Type;
	}

	/// <summary>
	/// アドオンステージかどうか
	/// </summary>
	public bool IsAddOn()
	{
		return (int)StageType.AddOn == Type;
	}

	/// <summary>
	/// パラレルワールドかどうか
	/// </summary>
	public bool IsParallel()
	{
		return (int)StageType.Parallel == Type;
	}
}
