/*
 * Runs once when the grand prix result screen is created. It shows the course name and this run's
 * score. It compares the score with the stored records, read before the new score is saved, and
 * adds a stamp for a new best or a rank-in. While the grand prix is not finished and sending is
 * on, it reports the score to the connection and the social leaderboard. It then saves the score
 * and stores share parameters in two formats in PlayerPrefs. While the screen lives, it polls a
 * PlayerPrefs flag to jump to the retry scene.
 */
using UnityEngine;

using System.Collections.Generic;
using JsonFx.Json;

public class GrandPrixResultManager : MonoBehaviour
{
	/// <summary>
	/// PlayerPrefs key used as a one-shot flag, where a value of 1 means a retry was requested from
	/// outside the scene.
	/// </summary>
	private static string retryFromPlugin = "retry-from-plugin";

	void Awake()
	{
		string grandPrixID = PlayerPrefs.GetString("CurrentGrandPrixID");
		string grandPrixName = Status.GetGrandPrixName(int.Parse(grandPrixID));
		GameObject.Find("GrandPrixName").GetComponent<GOString>().str = grandPrixName;
		
		string[,] hiscoreWithTime = Record.GetHiScoreWithTime("15");
		int [] hiscore = new int[hiscoreWithTime.GetLength(0)];
		string nowTime;
		int nowScore;
		if(hiscore.Length > 0) {
			nowScore = int.Parse(hiscoreWithTime[0,0]);
			nowTime = hiscoreWithTime[0,1];
		}
		else {
			nowScore = 0;
			nowTime = string.Empty;
		}
		
		int totalScore = (FindObjectOfType(typeof(GameManager)) as GameManager).GetScore();
		
		// Read before Record.SetHiScore below, so every comparison in this method is against the
		// records as they stood before this run.
		int[] hiscore2 = Record.GetHiScore(grandPrixID);
		
	
		// Defaults to true when the preference was never stored, and a score above the first
		// record entry forces it to true below.
		Status.sendHiScore = PlayerPrefs.GetInt("SendHiScore", 1) == 1 ? true : false;
		
		GameObject stamp;
		// Starts as the old first entry and is replaced by this run's score only when the run
		// beats it, so the value sent is the higher of the two; e.g. old 1200 and run 1500 sends
		// 1500 and shows the default stamp.
		int sendHiscore = hiscore2[0];
		if(hiscore2[0] < totalScore) {
			sendHiscore = totalScore;
			stamp = Instantiate(Resources.Load("Prefabs/Results/Stamp") as GameObject) as GameObject;
			stamp.transform.parent = gameObject.transform;
			stamp.name = "Stamp";
			
			Status.sendHiScore = true;
		}
		else if(hiscore2[hiscore2.Length - 1] < totalScore) {
			stamp = Instantiate(Resources.Load("Prefabs/Results/Stamp") as GameObject) as GameObject;
			stamp.GetComponent<TextureAtlas>().atlasName = "TextureResultRankIn.png";
			stamp.transform.parent = gameObject.transform;
			stamp.name = "Stamp";
		}
		
		GrandPrixData grandPrixData = Status.GetGrandPrixData(int.Parse(grandPrixID));
		// isFinished is an int flag, and scores are reported only while it is 0.
		if(grandPrixData.isFinished == 0 && Status.sendHiScore) {
			GameObject.Find("Connection").GetComponent<ConnectionManager>().ConnectionToSendHiScore(sendHiscore);
			SocialGamePlatform.ReportScore(grandPrixData.leaderBoardID, sendHiscore);
		}
		
		//---------------------------------
		// jump achievement
		Achievement.ReportGrandPrixScore(totalScore);
		//---------------------------------
		
		int continuousRecordNumber = Record.SetHiScore(grandPrixID, totalScore);
		
		GameObject.Find("ResultScore").GetComponent<GOString>().str = totalScore + " m";
		
		// Stores this run's score and the number returned by Record.SetHiScore for later scenes to
		// read.
		PlayerPrefs.SetInt("NowScore", totalScore);
		PlayerPrefs.SetInt("NowScoreNumber", continuousRecordNumber);
		
		
		// Type is 3 when the run beats the old first entry and 2 otherwise; the name is
		// URL-escaped because the value is built as a query string.
		int tweetType = hiscore2[0] < totalScore ? 3 : 2;
		PlayerPrefs.SetString("TweetParam", 
			"type=" + tweetType
			+ "&name=" + WWW.EscapeURL(grandPrixName)
			+ "&length=" + totalScore
			+ "&bestscore=" + hiscore2[0]);
			
		// encoded string for android
		
		Dictionary<string, string> data = new Dictionary<string, string>();
		// Same content as TweetParam but as a JSON object with unescaped values and a text type,
		// e.g. TweetGrandPrixHiscore.
		data["type"] = "TweetGrandPrix" + (hiscore2[0] < totalScore ? "Hiscore" : "Normal");
		data["name"] = grandPrixName;
		data["length"] = totalScore + string.Empty;
		data["bestscore"] = hiscore2[0] + string.Empty;

		string json = JsonWriter.Serialize(data);
		PlayerPrefs.SetString("TweetParamJson", json);
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Polled every frame, and the flag is cleared before switching so the retry fires only
		// once.
		int ret = PlayerPrefs.GetInt(retryFromPlugin, 0);
		if(ret == 1)
		{
			PlayerPrefs.SetInt(retryFromPlugin, 0);
			GameObject.Find("SceneManager").GetComponent<SceneManager>().SwitchScene("Retry");
		}
	}
}
