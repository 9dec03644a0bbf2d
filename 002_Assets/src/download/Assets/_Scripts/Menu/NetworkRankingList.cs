/*
 * Builds the world or friend network ranking screen from a JSON array of ranking entries, read
 * from a per-grand-prix PlayerPrefs cache or, if none is cached, from a bundled template filled
 * with the local best score. Entry 0 is the player's own entry: it goes into fixed scene objects
 * and into Status.SetRank. Entries from 1 onward become rows of text meshes, social icons and
 * separator lines. The base class runs SetRankingList once with instantiateFlag true, which
 * creates the rows. Later runs find those rows by the numbered names given at creation and only
 * rewrite their text and icon visibility.
 */
using System;
using UnityEngine;
using JsonFx.Json;
using Binding;

public class NetworkRankingList : RankingListManager
{
	public GameObject facebookIcon;
	public GameObject twitterIcon;
	public GameObject faceIcon;
	public Material defaultMaterial;
	public Texture defaultTexture;
	public TextAsset jsonStr;

	/// <summary>
	/// Set only when the scene's RankingManager is in FRIEND mode; social icons are shown only
	/// then, and only for entries with a non-empty id.
	/// </summary>
	private bool friendRankingFlag;
	
	public override void SetRankingList()
	{
		faceIcon = Resources.Load("Prefabs/Rankings/FaceIcon") as GameObject;
		GameObject textMeshObj = Resources.Load("Prefabs/Menu/EmptyTextMesh") as GameObject;
		oneLineHeight = 2;


		string jsonString;
		// The cache key depends on grand prix and mode: grand prix 3 gives
		// "NetworkWorldRanking_3", or "NetworkFriendRanking_3" in friend mode.
		string playerPrefsKey = "NetworkWorldRanking_" + Status.selectedGrandPrixID;
		friendRankingFlag = false;
		
		RankingManager rm = GameObject.Find("SceneRanking").GetComponent<RankingManager>();
		if(rm.nowRankingMode == RankingManager.RANKING_MODE.FRIEND)
		{
			playerPrefsKey = "NetworkFriendRanking_" + Status.selectedGrandPrixID;
			friendRankingFlag = true;
		}

		if(PlayerPrefs.HasKey(playerPrefsKey))
		{
			jsonString = PlayerPrefs.GetString(playerPrefsKey);
		}
		else
		{
			// With nothing cached, the template's placeholders are filled from the stored player
			// name and row 0 of the local hi-score table, so the list still has a player entry.
			jsonString = jsonStr.text;
			string[,] hiScores = Record.GetHiScoreWithTime(Status.selectedGrandPrixID + "");
			jsonString = jsonString.Replace("<user_name>", PlayerPrefs.GetString("PlayerName", "Suzuki"));
			jsonString = jsonString.Replace("<score>", hiScores[0, 0]);
			jsonString = jsonString.Replace("<score_time>", hiScores[0, 1]);
		}
		
		// dataList[0] is read unconditionally below, so the JSON must hold at least one entry.
		RankingData[] dataList = JsonReader.Deserialize<RankingData[]>(jsonString);
		
		
		
		GameObject.Find("PlayerName").GetComponent<TextMesh>().text = dataList[0].user_name;
		GameObject.Find("PlayerDiffTime").GetComponent<TextMesh>().text = DiffTime(dataList[0].hiscoreDateTime);
		// The ordinal comes first, then the score right-aligned to 15 characters; rank 0 shows
		// "---" through numberSuffix.
		GameObject.Find("PlayerScore").GetComponent<TextMesh>().text = numberSuffix(dataList[0].number) + (string.Format("{0:N0}", dataList[0].score) + " m").PadLeft(15, ' ');

		string fbId = dataList[0].facebook_id == null ? "" : dataList[0].facebook_id;
		string twitterId = dataList[0].twitter_screen_name == null ? "" : dataList[0].twitter_screen_name;
		// Null ids were turned into empty strings above so their Length can be tested.
		if(fbId.Length <= 0 || !friendRankingFlag)
		{
			GameObject.Find("PlayerFacebookIcon").renderer.enabled = false;
		}
		if(twitterId.Length <= 0 || !friendRankingFlag)
		{
			GameObject.Find("PlayerTwitterIcon").renderer.enabled = false;
		}
		Status.SetRank("grandprix"+Status.selectedGrandPrixID, dataList[0].number);
		
		
		int cnt = 1;
		// cnt stays one ahead of i. i is the zero-based row position used for layout. cnt indexes
		// dataList, skipping the player entry, and numbers the object names.
		for(int i = 0; i < dataList.Length - 1; i++)
		{
			string userName = dataList[cnt].user_name;
			string diffTime = DiffTime(dataList[cnt].hiscoreDateTime);
			string number = numberSuffix(dataList[cnt].number).PadLeft(4, ' ');
			string score = (string.Format("{0:N0}", dataList[cnt].score) + " m").PadLeft(21, ' ');
			string facebookId = dataList[cnt].facebook_id == null ? "" : dataList[cnt].facebook_id;
			string twitterScreenName = dataList[cnt].twitter_screen_name == null ? "" : dataList[cnt].twitter_screen_name;
			
			if(instantiateFlag)
			{
				GameObject playerNameObj = Instantiate(textMeshObj) as GameObject;
				playerNameObj.transform.parent = transform;
				playerNameObj.layer = gameObject.layer;
				playerNameObj.name = "NetworkRankingPlayerName_" + cnt;
				// Each row takes oneLineHeight*2 = 4 units; row i=2 puts its name at y=-8, score
				// at -10, icons at -11.1 and separator at -12.
				playerNameObj.transform.localPosition = new Vector3(-4f, -oneLineHeight * 2 * i, .1f);
				playerNameObj.GetComponent<TextMesh>().characterSize = 0.9f;
				playerNameObj.GetComponent<TextMesh>().text = userName;
				
				GameObject scoreObj = Instantiate(textMeshObj) as GameObject;
				scoreObj.transform.parent = transform;
				scoreObj.layer = gameObject.layer;
				scoreObj.name = "NetworkRankingScore_" + cnt;
				scoreObj.transform.localPosition = new Vector3(-4,-oneLineHeight * 2 * i - 2, .1f);
				scoreObj.GetComponent<TextMesh>().characterSize = 0.8f;
				scoreObj.GetComponent<TextMesh>().text = number + score;
				
				GameObject diffTimeObj = Instantiate(textMeshObj) as GameObject;
				diffTimeObj.transform.parent = transform;
				diffTimeObj.layer = gameObject.layer;
				diffTimeObj.name = "NetworkRankingDiffTime_" + cnt;
				diffTimeObj.transform.localPosition = new Vector3(28.5f, -oneLineHeight * 2 * i - 0.8f, .1f);
				diffTimeObj.GetComponent<TextMesh>().characterSize = 0.6f;
				diffTimeObj.GetComponent<TextMesh>().text = diffTime;
				diffTimeObj.GetComponent<TextMesh>().anchor = TextAnchor.UpperRight;
				
				GameObject facebookIconObj = Instantiate(facebookIcon) as GameObject;
				facebookIconObj.transform.parent = gameObject.transform;
				facebookIconObj.layer = gameObject.layer;
				facebookIconObj.name = "NetworkRankingFacebookIcon_" + cnt;
				facebookIconObj.transform.localPosition = new Vector3(21.4f, -oneLineHeight * 2 * i - 3.1f, .1f);
				if(facebookId.Length <= 0 || !friendRankingFlag)
				{
					facebookIconObj.renderer.enabled = false;
				}
				
				GameObject twitterIconObj = Instantiate(twitterIcon) as GameObject;
				twitterIconObj.transform.parent = gameObject.transform;
				twitterIconObj.layer = gameObject.layer;
				twitterIconObj.name = "NetworkRankingTwitterIcon_" + cnt;
				twitterIconObj.transform.localPosition = new Vector3(22.9f, -oneLineHeight * 2 * i - 3.1f, .1f);
				if(twitterScreenName.Length <= 0 || !friendRankingFlag)
				{
					twitterIconObj.renderer.enabled = false;
				}
				
				GameObject separatorLineObject = Instantiate(separatorLine) as GameObject;
				separatorLineObject.transform.parent = gameObject.transform;
				separatorLineObject.layer = gameObject.layer;
				separatorLineObject.transform.localPosition = new Vector3(12.7f, -oneLineHeight * 2 * i - 4, .1f);
				separatorLineObject.transform.localScale = new Vector3(3.3f, 1, 0.01f);
			}
			else
			{
				// Update pass: rows made on the first pass are found by name and rewritten, and
				// icon visibility is recomputed from the current ids and mode.
				GameObject.Find("NetworkRankingPlayerName_" + cnt).GetComponent<TextMesh>().text = userName;
				
				GameObject.Find("NetworkRankingScore_" + cnt).GetComponent<TextMesh>().text = number + score;
				
				GameObject.Find("NetworkRankingDiffTime_" + cnt).GetComponent<TextMesh>().text = diffTime;
				
				GameObject.Find("NetworkRankingFacebookIcon_" + cnt).renderer.enabled = (facebookId.Length > 0 && friendRankingFlag);
				
				GameObject.Find("NetworkRankingTwitterIcon_" + cnt).renderer.enabled = (twitterScreenName.Length > 0 && friendRankingFlag);
			}
			cnt++;
		}

	}
}
