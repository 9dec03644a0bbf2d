/*
クラス機能:    ゲーム画面 UI管理
履歴:       2013/06/24    :    作成
*/

using UnityEngine;

//! ゲーム画面UI管理
public class GameUIManager : MonoBehaviour {

	/// <summary>
	/// Survives OnEnable because Goal is not in the destroy list, so it is created once and reused
	/// across plays.
	/// </summary>
	private GameObject goal;
	private BGMPlayer bgmPlayer;
	
	//! 有効化時処理
	void OnEnable() {
		// Until boot has finished, enabling builds no UI at all.
		if(false == Status.isBootFinished) {
			return;
		}
	
		// Removes by name the UI objects left from a previous play before Opening rebuilds them,
		// so re-enabling does not duplicate them.
		GameObjectManager.DestroyGameObjects( new string[] {
			"Opening",
			"GameController",
			"SuperTurboManager",
			"WorldTourResult",
			"GrandPrixResult",
			"FriendBattleStart",
			"FriendBattleResult",
			"ResultForGameOver",
			"MedalBoardRoot",
			"ScoreBoardRoot",
			"RankingBoardRoot",
			"CountDown",
			"Stamp",
			"HouseAd",
			"Live"
		} );
	
		Opening();
	}
	
	//! オープニング処理
	void Opening() {
		// jump counter
		LogRecord.jumpCounter = 0;
		LogRecord.playTime = 0f;
		
		GameObject gogolrBlast = GameObject.Find("CourseBGM");
		if(gogolrBlast != null) {
			bgmPlayer = gogolrBlast.GetComponent<BGMPlayer>();
			// A course track that is not running is started and paused at once, leaving it ready
			// for the PlayBGM call in StartGame.
			if(!bgmPlayer.IsPlaying()) {
				bgmPlayer.PlayBGM();
				bgmPlayer.PauseBGM();
			}
		}
	
		string openingTag = string.Empty;
		string currentGameMode = PlayerPrefs.GetString("CurrentGameMode");
		
		if(currentGameMode.CompareTo("WorldTour") == 0) {
			openingTag = "WorldTourOpening";
			
			// played counter
			LogRecord.CountUpPlayedWorldTour();
		}
		else if(currentGameMode.CompareTo("GrandPrix") == 0) {
			openingTag = "GrandPrixOpening";
			
			// played counter
			LogRecord.CountUpPlayedGrandPrix();
		}
		else if(currentGameMode.CompareTo("FriendBattle") == 0 && SceneManager.isReplay) {
			// This replay check must come before the plain FriendBattle branch, which matches any
			// friend battle; a replay skips the start screen and begins on its own after 3
			// seconds.
			openingTag = "FriendBattleOpening";
			
			// played counter
			LogRecord.CountUpPlayedFriendBattle();
			
			// 3秒後にゲーム開始する。
			Invoke("StartGame", 3f);
		}
		else if(currentGameMode.CompareTo("FriendBattle") == 0) {
			// A non-replay friend battle shows the start screen and freezes all vehicles 0.5
			// seconds later through stopForFriendBattle.
			openingTag = "FriendBattleStart";
			
			// played counter
			LogRecord.CountUpPlayedFriendBattle();
			
			// friendbattle は特殊
			Invoke("stopForFriendBattle", 0.5f);
		}
		
		GameObject opening = Instantiate(Resources.Load("Prefabs/GameUI/" + openingTag) as GameObject) as GameObject;
		opening.transform.parent = gameObject.transform;
		opening.name = "Opening";
		
		
		Achievement.ReportTotalPlayedCount();
		
		// jump achievement
		Achievement.ResetRocketItemScore();
		Achievement.ResetGliderItemScore();
		
		if(currentGameMode.CompareTo("WorldTour") == 0 || currentGameMode.CompareTo("GrandPrix") == 0) {
			// カウントダウン
			// ワールドツアーカウントダウンの生成
			GameObject countDown = Instantiate(Resources.Load("Prefabs/GameUI/CountDown") as GameObject) as GameObject;
			// Only world tour and grand prix get a countdown.
			countDown.transform.parent = gameObject.transform;
			countDown.name = "CountDown";
		}
		
		// ゲームコントローラの生成
		GameObject controller = Instantiate(Resources.Load("Prefabs/GameUI/GameController") as GameObject) as GameObject;
		controller.name = "GameController";
		controller.transform.parent = gameObject.transform;
		
		// ワールドツアールールのぶっ飛び処理
		if(currentGameMode.CompareTo("WorldTour") == 0 && false == Property.DX_LITE) {
			// The turbo manager is added only in world tour, and only when DX_LITE is false.
			GameObject superTurbo = Instantiate(Resources.Load("Prefabs/GameUI/SuperTurboManager") as GameObject) as GameObject;
			superTurbo.name = "SuperTurboManager";
			superTurbo.transform.parent = gameObject.transform;
		}
		
		// ゲーム進行UI生成
		string boardTag = string.Empty;
			if(currentGameMode.CompareTo("WorldTour") == 0) {
				boardTag = "MedalBoardRoot";
			}
			else if(currentGameMode.CompareTo("GrandPrix") == 0 || currentGameMode.CompareTo("FriendBattle") == 0) {
				boardTag = "ScoreBoardRoot";
			}
		
		// The board is named after its tag, so MedalBoardRoot or ScoreBoardRoot matches the names
		// that OnEnable looks up.
		GameObject medalBoardRoot = Instantiate(Resources.Load("Prefabs/GameUI/" + boardTag) as GameObject) as GameObject;
		medalBoardRoot.transform.parent = gameObject.transform;
		medalBoardRoot.name = boardTag;
		
		
		// ランキング生成
		if(currentGameMode.CompareTo("FriendBattle") == 0 && PlaygieController.isLoggedinMember()) {
			// The ranking board appears only in friend battle with a logged-in player.
			GameObject rankingBoardRoot = Instantiate(Resources.Load("Prefabs/GameUI/RankingBoardRoot") as GameObject) as GameObject;
			rankingBoardRoot.transform.parent = gameObject.transform;
			rankingBoardRoot.name = "RankingBoardRoot";
		}
	
	
		// ゴール生成
		// ワールドツアーのみ
		if(goal == null && currentGameMode.CompareTo("WorldTour") == 0) {
			// Created only in world tour and only once; any existing goal is then hidden until
			// ShowGoal activates it.
			goal = Instantiate(Resources.Load("Prefabs/GameUI/Goal") as GameObject, new Vector3(0.5f, 0.5f, 0f), Quaternion.identity) as GameObject;
			goal.transform.parent = gameObject.transform;
			goal.name = "Goal";
		}
		if(goal != null) {
			goal.SetActiveRecursively(false);
		}
		
		
		// Swaps overlays for play by closing capture and the plugin and opening the bottom banner.
		GameObject.Find("SceneManager").GetComponent<SceneManager>().CloseCapture();
		GameObject.Find("SceneManager").GetComponent<SceneManager>().CloseMetapsPlugin();
		GameObject.Find("SceneManager").GetComponent<SceneManager>().OpenAdMob("playingbottom", AdMob.agdxIdAndroidGame_, 85, 85);
		
		GameObject.Find("Help").GetComponent<HelpManager>().HideHelp();
	}
	
