/*
 * Shows the weekly friend ranking from PlaygieController and switches between the current and the
 * previous week. Ranking data arrives asynchronously: handlers registered in OnEnable rebuild the
 * list only if their week is still the one displayed. Until the data arrives, setRanking shows a
 * loading cover. A member who is not logged in sees a fixed five-entry sample ranking.
 * setCurrentGameRanking stores the player's rank and score from the last game and inserts a
 * highlighted row where that score beats the listed ones. Each row is built from newly
 * instantiated objects named after the playgie id, so icons fetched later can be matched to their
 * rows.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using JsonFx.Json;
using Binding;

public class PlaygieRankingList : FriendListDialogManager
{
	public enum DISPLAY_WEEK
	{
		CURRENT,
		PREVIOUS
	}

	/// <summary>
	/// The icon for id X is named PLAYGIE_ICON_DIR + X; gotIconTexture relies on this to find it.
	/// </summary>
	private const string PLAYGIE_ICON_DIR = "PlaygieRankingIcon_";
	public DISPLAY_WEEK nowDisplayWeek = DISPLAY_WEEK.CURRENT;
	public GameObject facebookIcon;
	public GameObject twitterIcon;
	public GameObject faceIcon;
	public Material defaultMaterial;
	public Texture defaultTexture;
	public TextAsset jsonStr;

	/// <summary>
	/// selfRank and selfScore are set only by setCurrentGameRanking; while selfScore is 0 no game
	/// score is inserted.
	/// </summary>
	private int selfRank;
	private int selfScore;
	private bool friendRankingFlag;
	
	/// <summary>
	/// Async icon callback; if no icon with that id is currently on screen, the texture is not
	/// applied.
	/// </summary>
	public void gotIconTexture(string playgieId)
	{
		GameObject iconImage = GameObject.Find(PLAYGIE_ICON_DIR + playgieId);
		if(iconImage == null)
		{
			return;
		}
		iconImage.renderer.material.mainTexture = PlaygieController.getIconTexture(playgieId);
	}

	public void gotPlaygieCurrentRankingData(string stageId)
	{
		System.Collections.ArrayList ranking = PlaygieController.getRankingCurrentFriendBattle();	
		// An empty result, or one for a week no longer displayed, is ignored, so the loading cover
		// stays up.
		if(ranking.Count != 0 && nowDisplayWeek == DISPLAY_WEEK.CURRENT)
		{
			this.resetLoading();
			createRankingLists(ranking);
		}
	}

	public void gotPlaygiePreviousRankingData(string stageId)
	{
		// Same rule as the current-week handler, but for the previous week.
		System.Collections.ArrayList ranking = PlaygieController.getRankingPreviousFriendBattle();
		if(ranking.Count != 0 && nowDisplayWeek == DISPLAY_WEEK.PREVIOUS)
		{
			this.resetLoading();
			createRankingLists(ranking);
		}
	}
	
	
	void OnEnable()
	{
		//-- event(コールバック関数登録) --//
		PlaygieController.asyncFetchRankingCurrentWithStageCallback += this.gotPlaygieCurrentRankingData;	
		PlaygieController.asyncFetchRankingPreviousWithStageCallback += this.gotPlaygiePreviousRankingData;	
		PlaygieController.asyncFetchIconCallback += this.gotIconTexture;	
	}

	void OnDisable()
	{
		//-- event --//
		PlaygieController.asyncFetchRankingCurrentWithStageCallback -= this.gotPlaygieCurrentRankingData;	
		PlaygieController.asyncFetchRankingPreviousWithStageCallback -= this.gotPlaygiePreviousRankingData;	
		PlaygieController.asyncFetchIconCallback -= this.gotIconTexture;	
	}

	public void changeDisplayWeek() 
	{
		// The title shows the week now displayed, and the button texture shows the week it would
		// switch to.
		if(nowDisplayWeek == DISPLAY_WEEK.CURRENT) {
			nowDisplayWeek = DISPLAY_WEEK.PREVIOUS;
			GameObject.Find("RankingTitle").GetComponent<TextMesh>().text = "先週のランキング";
			GameObject.Find("ChangeWeekBtn").renderer.material.mainTexture 
					= Instantiate(Resources.Load("Textures/GameUI/TextureButtonPlaygieFriendRankingCurrent")) as Texture;
		} else {
			nowDisplayWeek = DISPLAY_WEEK.CURRENT;
			GameObject.Find("RankingTitle").GetComponent<TextMesh>().text = "今週のランキング";
			GameObject.Find("ChangeWeekBtn").renderer.material.mainTexture 
					= Instantiate(Resources.Load("Textures/GameUI/TextureButtonPlaygieFriendRankingPrevious")) as Texture;
		}
		// Rebuilds at once for the new week, using cached data if any or showing the loading
		// cover.
		setRanking();
		
	}
	
	private void setLoading() {
		// 消さないで下さい
			PlaygieController.addTempCover();
	}

	private void resetLoading() {
		// 消さないで下さい
		PlaygieController.removeTempCover();
	}


	public void setRanking() {
		
		if(PlaygieController.isLoggedinMember()) {
			// Once a game score is stored, the current week is always drawn with the player's row
			// inserted, whether or not the member is logged in.
			if(selfScore != 0 && nowDisplayWeek == DISPLAY_WEEK.CURRENT) {
				this.setCurrentGameRanking(selfRank,selfScore);
				return;
			}
			
			System.Collections.ArrayList ranking;
			if(nowDisplayWeek == DISPLAY_WEEK.CURRENT) {
				ranking = PlaygieController.getRankingCurrentFriendBattle();
			} else {
				ranking = PlaygieController.getRankingPreviousFriendBattle();
			}
			
			// The list is reset before checking the data, so when nothing is fetched yet only the
			// loading cover is shown.
			this.resetList();
			if(ranking.Count > 0) {
				this.resetLoading();
				createRankingLists(ranking);
			} else {
				// No data yet: the cover stays until a fetch handler calls resetLoading and builds
				// the list.
				this.setLoading();
			}
		} else {
			if(selfScore != 0 && nowDisplayWeek == DISPLAY_WEEK.CURRENT) {
				this.setCurrentGameRanking(selfRank,selfScore);
				return;
			}
			this.resetList();		// 画面リセット
			// Not logged in: the sample ranking stands in for friend data.
			createRankingLists(this.getDummyRanking());
		}
	}
	
	/// <summary>
	/// Five entries ranked 1 to 5 with scores 5000 down to 1000. The id "dummy" makes
	/// setRankingItem skip the icon lookup, and isFriend 0 means no life-send button is made.
	/// </summary>
	private System.Collections.ArrayList getDummyRanking () {
		System.Collections.ArrayList ranking = new System.Collections.ArrayList();

		for (int i = 0; i < 5; i++) {
			cRanking cRank = new cRanking();
			cRank.rank = i+1;
			cRank.score = (5-i)*1000;
			cRank.isSelf = 0;
			cRank.friend.playgieId = "dummy";
			cRank.isFriend = 0;

			string tmpName = "";
			switch (i) {
				case 0:
					tmpName = "鈴木";
					break;
				case 1:
					tmpName = "佐藤";
					break;
				case 2:
					tmpName = "田中";
					break;
				case 3:
					tmpName = "山田";
					break;
				case 4:
					tmpName = "小原";
					break;
			}

			cRank.friend.name = tmpName;

			ranking.Add(cRank);
		}
		return ranking;
	}

	public void setCurrentGameRanking(int _selfRank, int _selfScore) {
		
		selfRank = _selfRank;
		selfScore = _selfScore;
		
		this.resetList();		// 画面リセット
		
		System.Collections.ArrayList ranking;
		// Uses the cached current-week data without a loading cover, so an empty cache leaves only
		// the player's row and separators.
		if (PlaygieController.isLoggedinMember()) {
			ranking = PlaygieController.getRankingCurrentFriendBattle();
		} else {
			ranking = this.getDummyRanking();
		}
		int rankingCount = ranking.Count;
		
		// The total is at least five rows including the player's own. 3 entries give 5 loop slots;
		// 4 entries give 4 slots plus the player row appended at slot 4; 6 entries give 6 slots
		// plus the inserted row.
		int roopCount = ((rankingCount + 1) < 5) ? 5 : rankingCount;
		
		GameObject flickObj = this.gameObject.transform.parent.gameObject;
		// One extra row of scroll length is reserved for the inserted player row; 6 entries give
		// (6+1)*2 = 14.
		flickObj.GetComponent<AnalogFlick>().lineLength = (roopCount + 1) * 2;
		
		
		
		bool currentScoreFlag = false;

		for(int i = 0; i < roopCount; i++) {
			// REST
			if(i >= rankingCount) {
				if(!currentScoreFlag) {
					this.setCurrentScoreItem(i,selfRank+"",selfScore + " m");
					currentScoreFlag = true;
				} else {
					// SeparatorLine
					GameObject separatorLineObject = Instantiate(separatorLine) as GameObject;
					separatorLineObject.transform.parent = this.gameObject.transform;
					separatorLineObject.layer = this.gameObject.layer;
					separatorLineObject.transform.localPosition = new Vector3(12.7f, -oneLineHeight * 2 * i - 4, .1f);
					separatorLineObject.transform.localScale = new Vector3(3.3f, 1, 0.01f);
				}
			} else {
				cRanking cRank = (cRanking)ranking[i];

				// A score of 0 counts as no score: the rank shows "-" and the score shows "---".
				bool hasScore = (cRank.score != 0) ? true : false;
				string playgieId = cRank.friend.playgieId;
				string name = cRank.friend.name;
				string rank = hasScore ? cRank.rank+"" : "-";
				int    score = cRank.score;
				string score2 = hasScore ? cRank.score + " m" : "---";
				string rankingStatus = cRank.option;
				int    isFriend = cRank.isFriend;

				// The player row goes before the first entry it strictly beats, so ties keep the
				// listed entry above. With sample scores 5000 to 1000 and selfScore 2500, the
				// player takes slot 3, and the entries from 2000 down shift to slots 4 and 5.
				if(!currentScoreFlag && (selfScore > score)) {
					this.setCurrentScoreItem(i,selfRank+"",selfScore + " m");
					currentScoreFlag = true;
				}

				// After the player row is placed, every later entry is drawn one slot lower.
				this.setRankingItem((currentScoreFlag) ? i+1 : i,playgieId,name,rank,score2,rankingStatus,isFriend);

				// i が本来の順位の時は REST に select-me を表示しないが、一つずれてる時は、REST に select-me を表示する
				if(i+1 == roopCount && currentScoreFlag == false) {
					this.setCurrentScoreItem(i+1,selfRank+"",selfScore + " m");
				}
			}
		}
	}
	
	private void createRankingLists(System.Collections.ArrayList ranking) {
		
		this.resetList();		// 画面リセット
		
		int rankingCount = ranking.Count;
		
		// At least five slots; slots without data get only a separator line, and the scroll length
		// is roopCount*2.
		int roopCount = (rankingCount < 5) ? 5 : rankingCount;
		
		// The parent of this object must carry the AnalogFlick scroller.
		GameObject flickObj = this.gameObject.transform.parent.gameObject;
		flickObj.GetComponent<AnalogFlick>().lineLength = roopCount * 2;
		
		for(int i = 0; i < roopCount; i++) {
			// REST
			if(i >= rankingCount) {
				// SeparatorLine
				GameObject separatorLineObject = Instantiate(separatorLine) as GameObject;
				separatorLineObject.transform.parent = this.gameObject.transform;
				separatorLineObject.layer = this.gameObject.layer;
				separatorLineObject.transform.localPosition = new Vector3(12.7f, -oneLineHeight * 2 * i - 4, .1f);
				separatorLineObject.transform.localScale = new Vector3(3.3f, 1, 0.01f);
			} else {
				cRanking cRank = (cRanking)ranking[i];

				bool hasScore = (cRank.score != 0) ? true : false;
				string playgieId = cRank.friend.playgieId;
				string name = cRank.friend.name;
				string rank = hasScore ? cRank.rank+"" : "-";
				string score = hasScore ? cRank.score + " m" : "---";
				string rankingStatus = cRank.option;
				int    isFriend = cRank.isFriend;

				this.setRankingItem(i,playgieId,name,rank,score,rankingStatus,isFriend);
			}
		}
	}
	
	/// <summary>
	/// Draws the player's own row at slot i, made of a BEST label, the rank, a SCORE label, the
	/// score and a highlight board. Each call creates new objects with fixed names.
	/// </summary>
	private void setCurrentScoreItem(int i, string rank, string score) {
		oneLineHeight = 2;
		GameObject textMeshObj = Resources.Load(TEXT_MESH_DIR) as GameObject;
		
		// BEST
		GameObject bestTextObj = Instantiate(textMeshObj) as GameObject;
		bestTextObj.transform.parent = transform;
		bestTextObj.layer = gameObject.layer;
		bestTextObj.name = "selfBestObj";
		bestTextObj.transform.localPosition = new Vector3(2f, -oneLineHeight * 2 * i - 0.3f, .1f);
		bestTextObj.GetComponent<TextMesh>().characterSize = 0.6f;
		bestTextObj.GetComponent<TextMesh>().text = "BEST";
		bestTextObj.GetComponent<TextMesh>().anchor = TextAnchor.UpperCenter;
		
		// selfRank
		GameObject selfRankTextObj = Instantiate(textMeshObj) as GameObject;
		selfRankTextObj.transform.parent = transform;
		selfRankTextObj.layer = gameObject.layer;
		selfRankTextObj.name = "currentSelfRank";
		selfRankTextObj.transform.localPosition = new Vector3(2f, -oneLineHeight * 2 * i - 1.6f, .1f);
		selfRankTextObj.GetComponent<TextMesh>().characterSize = 0.8f;
		// Rank "0" means unranked and is shown as "--".
		if (rank.Equals("0")) rank = "--";
		selfRankTextObj.GetComponent<TextMesh>().text = rank;
		selfRankTextObj.GetComponent<TextMesh>().anchor = TextAnchor.UpperCenter;
		
		// Score
		GameObject scoreObj = Instantiate(textMeshObj) as GameObject;
		scoreObj.transform.parent = transform;
		scoreObj.layer = gameObject.layer;
		scoreObj.name = "ScoreTex";
		scoreObj.transform.localPosition = new Vector3(5, -oneLineHeight * 2 * i - 2, .1f);
		scoreObj.GetComponent<TextMesh>().characterSize = 1.2f;
		scoreObj.GetComponent<TextMesh>().text = "SCORE";
		scoreObj.GetComponent<TextMesh>().anchor = TextAnchor.MiddleLeft;
		
		// currentScore
		GameObject currentScoreObj = Instantiate(textMeshObj) as GameObject;
		currentScoreObj.transform.parent = transform;
		currentScoreObj.layer = gameObject.layer;
		currentScoreObj.name = "currentScore";
		currentScoreObj.transform.localPosition = new Vector3(24f, -oneLineHeight * 2 * i - 2f, .1f);
		currentScoreObj.GetComponent<TextMesh>().characterSize = 1.2f;
		currentScoreObj.GetComponent<TextMesh>().text = score;
		currentScoreObj.GetComponent<TextMesh>().anchor = TextAnchor.MiddleRight;
		
		// PinkBoard
		GameObject pinkBoardObj = Instantiate(Resources.Load("Prefabs/GameUI/CurrentRankingBoard") as GameObject) as GameObject;
		pinkBoardObj.transform.parent = transform;
		pinkBoardObj.layer = gameObject.layer;
		pinkBoardObj.name = "pinkBoard";
		// At z=.2 the board lies behind the row's text at z=.1.
		pinkBoardObj.transform.localPosition = new Vector3(0, -oneLineHeight * 2 * i - 2, .2f);

		
		// SeparatorLine
		GameObject separatorLineObject = Instantiate(separatorLine) as GameObject;
		separatorLineObject.transform.parent = this.gameObject.transform;
		separatorLineObject.layer = this.gameObject.layer;
		separatorLineObject.transform.localPosition = new Vector3(12.7f, -oneLineHeight * 2 * i - 4, .1f);
		separatorLineObject.transform.localScale = new Vector3(3.3f, 1, 0.01f);

			
	}
	
	/// <summary>
	/// Draws one ranking row at slot i: rank, icon, truncated name, score, then either a life-send
	/// button or a highlight board, then a separator. Object names carry the user id.
	/// </summary>
	private void setRankingItem(int i, string userId, string name, string rank, string score, string rankingStatus, int isFriend) {
		oneLineHeight = 2;
		GameObject textMeshObj = Resources.Load(TEXT_MESH_DIR) as GameObject;		
		// Rank
		GameObject playerRankObj = Instantiate(textMeshObj) as GameObject;
		playerRankObj.transform.parent = transform;
		playerRankObj.layer = gameObject.layer;
		playerRankObj.name = "PlaygieRankingRanking_"+userId;
		playerRankObj.transform.localPosition = new Vector3(-0.7f, -oneLineHeight * 2 * i - 0.8f, .1f);
		playerRankObj.GetComponent<TextMesh>().characterSize = 0.8f;
		playerRankObj.GetComponent<TextMesh>().text = rank;
		playerRankObj.GetComponent<TextMesh>().anchor = TextAnchor.UpperCenter;
		
		// icon
		GameObject icon = Instantiate(Resources.Load("Prefabs/WorldTour/PlaygieTourIcon") as GameObject) as GameObject;
		icon.transform.parent = transform;
		icon.layer = gameObject.layer;
		icon.name = PLAYGIE_ICON_DIR + userId;
		icon.transform.localScale = new Vector3(40, 40, 0.0f);
		icon.transform.localPosition = new Vector3(2f, -oneLineHeight * 2 * i - 2, .1f);
		
		// Sample ids are skipped. Otherwise the texture is applied only if checkIcon reports it
		// available; if not, the prefab texture stays until gotIconTexture finds this icon by
		// name.
		if(!userId.Equals("dummy") && PlaygieController.checkIcon(userId)) {
			icon.renderer.material.mainTexture = PlaygieController.getIconTexture(userId);
		}
		
		
		// UserName
		if(name != null) {
			GameObject playerNameObj = Instantiate(textMeshObj) as GameObject;
			playerNameObj.transform.parent = transform;
			playerNameObj.layer = gameObject.layer; 
			playerNameObj.name = "PlaygieRankingPlayerName_"+userId;
			playerNameObj.transform.localPosition = new Vector3(4f, -oneLineHeight * 2 * i - 0.8f, .1f);
			playerNameObj.GetComponent<TextMesh>().characterSize = 0.8f;
			// Names longer than 6 characters are cut. If the name ends in the ASCII range of the
			// pattern, each character counts 1 if it matches and 2 if not, and the name is cut
			// before the character that pushes the width past 12. Fourteen ASCII letters become
			// the first 12 plus "...". Any other long name keeps its first 6 characters plus
			// "...".
			if(name.Length > 6) {
				if(Regex.IsMatch(name, @"[a-zA-Z0-9!-/:-@¥[-`{-~]+$")) {
					int textWidth = 0;
					for(int j = 0; j < name.Length; j++) {						
						if(Regex.IsMatch(name.Substring(j,1), @"[a-zA-Z0-9!-/:-@¥[-`{-~]+$")) {
							textWidth += 1;
						} else {
							textWidth += 2;
						}
						if(textWidth > 12) {
							name = name.Substring(0, j) + "...";
							break;
						}
					}
				} else {
					name = name.Substring(0, 6) + "...";
				}
			}
			playerNameObj.GetComponent<TextMesh>().text = name;
		}
		
		// Score
		GameObject scoreObj = Instantiate(textMeshObj) as GameObject;
		scoreObj.transform.parent = transform;
		scoreObj.layer = gameObject.layer;
		scoreObj.name = "PlaygieRankingScore_"+userId;
		scoreObj.transform.localPosition = new Vector3(23, -oneLineHeight * 2 * i - 0.8f, .1f);
		scoreObj.GetComponent<TextMesh>().characterSize = 0.8f;
		scoreObj.GetComponent<TextMesh>().text = score;

		scoreObj.GetComponent<TextMesh>().anchor = TextAnchor.UpperRight;
		
		// Other players with a non-zero isFriend get a life-send button. It is active only when
		// PresentManager allows sending to them and the member is logged in, and disabled
		// otherwise. The player's own row gets a highlight board instead.
		if(!PlaygieController.checkPlaygieIdIsMine(userId) && isFriend != 0) {
			// Lifesend
			GameObject lifeSendObj = Instantiate(Resources.Load("Prefabs/Dialogs/LifeSendButton") as GameObject) as GameObject;
			lifeSendObj.name = "sendPlaygieLife_"+userId;
			lifeSendObj.transform.parent = transform;
			lifeSendObj.transform.localPosition = new Vector3(25.5f , -oneLineHeight * 2 * i - 2.1f, -0.1f);
			if (PresentManager.CheckEnableSendLife(userId) && PlaygieController.isLoggedinMember()) {
				lifeSendObj.GetComponent<ActionController>().actionName = "sendPlaygieLife_" + userId;
			} else {
				lifeSendObj.GetComponent<OneClickButton>().Disable();
			}
		} else if(PlaygieController.checkPlaygieIdIsMine(userId)) {
			// CyanBoard
			GameObject cyanBoardObj = Instantiate(Resources.Load("Prefabs/GameUI/RankingBoard") as GameObject) as GameObject;
			cyanBoardObj.transform.parent = transform;
			cyanBoardObj.layer = gameObject.layer;
			cyanBoardObj.name = "RankingBoard";
			cyanBoardObj.transform.localPosition = new Vector3(0, -oneLineHeight * 2 * i - 2, .2f);
			
		}
		
		// SeparatorLine
		GameObject separatorLineObject = Instantiate(separatorLine) as GameObject;
		separatorLineObject.transform.parent = this.gameObject.transform;
		separatorLineObject.layer = this.gameObject.layer;
		separatorLineObject.transform.localPosition = new Vector3(12.7f, -oneLineHeight * 2 * i - 4, .1f);
		separatorLineObject.transform.localScale = new Vector3(3.3f, 1, 0.01f);
	}
	
	//表示しているランキングを消す
	public void hideRankingList() {
		//renderをfalseには出来ない為
		GameObject.Find("PlaygieFlickCamera").GetComponent<Camera>().enabled = false;
			
		// The list is rebuilt later by redisplayRankingList.
		this.resetList();		// リストをクリア
	}
	
	//表示を戻す
	public void redisplayRankingList() {
		//renderをtrueには出来ない為
		GameObject.Find("PlaygieFlickCamera").GetComponent<Camera>().enabled = true;
		// Rebuilds through setRanking, so a stored game score is inserted again for the current
		// week.
		this.setRanking();	
	}
}
