/*
 * Migrates progress from an older save format, kept as PlayerPrefs keys per world-tour stage, into
 * title 1 of the current save data, once. Load calls Init lazily, which reads the world-tour list
 * from a JSON resource and builds the name-to-quest-number map. For each unexpired City, Extra or
 * Special stage, Load reads the old unlock and medal values into OldDX1StageData and files them
 * under the mapped quest number. It then merges these into the unlock, succession, clear and coin
 * flags, marks tutorials as seen, sets the completion flag and saves.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;

public class DX1Succession
{
    /// <summary>
    /// 旧データの進行状況を新しいセーブデータに引き継ぐ。
    /// </summary>
    
    public static void Load ()
    {
        // The completion flag is set and saved at the end of Load, so later calls return here and
        // the merge is not reapplied.
        if ( DataManager.SaveData.DX1.IsSuccessionCompleted ) return;
        
        Init();
        // The map is static, so clearing it keeps the Add below from throwing on quest numbers
        // left by an earlier call.
        _oldDataMap.Clear();
        
        foreach ( WorldTourData data in _worldTourData )
        {
            // Only these three tour types are migrated; a non-zero CompareTo means the type
            // differs.
            if ( data.worldTourType.CompareTo("City")    != 0 &&
                 data.worldTourType.CompareTo("Extra")   != 0 &&
                 data.worldTourType.CompareTo("Special") != 0 )
            {
                continue;
            }

            // 期限が切れていたら引き継がない
            if ( IsExpired(data) ){
                continue;
            }

            var temp = LoadOldOneStage(data);
            // Stages whose name is missing from the correspondence table are read but discarded.
            if ( _correspondenceMap.ContainsKey(data.name) ){
                _oldDataMap.Add( _correspondenceMap[data.name], temp );
            }
        }

        // 登録したデータを元に、プレイ回数等を更新する

        // 変更前の進行状況から、引き継ぐフラグを抽出する
        var newSaveData = DataManager.SaveData.GetTitle( 1 );

        // 最後のデータだけ所持している場合でもTrueとするから、ある変数を用意しよう
        bool isSaveHit = false;

        // Oldのデータをキーで回す
        foreach ( KeyValuePair< int, OldDX1StageData > pair in _oldDataMap)
        {
            int    questNum = pair.Key;
            var oldQuestData = pair.Value;
            
            // 引き継がれたフラグは引き継ぎ用のクリア済みフラグに格納
            if ( newSaveData.NormalUnlockFlag[ questNum-1 ] == 0 && oldQuestData.isUnlock )
            {
                // Quest numbers are 1-based, hence questNum-1. NormalSuccessionFlag marks quests
                // unlocked only by old data, so the test must read the unlock flag before the
                // merge below overwrites it.
                newSaveData.NormalSuccessionFlag[ questNum-1 ] = 1;
            }
            
            // Unlockフラグを、旧データ＋本家新データでまとめる
            newSaveData.NormalUnlockFlag[ questNum-1 ] = ( newSaveData.NormalUnlockFlag[ questNum-1 ] == 1 || oldQuestData.isUnlock ) ? 1 : 0;
            
            // コースの数だけ回す
            for ( int courseNum=1; courseNum<=oldQuestData.courses.Count; ++courseNum )
            {
                // Courses are numbered from 1, while the list is indexed from 0.
                OldDX1CourseData oldCourseData = oldQuestData.courses[ courseNum-1 ];
                
                // １つでも解禁されていたら、前のコースをクリアしているものとして扱う
                if ( (courseNum-1)-1 >= 0 && oldCourseData.isUnlock )
                {
                    // An unlocked course implies the course before it was cleared. For example,
                    // with courses 1 and 3 unlocked, only course 2 gets a clear flag, because
                    // course 1 has no predecessor and the index check skips it.
                    newSaveData.NormalClearFlag[ questNum-1 ][ (courseNum-1)-1 ] = 1;
                    isSaveHit = true;
                }
                
                // 旧データ＋本家新データで、ベクトルが大きい方のコイン獲得状況を反映
                int    coinVector = newSaveData.GetCourseCoinCount( questNum, courseNum );
                       // The larger of the new and old medal counts is kept.
                       coinVector = Mathf.Max( coinVector, oldCourseData.medals );

                // Coin flags are a bit mask with the low coinVector bits set. For example, 3
                // medals give 2^3-1 = 7 (binary 111), and 0 medals give 0.
                newSaveData.NormalCoinFlag[ questNum-1 ][ courseNum-1 ] = (int)Mathf.Pow( 2f, coinVector ) - 1;
                
                // ラストの場合はクリアフラグも立てる
                if ( courseNum == oldQuestData.courses.Count && oldCourseData.isUnlock )
                {
                    // The last course has no successor to imply its clear, so it is marked cleared
                    // when it is itself unlocked.
                    newSaveData.NormalClearFlag[ questNum-1 ][ courseNum-1 ] = 1;
                    isSaveHit = true;
                }
            }
            
            // 開放チェックが入っているなら、SaveFileに一度はセーブした事にしてもO.K
            if ( oldQuestData.isUnlock ){
                
                // An old quest unlock counts as carried-over progress even when no course flag was
                // set.
                isSaveHit = true;
            }
        }
        
        // 引き継がれたデータがあるなら
        if ( isSaveHit )
        {
            // すでにゲームプレイ済み状態にして、操作説明を飛ばすようにする
            DataManager.SaveData.IsSawTutorial[ (int)TutorialCode.TRIGGER_WHEN_PLAYED_3 ] = true;
            
            // ゲームプレイ済みにする
            DataManager.SaveData.IsSawTutorial[ (int)TutorialCode.TRIGGER_WHEN_1ST_GAME_COMPLETED ] = true;
        }
        
        // DX1 Mission one of the courses is unlocked
        if ( TutorialDialog.EnableDX2Tour() )
        { 
            // These three checks run whether or not anything was carried over, and they only ever
            // set seen flags, never clear them.
            DataManager.SaveData.IsSawTutorial[ (int)TutorialCode.TITLE_DX1_MISSION ] = true;
        }
        
        // DX1 Second Mission second course is unlocked
        if ( TutorialDialog.EnableDX1Second() )
        {
            DataManager.SaveData.IsSawTutorial[ (int)TutorialCode.TITLE_DX1_SECOND ] = true;
        }

        // DX1 extra mission
        if ( TutorialDialog.EnableDX1Extra() )
        {
            DataManager.SaveData.IsSawTutorial[ (int)TutorialCode.TUTORIAL_EXTRA ] = true;
        }

        // IsSuccessionData is false when no mapped, unexpired stage had progress.
        DataManager.SaveData.IsSuccessionData = isSaveHit;

        // 完了フラグ
        Debug.Log( "Finish DX1 succesion. This data is " + ( DataManager.SaveData.IsSuccessionData ? "successsion" : "new" )  + "-data.");
        DataManager.SaveData.DX1.IsSuccessionCompleted = true;

        // Saving here persists the completion flag together with the merged flags.
        DataManager.Save();
    }


	// DX1ステージデータを中間オブジェクトに格納
	private static OldDX1StageData LoadOldOneStage (WorldTourData source)
	{
		// 戻り値
		var intermediate = new OldDX1StageData ();
		OldDX1CourseData couse = null;
		
		// DX1のセーブキー
		var key = source.worldTourType + "_" + source.worldTourID;
		// Keys take the form type_ID, so stage unlock is "<key>_unlock" and course 1 medals are
		// "<key>_1_medal". GetInt returns 0 for absent keys, so missing data reads as locked with
		// no medals.
		intermediate.isUnlock = PlayerPrefs.GetInt( key + "_unlock") == 1;
		
		// 世界旅行の登録
		for ( int stageNum=1; stageNum <= source.stageNum; ++stageNum )
		{
			// コースデータをロード
			couse = new OldDX1CourseData ();
			couse.isUnlock = PlayerPrefs.GetInt( key + "_" + stageNum + "_unlock" ) == 1;
			couse.medals   = PlayerPrefs.GetInt( key + "_" + stageNum + "_medal" );
            
			intermediate.courses.Add( couse );
			
			// A stage counts as unlocked if its own flag is set, or if any course is unlocked or
			// has medals.
			if ( couse.isUnlock || couse.medals > 0 ){
				intermediate.isUnlock = true;
			}
		}
		
		return intermediate;
	}


	// 初期化処理
    static void Init ()
    {
        // Init does its work only once per process, and the parsed data and map are then reused.
        if ( _isInitialized ) return;

        // データの取得
        var wt = Resources.Load("Data/DefaultWorldTourData") as TextAsset;
        _worldTourData = JsonReader.Deserialize<WorldTourData[]>( wt.text );

        // 対応表
        for ( int i=0; i<CorrespondenceTable.Length; ++i )
        {
            var item = CorrespondenceTable[i];
            
            // A duplicate table key is logged and skipped, so the first mapping is kept.
            if ( _correspondenceMap.ContainsKey(item.Key) ){
                Debug.LogError( "DX1Succession Initialize Error!! Key: " + item.Key + " is already added.");
                continue;
            }
            
            _correspondenceMap.Add( item.Key, item.Value );
        }

        _isInitialized = true;
    }


	static OldDX1StageData ToIntermediate (WorldTourData source)
	{
		var old = new OldDX1StageData ();
		return old;
	}
	
	
	/// <summary>
	/// Mission 期限終了チェック
	/// ステージが期限切れかどうかを返す
	/// </summary>
	static bool IsExpired(WorldTourData data)
	{
		// 日付情報を切り出し
		var strYear  = data.finishDate.Substring(0,4);
		// finishDate is read as fixed-width YYYY-MM-DD, with the year at 0-3, the month at 5-6 and
		// the day at 8-9.
		var year     = int.Parse(strYear);
		
		var strMonth = data.finishDate.Substring(5,2);
		var month    = int.Parse(strMonth);
		
		var strDay   = data.finishDate.Substring(8,2);
		var day      = int.Parse(strDay);
		
		// 比較動作
		var tmNow    = GetUnixTime();
		// The limit is 00:00:00 at the start of finishDate.
		var tmLimit  = GetUnixTimeParam(year, month, day, 0, 0, 0);

		// A stage counts as expired once the current time reaches the limit; equality also counts
		// as expired.
		var isLimit  = ( tmNow < tmLimit );
		
		// 期限切れか否か
		return ! isLimit;
	}
	
	/// <summary>
	/// 現在のUnix時刻(UTC)を取得する。
	/// </summary>
	/// <returns></returns>
	static int GetUnixTime()
	{
		var dtUtc1970 = new System.DateTime( 1970, 1, 1, 0, 0, 0, 0 );
		var dtNow     = System.DateTime.Now.ToUniversalTime();
		
		// Returns whole seconds from the Unix epoch to the current time converted to UTC,
		// truncated to int.
		return (int) ( dtNow - dtUtc1970 ).TotalSeconds;
	}
	
	/// <summary>
	/// パラメータで指定された日時のUnix時刻(UTC)を取得する。
	/// </summary>
	/// <returns></returns>
	static int GetUnixTimeParam( int y, int m, int d, int hh, int mm, int ss )
	{
		var dtUtc1970   = new System.DateTime( 1970, 1, 1, 0, 0, 0, 0 );
		var dtCondition = new System.DateTime( y, m, d, hh, mm, ss, 0 );
		
		// The given date is used as is, without time-zone conversion.
		return (int) ( dtCondition - dtUtc1970 ).TotalSeconds;
	}
    
    
    /// <summary>
    /// Maps WorldTourData.name to a quest number, which Load uses as a 1-based index into title 1's
    /// flag arrays.
    /// </summary>
    static readonly KeyValuePair<string, int>[] CorrespondenceTable = new KeyValuePair<string, int>[]{
        new KeyValuePair<string, int>( "capsule", 24 ),
        new KeyValuePair<string,int>( "Extra3",           23 ),
        new KeyValuePair<string,int>( "Extra2",           22 ),
        new KeyValuePair<string,int>( "Extra",            21 ),
        new KeyValuePair<string,int>( "ExtraParis",       20 ),
        new KeyValuePair<string,int>( "ExtraGiza",        19 ),
        new KeyValuePair<string,int>( "ExtraThunder",     18 ),
        new KeyValuePair<string,int>( "Paris",            1 ),
        new KeyValuePair<string,int>( "Alps",             2 ),
        new KeyValuePair<string,int>( "Newdelhi",         3 ),
        new KeyValuePair<string,int>( "London",           4 ),
        new KeyValuePair<string,int>( "Beijing",          5 ),
        new KeyValuePair<string,int>( "Hawaii",           6 ),
        new KeyValuePair<string,int>( "Tokyo",            7 ),
        new KeyValuePair<string,int>( "Giza",             8 ),
        new KeyValuePair<string,int>( "Antarctic",        9 ),
        new KeyValuePair<string,int>( "Newyork",          10 ),
        new KeyValuePair<string,int>( "Alcazar",          11 ),
        new KeyValuePair<string,int>( "NightAlcazar",     12 ),
        new KeyValuePair<string,int>( "Ancient",          13 ),
        new KeyValuePair<string,int>( "Volcano",          14 ),
        new KeyValuePair<string,int>( "Athenae",          15 ),
        new KeyValuePair<string,int>( "Helsinki",         16 ),
        new KeyValuePair<string,int>( "Roma",             17 ),
    };
    
    // 対応表
    static Dictionary<string, int> _correspondenceMap = new Dictionary<string, int>();
    
    // Oldのステージ状況を上部IDでカウントする
    static Dictionary<int, OldDX1StageData> _oldDataMap = new Dictionary<int, OldDX1StageData>();
    
    // 初期化をしたか否か
    static bool _isInitialized = false;

    // ワールドツアーデータ
    static WorldTourData[] _worldTourData = null;
}


/// <summary>
/// Holds one old stage: a whole-stage unlock flag plus one entry per course in course order, filled
/// by LoadOldOneStage.
/// </summary>
public class OldDX1StageData
{
    public OldDX1StageData ()
    {}

    public bool isUnlock;
    public List<OldDX1CourseData> courses = new List<OldDX1CourseData>();
}


/// <summary>
/// Holds one old course: its unlock flag and medal count, where the medal count becomes the number
/// of set coin bits.
/// </summary>
public class OldDX1CourseData
{
    public OldDX1CourseData ()
    {}

    public bool isUnlock;
    public int  medals;
}


/// <summary>
/// One entry of the DefaultWorldTourData JSON array, deserialized by JsonFx. stageNum sets how many
/// courses are read, and finishDate drives the expiry check.
/// </summary>
public class WorldTourData
{
    public WorldTourData ()
    {}

    public int worldTourID;
    public string name;
    public string worldTourType;
    public string worldTourName;
    public string[] stageName;
    public int stageNum;
    public int unlockMedalNum;
    public string finishDate;
}