	/// <summary>
	/// Holds all vehicles in place and is invoked 0.5 seconds into a non-replay friend battle.
	/// </summary>
	void stopForFriendBattle()
	{
		GameManager gameManager = FindObjectOfType(typeof(GameManager)) as GameManager;
		gameManager.SetFreezeAllVehicles(true);
	}

	//! 更新処理
	void Update() {
		// Escape, which Unity also reports for the Android back key, presses the pause button when
		// one exists.
		if(Input.GetKeyDown(KeyCode.Escape)) {
			GameObject pauseButton = GameObject.Find("PauseButton");
			if(pauseButton != null) {
				pauseButton.GetComponent<ButtonAction>().action();
			}
		}
	}
	
	//! ゲーム開始処理
	//! JumpButton の有効化
	public void StartGame() {
	
		// if friend battle and is replay, destroy opening
		if(PlayerPrefs.GetString("CurrentGameMode").CompareTo("FriendBattle") == 0 && SceneManager.isReplay && GameObject.Find("Opening")) {
			// On a replay the opening is removed here, since the game is started by the timer set
			// in Opening. The method then turns on scoring, enables the jump button's collider so
			// taps register, resumes music and moves the banner from bottom to top.
			Destroy(GameObject.Find("Opening"));
		}
		
		// score counter on
		if(FindObjectOfType(typeof(GameManager)) != null) {
			(FindObjectOfType(typeof(GameManager)) as GameManager).SetScoreEnabled(true);
		}
			
		// JumpButton を有効化する
		GameObject.Find("JumpButton").collider.enabled = true;
		// BGMを鳴らす
		bgmPlayer.PlayBGM();
		
		GameObject.Find("SceneManager").GetComponent<SceneManager>().CloseMetapsPlugin();
		GameObject.Find("SceneManager").GetComponent<SceneManager>().CloseAdMob();
		GameObject.Find("SceneManager").GetComponent<SceneManager>().OpenAdMob("playingtop", AdMob.agdxIdAndroidGame_, 53, 53);
	}
	
