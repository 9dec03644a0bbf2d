/*
 * A debug scene that draws a screen-sized column of IMGUI buttons: it opens several dialogs with
 * fixed or random arguments, steps through tutorial IDs, and toggles a group of PlayerPrefs unlock
 * flags. Awake fixes the GUI area once, and OnGUI rebuilds the buttons on every GUI event, reading
 * and writing PlayerPrefs directly. Two private helpers write bulk stage progress and turn friend
 * progress into JSON stored in the save data.
 */
using System.Collections.Generic;
using UnityEngine;

public class SceneUITest : SceneBase
{
	#region FIELD
	Rect _screenRect = new Rect();
	int id = 1;
#endregion 

	#region METHOD

	void Awake()
	{
		// The screen size is read only here, so OnGUI keeps using this rect after any later
		// resolution change.
		_screenRect = new Rect(0, 0, Screen.width, Screen.height);
	}

	void Start()
	{
    }

	void Update()
	{

    }
    

	void OnGUI()
	{
		GUILayout.BeginArea(_screenRect);

		if (GUILayout.Button("Pop TourLock", GUILayout.Width(256)))
		{
			// The integer overload of Random.Range excludes the maximum, so the argument is 2 or
			// 3.
			TourLockDialog.Create(Random.Range(2, 4));
		}

		if (GUILayout.Button("Pop CoursePlay", GUILayout.Width(256)))
		{
			PlayConfirmDialog.Create(DataManager.GetCourseInfo(3, 1, 1));
		}
		
		if (GUILayout.Button("Pop GrandprixPlay", GUILayout.Width(256)))
		{
			GrandprixConfirmDialog.Create(DataManager.GetThemeInfo(10));
		}
		
		// The label names the ID the click will pop, because id only advances after the dialog
		// call.
		if (GUILayout.Button("Pop Tutorial: " + ((TutorialID)id), GUILayout.Width(256)))
		{
			TutorialDialog.CheckAndPopDialog((TutorialID)id);
			id++;
			// ID 4 is skipped and anything past 12 wraps to 1: for example, 3 becomes 4 and then
			// 5, and 12 becomes 13 and then 1.
			if (id == 4)
			{
				id++;
			}
			else if (id > 12)
			{
				id = 1;
			}
		}

		// テスト用セーブデータ生成ボタン
		string text = string.Empty;
		int setData = 0;

		// GetInt returns 0 for a missing key, so a fresh install shows "Set". Only this one key
		// decides the label, but the click writes all four keys.
		if (PlayerPrefs.GetInt("City_10_unlock") == 1)
		{
			text = "Reset DX1Data";
			setData = 0;
		}
		else
		{
			text = "Set DX1Data";
			setData = 1;
		}

		if (GUILayout.Button(text, GUILayout.Width(256)))
		{
            PlayerPrefs.SetInt("City_10_unlock", setData);
			PlayerPrefs.SetInt("City_10_5_unlock", setData);
			PlayerPrefs.SetInt("City_17_unlock", setData);
			PlayerPrefs.SetInt("City_17_5_unlock", setData);
		}

		GUILayout.EndArea();
	}

    /// <summary>
    /// Earlier stages get courses 1 to 4 unlocked with medal 3, and the last stage gets courses 1
    /// to lastCourse. For example, (3, 2) fills stages 1 and 2 completely plus courses 1 and 2 of
    /// stage 3.
    /// </summary>
    void PushData(int lastStage, int lastCourse)
    {
        for (int i = 1; i <= lastStage - 1; i++)
        {
            PlayerPrefs.SetInt("City_" + i + "_unlock", 1);

            for (int j = 1; j < 5; j++)
            {
                PlayerPrefs.SetInt("City_" + i + "_" + j + "_unlock", 1);
                PlayerPrefs.SetInt("City_" + i + "_" + j + "_medal", 3);
            }
        }

        PlayerPrefs.SetInt("City_" + lastStage + "_unlock", 1);

        for (int i = 1; i <= lastCourse; i++)
        {
            PlayerPrefs.SetInt("City_" + lastStage + "_" + i + "_unlock", 1);
            PlayerPrefs.SetInt("City_" + lastStage + "_" + i + "_medal", 3);
        }
    }

    void CreateFrindPlayLog()
    {
        if (AppPlaygieManager.Friends == null)
        {
            return;
        }

        SaveData save = DataManager.SaveData;
        Dictionary<string, PlayLogData> logData = new Dictionary<string, PlayLogData>();

        foreach (Binding.cFriend data in AppPlaygieManager.Friends)
        {
            if (PlaygieController.checkPlaygieIdIsMine(data.playgieId)) continue;
            // A friend listed twice keeps its first entry.
            if (logData.ContainsKey(data.playgieId)) continue;

            PlayLogData info = new PlayLogData();
            info.playgieID = data.playgieId;
            logData.Add(info.playgieID, info);
        }

        // Index i of FriendsProgress fills tourProgress[i], and ranking rows whose id is not in
        // logData are ignored.
        for (int i = 0; i < 3; ++i)
        {
            if (AppPlaygieManager.FriendsProgress[i] != null)
            {
                foreach (Binding.cRanking rank in AppPlaygieManager.FriendsProgress[i])
                {
                    if (logData.ContainsKey(rank.friend.playgieId))
                    {
                        logData[rank.friend.playgieId].tourProgress[i] = rank.score;
                    }
                }
            }
        }

        if (FriendRankingManager.CurrentFriendRanking != null)
        {
            foreach (Binding.cRanking rank in FriendRankingManager.CurrentFriendRanking)
            {
                if (logData.ContainsKey(rank.friend.playgieId))
                {
                    logData[rank.friend.playgieId].gpRank = rank.rank;
                    logData[rank.friend.playgieId].gpScore = rank.score;
                    logData[rank.friend.playgieId].gpTries = FriendRankingManager.GetTries(rank);
                }
            }
        }

        PlayLogData[] list = new PlayLogData[logData.Count];
        int i2 = 0;
        foreach (PlayLogData data in logData.Values)
        {
            list[i2++] = data;
        }
        string json = JsonFx.Json.JsonWriter.Serialize(list);
        DataManager.SaveData.FriendPlayLogJson = json;

        Debug.Log("SerializedData\n" + json);
    }
}
#endregion
