/*
 * Keeps the game's persistent progress in PlayerPrefs through static helpers. These cover
 * first-boot defaults, achievement flags, stage unlocks, the cached user ID and per-mode local
 * high-score tables. A table is twenty keys "HiScore_<name>_<i>", each holding an encrypted
 * "score,timestamp" string. GetHiScoreWithTime decodes a table, GetHiScore reduces it to ints, and
 * SetHiScore inserts a score and shifts the lower rows down. InitRecords hooks
 * CheckFriendBattleRecord to the ranking time limit callback. That handler clears the friend
 * battle table once the ranking limit is at least seven days past the top entry's timestamp.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Record : MonoBehaviour
{
    /// <summary>
    /// The thresholds are in descending order, so the first match in CheckArchievementScore is the
    /// highest one passed.
    /// </summary>
    static int[] AchievementScore = { 10000, 5000, 4000, 3000, 2000, 1000, 500 };
    static string userID = string.Empty;

    public static void InitRecords()
    {
        // A missing "bootFlag" reads as 0, so the defaults are written only until the flag is set
        // to 1 below.
        int num = PlayerPrefs.GetInt("bootFlag");
        if (num == 0)
        {
            PlayerPrefs.SetInt("City_1_unlock", 1);
            if (Property.DX_LITE)
            {
                PlayerPrefs.SetInt("City_1_" + Property.DX_LITE_STAGE[1] + "_unlock", 1);
            }
            else
            {
                PlayerPrefs.SetInt("City_1_1_unlock", 1);
            }
            PlayerPrefs.SetInt("Special_1_1_unlock", 1);
            PlayerPrefs.SetInt("Special_1_1_medal", 0);
            PlayerPrefs.SetString("PlayerName", "Suzuki");
            PlayerPrefs.SetString("RivalName", "Sato");
            PlayerPrefs.SetString("NarratorName", "Tanaka");
            PlayerPrefs.SetInt("Mute", 0);
            for (var i = 0; i < AchievementScore.Length; i++)
            {
                PlayerPrefs.SetInt("Archievement_" + AchievementScore[i].ToString(), 0);
            }
            PlayerPrefs.SetInt("bootFlag", 1);
        }
		
        // This subscription runs on every call, not only on first boot.
        PlaygieController.setRankingTimeLimitCallback += CheckFriendBattleRecord;
    }
    public static int CheckArchievementScore(int score)
    {
        int archiveAchived = 0;
        for (var i = 0; i < AchievementScore.Length; i++)
        {
            // The comparison is strict, so a score equal to a threshold does not count. Example: a
            // score of 4500 with no flags set marks 4000, 3000, 2000, 1000 and 500, and returns
            // 4000.
            if (score > AchievementScore[i] &&
                PlayerPrefs.GetInt("Archievement_" + AchievementScore[i].ToString()) == 0)
            {
                if (archiveAchived == 0) archiveAchived = AchievementScore[i];
                PlayerPrefs.SetInt("Archievement_" + AchievementScore[i].ToString(), 1);
            }
        }
        // The prefs are saved only when a flag changed.
        if (archiveAchived != 0) PlayerPrefs.Save();
        return archiveAchived;
    }

    public static void CheckFriendBattleRecord()
    {
        //ローカルにフレバスのレコードがあり、最後にローカルランキングのデータを取得した日時と時間制限切り替えの日時を比較し
        //1週間以上切り替えが行っていないものについては、記録を削除する。

        string rankingTimeLimit = PlaygieController.getCurrentRankingTimeLimitOriginal();
        // An empty limit string means there is no date to compare, so the table is left alone.
        if (rankingTimeLimit.Length == 0) return;
        DateTime rtlimitDateTime = DateTime.Parse(rankingTimeLimit);
        string[,] hiScores = Record.GetHiScoreWithTime("FriendBattle");
        bool isFindNewScore = false;
        string localScoreDateStr = hiScores[0, 1];
        // The placeholder date means the top row is empty, so there is nothing to clear.
        if (localScoreDateStr.Equals("----/--/-- --:--:--")) return;
        //最終取得日時を取得
        DateTime getLocalScoreDateTime = DateTime.Parse(localScoreDateStr);
        TimeSpan diffTimeSpan = rtlimitDateTime.Subtract(getLocalScoreDateTime);
        // TimeSpan.Days truncates. A gap of 6 days 23 hours gives 6, and the records are kept.
        if (diffTimeSpan.Days < 7) return;
        for (int i = 0; i < hiScores.GetLength(0); i++)
        {
            string key = "HiScore_FriendBattle_" + i;
            string writeToVal = "0," + "----/--/-- --:--:--";
            // These rows are written as plain text. GetHiScoreWithTime reads such a row back as
            // score 0 with the placeholder date for this name.
            PlayerPrefs.SetString(key, writeToVal);
        }
    }
    public static void DeleteAll()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Walks the rows top down. The first row whose stored score is lower than the new score gets
    /// the new score. Each later row then gets the old value of the row above it, taken from the
    /// snapshot read before any write. Rows above the insert point are not rewritten, and the old
    /// last row falls off. Example: rows 900, 500, 300 and score 600 give 900, 600, 500, 300 and
    /// return 2. A score equal to a row's score goes below that row.
    /// </summary>
    public static int SetHiScore(string grandPrixName, int score)
    {
        string[,] writeLocalScore = GetHiScoreWithTime(grandPrixName);

        bool isNoHiscore = true;

        int setNoticeToplay = 0;
        for (int i = 0; i < writeLocalScore.GetLength(0); i++)
        {
            string key = "HiScore_" + grandPrixName + "_" + i;
            string writeToVal = string.Empty;
            if (isNoHiscore == false)
            {
                writeToVal = writeLocalScore[i - 1, 0] + "," + writeLocalScore[i - 1 , 1];
                
            }
            else if (int.Parse(writeLocalScore[i, 0]) < score)
            {
                writeToVal = score + "," + DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                isNoHiscore = false;
                setNoticeToplay = i + 1;
            }
            
            // An empty value means the row ranks above the insert point and stays as stored.
            if (writeToVal.Length > 0)
            {
                string cryptWriteToVal = Crypt.Encrypt(writeToVal);
                PlayerPrefs.SetString(key, cryptWriteToVal);
            }
        }
        return setNoticeToplay;
    }

    public static string[,] GetHiScoreWithTime(string grandPrixName)
    {
        // The result always has twenty rows. A missing key becomes score "0" with the placeholder
        // date.
        string[,] result = new string[20, 2];

        for (int i = 0; i < result.GetLength(0); i++)
        {
            if (PlayerPrefs.HasKey("HiScore_" + grandPrixName + "_" + i))
            {
                string val = PlayerPrefs.GetString("HiScore_" + grandPrixName + "_" + i);
                string resultVal = val;
                // A value with no comma is treated as encrypted. A plain "score,time" value is
                // kept only for the names "1" and "-1"; for any other name it is replaced by a
                // zero row.
                if (val.Contains(",") == false)
                {
                    resultVal = Crypt.Decrypt(val);
                }
                else if (grandPrixName.CompareTo("1") != 0 && grandPrixName.CompareTo("-1") != 0)
                {
                    resultVal = "0" + "," + "----/--/-- --:--:--";
                }
                // The value must split into at least two fields, or the index of separateValues[1]
                // throws.
                string[] separateValues = resultVal.Split(',');
                result[i, 0] = separateValues[0];
                result[i, 1] = separateValues[1];
            }
            else
            {
                result[i, 0] = "0";
                result[i, 1] = "----/--/-- --:--:--";
            }
        }

        return result;
    }
    public static int[] GetHiScore(string grandPrixName)
    {
        string[,] scoreData = GetHiScoreWithTime(grandPrixName);

        int[] result = new int[scoreData.GetLength(0)];
        for (int i = 0; i < result.Length; i++)
        {
            result[i] = int.Parse(scoreData[i, 0]);
        }
        return result;
    }
    /// <summary>
    /// Reads the current type, city and stage from PlayerPrefs, unlocks the next stage and returns
    /// its "CityID" and "StageID". It returns null when no further stage exists. In the lite build,
    /// each city has one stage, taken from DX_LITE_STAGE.
    /// </summary>
    public static Dictionary<string, int> UnlockNextStage()
    {
        string type = PlayerPrefs.GetString("CurrentCityType");
        int cityId = int.Parse(PlayerPrefs.GetString("CurrentCityID"));
        int stageId = int.Parse(PlayerPrefs.GetString("CurrentStage"));
        int totalStageNum = Status.GetWorldTourData(type, cityId).stageNum;
        Dictionary<string, int> nextStage = null;
        if (Property.DX_LITE)
        {
            if (cityId < Property.DX_LITE_STAGE.Count)
            {
                PlayerPrefs.SetInt(type + "_" + (cityId + 1) + "_unlock", 1);
                PlayerPrefs.SetInt(type + "_" + (cityId + 1) + "_" + Property.DX_LITE_STAGE[cityId + 1] + "_unlock", 1);
                nextStage = new Dictionary<string, int>();
                nextStage["CityID"] = cityId + 1;
                nextStage["StageID"] = int.Parse(Property.DX_LITE_STAGE[cityId + 1]);
            }
        }
        else if (type.CompareTo("City") == 0 || type.CompareTo("Extra") == 0)
        {
            int worldNum = Status.GetWorldNum(type);
            // Example: stageNum 5, stageId 5, cityId 2 and worldNum 3 unlock City_3 and City_3_1
            // and return (3, 1). With cityId 3, both branches fail and the result is null.
            if (totalStageNum == stageId && cityId + 1 <= worldNum)
            {
                //ステージが最後まで終わってたら次の都市のステージへ移動
                nextStage = new Dictionary<string, int>();
                PlayerPrefs.SetInt(type + "_" + (cityId + 1) + "_unlock", 1);
                PlayerPrefs.SetInt(type + "_" + (cityId + 1) + "_1_unlock", 1);
                nextStage["CityID"] = cityId + 1;
                nextStage["StageID"] = 1;
            }
            else if (totalStageNum > stageId)
            {
                //まだ現在の都市クリアしてない場合は次のステージへ移動
                PlayerPrefs.SetInt(type + "_" + cityId + "_" + (stageId + 1) + "_unlock", 1);
                nextStage = new Dictionary<string, int>();
                nextStage["CityID"] = cityId;
                nextStage["StageID"] = stageId + 1;
            }
        }
        else if (stageId < totalStageNum)
        {
            //特別ステージの場合は一本道
            nextStage = new Dictionary<string, int>();
            // Unlocks use city 1 keys, while the returned CityID is the current city.
            PlayerPrefs.SetInt(type + "_1_" + (stageId + 1) + "_unlock", 1);
            nextStage["CityID"] = cityId;
            nextStage["StageID"] = stageId + 1;
        }
        //現在のステータスを記録
        if (nextStage != null)
        {
            // The last stage is recorded only when there is a next stage.
            LogRecord.RecordLastStage(type, nextStage["CityID"], nextStage["StageID"]);
        }
        return nextStage;
    }
    public static void ClearCurrentStatus()
    {
        PlayerPrefs.DeleteKey("CurrentMode");
        PlayerPrefs.DeleteKey("CurrentGameMode");
        PlayerPrefs.DeleteKey("CurrentCityType");
        PlayerPrefs.DeleteKey("CurrentCityID");
        PlayerPrefs.DeleteKey("CurrentStage");
        PlayerPrefs.DeleteKey("CurrentGrandPrixID");
    }
	
    /// <summary>
    /// The ID is cached in the static field after the first read, and an empty string is returned
    /// when none is stored.
    /// </summary>
    public static string GetUserID()
    {
        if(userID.Length > 0)
        {
            return userID;
        }
        else if(PlayerPrefs.HasKey("UserID"))
        {
            userID = PlayerPrefs.GetString("UserID");
            return userID;
        }
        else
        {
            return string.Empty;
        }
    }

    public static void SetUserID(string id)
    {
        PlayerPrefs.SetString("UserID", id);
        userID = id;
    }
    /// <summary>
    /// Unlocks every Extra tour whose medal requirement is met, along with its first stage. Nothing
    /// is ever locked again here.
    /// </summary>
    public static void UnlockExtraStage()
    {
        int medal = Status.GetTotalMedals();
        for (int i = 0; i < Status.worldTourData.Length; i++)
        {
            if (Status.worldTourData[i].worldTourType.CompareTo("Extra") != 0)
            {
                continue;
            }
            if (medal >= Status.worldTourData[i].unlockMedalNum)
            {
                PlayerPrefs.SetInt("Extra_" + Status.worldTourData[i].worldTourID + "_unlock", 1);
                PlayerPrefs.SetInt("Extra_" + Status.worldTourData[i].worldTourID + "_1_unlock", 1);
            }
        }
    }
}