	//! リザルト表示処理
	public void ShowResult() {
		
		// life 減らす
		if(PlayerPrefs.GetString("CurrentGameMode").CompareTo("FriendBattle") == 0) {
			// Each friend battle result costs one life.
			LifeManager.DecrementLife();
		}
		
		// ゲーム情報取得
		GameManager gameManager = FindObjectOfType(typeof(GameManager)) as GameManager;
		// Without a GameManager, nothing further is shown or recorded.
		if(gameManager == null) {
			return;
		}
		
		GameObject.Find("SceneManager").GetComponent<SceneManager>().CloseAdMob();
		
		string resultTag = string.Empty;
		string currentGameMode = PlayerPrefs.GetString("CurrentGameMode");
		
		// ワールドツアーの場合
		if(currentGameMode.CompareTo("WorldTour") == 0) {
			// World tour splits into game-over and finished results, while the other modes have
			// one result each; finished runs add their distance to the log.
			if(gameManager.IsGameover()) {
				resultTag = "ResultForGameOver";
				
				// played counter
				LogRecord.CountUpFailed();
			}
			else {
				resultTag = "WorldTourResult";
				
				// run length
				LogRecord.GainWorldTourRanLength(gameManager.GetScore());
			}
		}
		// グランプリの場合
		else if(currentGameMode.CompareTo("GrandPrix") == 0) {
			resultTag = "GrandPrixResult";
			
			// run length
			LogRecord.GainGrandPrixRanLength(gameManager.GetScore());
		}
		else {
			resultTag = "FriendBattleResult";
			
			// run length
			LogRecord.GainFriendBattleRanLength(gameManager.GetScore());
		}
		
		GameObject.Find("SceneManager").GetComponent<SceneManager>().OpenAdMob("result", AdMob.agdxIdAndroidResult_, 85, 85);
		GameObject.Find("SceneManager").GetComponent<SceneManager>().OpenMetapsPlugin("directtap");
		
		
		
		// Shows an interstitial every resultTimes results, and a value of 0 or less turns it off.
		// The stored count starts at 1; e.g. with resultTimes 3, the first two results raise it to
		// 2 and 3, and the third sees 3, shows the ad and resets it to 1.
		int resultTimes = Status.GetInterstitialAdTimes("resultTimes");
		
		if(resultTimes > 0) {
			int count = PlayerPrefs.GetInt("ad_number_of_result", 1);
			
			if(count >= resultTimes) {
				
				if(currentGameMode.CompareTo("WorldTour") == 0) {
					if(gameManager.IsGameover()) {
						GameObject.Find("SceneManager").GetComponent<SceneManager>().OpenAdMobInterstitial("gameover", 85, 85);
					}
					else {
						resultTag = "WorldTourResult";
						GameObject.Find("SceneManager").GetComponent<SceneManager>().OpenAdMobInterstitial("result", 85, 85);
					}
				}
				else {
					GameObject.Find("SceneManager").GetComponent<SceneManager>().OpenAdMobInterstitial("gameover", 85, 85);
				}
				
				PlayerPrefs.SetInt("ad_number_of_result", 1);
			}
			else {
				PlayerPrefs.SetInt("ad_number_of_result", count + 1);
			}
		}
		
		
		// リザルト表示
		GameObject result = Instantiate(Resources.Load("Prefabs/GameUI/" + resultTag) as GameObject) as GameObject;
		// Named after its tag so that the destroy list in OnEnable finds it on the next play.
		result.transform.parent = gameObject.transform;
		
		result.name = resultTag;
					
		// Marks that a result screen is up, then logs jumps and play time and reports
		// achievements.
		Status.isGameResult = true;

		// ジャンプ回数を記録
		LogRecord.GainNumberOfJump();
		// 遊んだ時間を記録
		LogRecord.RecordTotalPlayedTime();
		
		// jump achievement
		Achievement.ReportNumberOfJumps();
		Achievement.ReportMedals();
	}
	
	//! ゴール表示処理
	public void ShowGoal() {
		// Needs goal, which exists only in world tour; the method also removes the play controls
		// and hides the live text.
		goal.SetActiveRecursively(true);
		DestroyGameController();
		
		GameObject liveText = GameObject.Find("LiveText");
		if(liveText != null) {
			liveText.renderer.enabled = false;
		}
	}
	
	//! ゲームコントローラ破壊処理
	public void DestroyGameController() {
		// Each object is looked up by name and skipped when absent, since which ones exist depends
		// on the mode.
		GameObject gameController = GameObject.Find("GameController");
		if(gameController != null) {
			Destroy(gameController);
		}
			
		GameObject superTurboManager = GameObject.Find("SuperTurboManager");
		if(superTurboManager != null) {
			Destroy(superTurboManager);
		}
		
		GameObject medalBoard = GameObject.Find("MedalBoardRoot");
		if(medalBoard != null) {
			Destroy(medalBoard);
		}
	}
}
