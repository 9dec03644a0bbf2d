/*
 * Holds the counters and flags gathered during one play, and commits the results to the series'
 * title save data through Write. For a goal that is not a grand prix, Write keeps the best coin
 * bitmask and crown status for the current stage and course, records the clear and sends a score.
 * It also grants lives or opens the next route, then saves. CountCoin, AlignCoin and
 * CheckCrownAchieve turn the raw coin bits into the stored forms. IsWrote makes Write run at most
 * once until Initialize resets it.
 */
using UnityEngine;

public class PlayDataStack {

	public PlayDataStack () {
		Initialize();
	}

	public bool IsWrote{get;set;}
	public int NumberOfMaxJump{get;set;}
	public int NumberOfJump{get;set;}
	public int NumberOfRockCrash{get;set;}
	public int NumberOfJet{get;set;}
	public int NumberOfPropellerJump{get;set;}
	public int NumberOfFrogJump{get;set;}
	public int NumberOfWingJump{get;set;}
	public int NumberOfGliderJump{get;set;}
	public int NumberOfWaterJump{get;set;}
	public int NumberOfRivalDefeat{get;set;}
	public int NumberOfBirdDefeat{get;set;}
	public int NumberOfTrampolineJump{get;set;}
	public int NumberOfControlSwitch{get;set;}
	public int NumberOfEnterCanon{get;set;}
	public int NumberOfBridgeBreak{get;set;}
	public bool IsAllTimeMove{get;set;}
	public int CoinGetFlag{get;set;}
	public int NumberOfItemGet{get;set;}
	public int NumberOfTrappedWeb{get;set;}
	public bool IsNoMove{get;set;}
	public bool IsAchieveSpecial{get;set;}
	public int MaxRivals{get;set;}
	public int MaxItems{get;set;}



	/// <summary>
	/// Called by the constructor and safe to call again to reuse the object for a new play, which
	/// also lets Write run again; the two movement flags start true while every other value starts
	/// at zero or false.
	/// </summary>
	public void Initialize () {
		IsWrote = false;
		NumberOfMaxJump = 0;
		NumberOfJump = 0;
		NumberOfRockCrash = 0;
		NumberOfJet = 0;
		NumberOfPropellerJump = 0;
		NumberOfFrogJump = 0;
		NumberOfWingJump = 0;
		NumberOfGliderJump = 0;
		NumberOfWaterJump = 0;
		NumberOfRivalDefeat = 0;
		NumberOfBirdDefeat = 0;
		NumberOfTrampolineJump = 0;
		NumberOfControlSwitch = 0;
		NumberOfEnterCanon = 0;
		NumberOfBridgeBreak = 0;
		IsAllTimeMove = true;
		CoinGetFlag = 0;
		NumberOfItemGet = 0;
		NumberOfTrappedWeb = 0;
		IsNoMove = true;
		IsAchieveSpecial = false;
		MaxRivals = 0;
		MaxItems = 0;
	}

	/// <summary>
	/// Passing false skips every stage and course update but still saves and marks the data as
	/// written.
	/// </summary>
	public void Write (bool isGoalOrGrandprix = true) {
		if (IsWrote) {
			return;
		}
		TitleSaveData tsaveData = DataManager.SaveData.GetTitle(MainGame.series);
		if (isGoalOrGrandprix) {
			if (!MainGame.IsGrandPrix) {
				StageInfo sInfo = DataManager.GetStageInfo(MainGame.stageNo);
				bool isGrandPrixRank = false;
				int stageNo = MainGame.stageNo;
				int[][] coinsArray = tsaveData.NormalCoinFlag;
				int[][] crownsArray = tsaveData.NormalCrownFlag;
				// Stage and course numbers are 1-based, so both array lookups subtract one.
				int[] coins = coinsArray[stageNo - 1];
				int[] crowns = crownsArray[stageNo - 1];
				int oldCoinCount = coins[MainGame.courseNo - 1];
				int oldCrownStatus = crowns[MainGame.courseNo - 1];
				int newCoinCount = AlignCoin();
				int newCrownStatus = CheckCrownAchieve();
				// Stored values only ever rise; because AlignCoin packs coins into the low bits, a
				// larger integer means more coins, e.g. stored 3 (two coins) is replaced by 7 but
				// not by 1.
				if (oldCoinCount < newCoinCount) {
					coins[MainGame.courseNo - 1] = newCoinCount;
				}
				if (oldCrownStatus < newCrownStatus) {
					crowns[MainGame.courseNo - 1] = newCrownStatus;
				}
				bool isFirstStageCourceClearFlag = tsaveData.ClearCourse(MainGame.stageNo, MainGame.courseNo);
				if (!isGrandPrixRank) {
					string activityName = "other";
					if (sInfo.Series == 1) {
						activityName = PlaygieController.WORLD_TOUR;
					} else if (sInfo.Series == 2) {
						activityName = PlaygieController.GALAXY_TOUR;
					} else if (sInfo.Series == 3) {
						activityName = PlaygieController.TIMESLIP_TOUR;
					}
					// Encodes stage and course into one id, e.g. stage 4 course 2 gives 42; it
					// assumes fewer than ten courses per stage.
					int stageBestId = MainGame.stageNo * 10 + MainGame.courseNo;
					PlaygieController.asyncSendScoreWithStage(stageBestId, activityName, string.Empty);
				}
				bool isLastCource = (sInfo.StageMax == MainGame.courseNo);
				// Only the first clear of a stage's last course raises the life maximum by one,
				// refills lives and posts a result message worth 3; any other clear, including
				// replays, adds a single life after the stock button animation.
				if (isFirstStageCourceClearFlag && isLastCource) {
						LifeManager.AddLifeMax(1);
						LifeManager.FillLife();
						ResultMenu rset = UnityEngine.GameObject.Find("Main Camera").GetComponent<ResultMenu>();
						string msg = "はじめて、このステージを制覇！\u3000チャリ＋３";
						rset.AddInfoList(new ResultMenu.InfoStack(msg, false, 3));
				} else {
						SeltabexStockButton.StartPlusAnim(() => LifeManager.IncrementLife(), null);
				}
				// A first clear of any course before the last sets the volatile route-open flag.
				if (isFirstStageCourceClearFlag && !isLastCource) {
					DataManager.Volatile.IsRouteOpen = true;
				}
			}
		}

		DataManager.SaveData.Save();
		IsWrote = true;
	}

	/// <summary>
	/// Only bits 0 to 2 of CoinGetFlag are counted, so higher bits are ignored; for example, flag 5
	/// (binary 101) gives 2.
	/// </summary>
	public int CountCoin () {
		int sum = 0;
		for (int i = 0; i < 3; i++) {
			sum += ((CoinGetFlag & (1 << i)) != 0 ? 1 : 0);
		}
		return sum;
	}

	/// <summary>
	/// Repacks the coin count into contiguous low bits, losing which coins were taken: flag 5 gives
	/// a count of 2 and returns 3 (binary 011).
	/// </summary>
	public int AlignCoin () {
		int result = 0;
		for (int i = 0, end = CountCoin(); i < end; i++) {
			result = result | (1 << i);
		}
		return result;
	}

	/// <summary>
	/// Bit 0 means all three coins, and bit 1 adds the special achievement, so the result is 0, 1
	/// or 3; the special flag alone, without three coins, still yields 0.
	/// </summary>
	public int CheckCrownAchieve () {
		int result = 0;
		if (CountCoin() < 3) {
		} else {
			result = result | 1;
			if (IsAchieveSpecial) {
				result = result | 2;
			}
		}
		return result;
	}
}
