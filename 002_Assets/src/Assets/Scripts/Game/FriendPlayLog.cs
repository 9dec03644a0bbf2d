/*
 * Turns stored play records of the player and friends into at most one notice per notice type.
 * Each FriendPlayLog holds current and previous grand prix rank, score and tries, plus three tour
 * progress values. CreateUpdateLog compares each friend's old and new values with the player's
 * current ones, and CreateDummyLog feeds it random friends. A later friend replaces an earlier one
 * in the same type slot, and notices come out in the order of the type constants.
 * FriendUpdateNotice carries the friend ID, a scene-change URL and the message.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendPlayLog {
	#region "通知タイプ"
	/// <summary>
	/// Slot indexes into the notice table of CreateUpdateLog; NOTICE_TYPE_MAX sets its size, and
	/// the slot order is the output order.
	/// </summary>
	private const int NOTICE_NEW_FRIEND = 0;
	private const int NOTICE_OVERTAKE_GP = 1;
	private const int NOTICE_OVERTAKE_TOUR = 2;
	private const int NOTICE_RANK_DOWN_GP = 3;
	private const int NOTICE_UPDATE_FRIEND_GP = 4;
	private const int NOTICE_UPDATE_FRIEND_TOUR = 5;
	private const int NOTICE_TYPE_MAX = 6;
	#endregion "通知タイプ"
	#region "メッセージ"
	private const string MSG_NEW_FRIEND = "{0}さん{1}と\n友だちになりました！";
	private const string MSG_OVERTAKE_GP = "{0}さん{1}に\nグランプリの記録を破られました！";
	private const string MSG_OVERTAKE_TOUR = "{0}さん{1}に\nDX{2}ツアーで追い抜かされました！";
	private const string MSG_RANK_DOWN_GP = "グランプリの順位が変わりました！";
	private const string MSG_UPDATE_FRIEND_GP = "{0}さん{1}が\nグランプリに挑戦しています！";
	private const string MSG_UPDATE_FRIEND_TOUR = "{0}さん{1}が\nDX{2}ツアーに挑戦しています！";
	#endregion "メッセージ"

	/// <summary>
	/// Both lists start with three zeros because CreateUpdateLog and CreateDummyLog index positions
	/// 0 to 2 directly without checking counts.
	/// </summary>
	public FriendPlayLog() {
		this.ProgressList = new List<int>();
		this.PrevProgressList = new List<int>();
		for(int i = 0; i < 3; i++) {
			this.ProgressList.Add(0);
			this.PrevProgressList.Add(0);
		}
	}

	public string PlaygieID { get; set; }
	public string Name { get; set; }
	public bool IsNew { get; set; }
	public int GPRank { get; set; }
	public int GPScore { get; set; }
	public int GPTries { get; set; }
	public List<int> ProgressList { get; set; }
	public int PrevGPRank { get; set; }
	public int PrevGPScore { get; set; }
	public int PrevGPTries { get; set; }
	public List<int> PrevProgressList { get; set; }


	/// <summary>
	/// Returns an empty list when the player's own ID is not a key. Otherwise every entry that
	/// checkPlaygieIdIsMine rejects is passed on as a friend.
	/// </summary>
	public static List<FriendUpdateNotice> CreateUpdateLog(Dictionary<string, FriendPlayLog> logMap) {
		List<FriendUpdateNotice> noticeList = new List<FriendUpdateNotice>();
		string id = PlaygieController.getMyPlaygieId();
		if(!logMap.ContainsKey(id)) {
			return noticeList;
		}
		
		FriendPlayLog selfLog = logMap[id] as FriendPlayLog;
		
		List<FriendPlayLog> friendLogs = new List<FriendPlayLog>();
		foreach (FriendPlayLog log in logMap.Values) {
			if(PlaygieController.checkPlaygieIdIsMine(log.PlaygieID)) {
				continue;
			}
			friendLogs.Add(log);
		}
		
		return CreateUpdateLog(selfLog, friendLogs);
	}
	
	public static List<FriendUpdateNotice> CreateUpdateLog(FriendPlayLog selfLog, List<FriendPlayLog> logList) {
		List<FriendUpdateNotice> noticeList = new List<FriendUpdateNotice>();
		FriendUpdateNotice[] noticeTable = new FriendUpdateNotice[NOTICE_TYPE_MAX];
		string url = string.Empty;
		string arrow = string.Empty;
		string msg = string.Empty;
		
		foreach (FriendPlayLog log in logList) {
			if(log.IsNew) {
				url = string.Empty;
				// The second format argument becomes 達 when the slot already held a notice, so the
				// message names the latest friend followed by that suffix.
				arrow = noticeTable[NOTICE_NEW_FRIEND] != null ? "達" : string.Empty;
				msg = string.Format(MSG_NEW_FRIEND, log.Name, arrow);
				noticeTable[NOTICE_NEW_FRIEND] = new FriendUpdateNotice(log.PlaygieID, url, msg);
			}
			
			// Rank numbers fall as players improve: with the player at 50, a friend who went from
			// 52 to 48 has passed them and triggers this notice.
			if(log.PrevGPRank > selfLog.GPRank && log.GPRank < selfLog.GPRank) {
				url = AppScheme.CreateSceneChangeURL(SceneName.SceneGrandprixMenu);
				arrow = noticeTable[NOTICE_OVERTAKE_GP] != null ? "達" : string.Empty;
				msg = string.Format(MSG_OVERTAKE_GP, log.Name, arrow);
				noticeTable[NOTICE_OVERTAKE_GP] = new FriendUpdateNotice(log.PlaygieID, url, msg);
			}

			for(int i = 0; i < 3; i++) {
				// The same crossing test runs for each tour series i, and the URL and message use
				// i + 1, so position 0 is title 1. When several series match, the slot keeps the
				// last one.
				if(log.PrevProgressList[i] < selfLog.ProgressList[i] && log.ProgressList[i] > selfLog.ProgressList[i]) {
					url = AppScheme.CreateSceneChangeURL(SceneName.SceneTourMap, "title=" + (i + 1));
					arrow = noticeTable[NOTICE_OVERTAKE_TOUR] != null ? "達" : string.Empty;
					msg = string.Format(MSG_OVERTAKE_TOUR, log.Name, arrow, i + 1);
					noticeTable[NOTICE_OVERTAKE_TOUR] = new FriendUpdateNotice(log.PlaygieID, url, msg);
				}
			}

			// Depends only on the player's own rank number rising, yet sits inside the loop. It
			// therefore fires only when there is at least one friend, and it carries the ID of the
			// last friend in the list.
			if(selfLog.GPRank > selfLog.PrevGPRank) {
				url = AppScheme.CreateSceneChangeURL(SceneName.SceneGrandprixMenu);
				msg = MSG_RANK_DOWN_GP;
				noticeTable[NOTICE_RANK_DOWN_GP] = new FriendUpdateNotice(log.PlaygieID, url, msg);
			}
			
			// Any increase in the friend's own score counts, whatever the player's score is.
			if(log.GPScore > log.PrevGPScore) {
				url = AppScheme.CreateSceneChangeURL(SceneName.SceneGrandprixMenu);
				arrow = noticeTable[NOTICE_UPDATE_FRIEND_GP] != null ? "達" : string.Empty;
				msg = string.Format(MSG_UPDATE_FRIEND_GP, log.Name, arrow);
				noticeTable[NOTICE_UPDATE_FRIEND_GP] = new FriendUpdateNotice(log.PlaygieID, url, msg);
			}
			
			for(int i = 0; i < 3; i++) {
				if(log.ProgressList[i] > log.PrevProgressList[i]) {
					url = AppScheme.CreateSceneChangeURL(SceneName.SceneTourMap, "title=" + (i + 1));
					arrow = noticeTable[NOTICE_UPDATE_FRIEND_TOUR] != null ? "達" : string.Empty;
					msg = string.Format(MSG_UPDATE_FRIEND_TOUR, log.Name, arrow, i + 1);
					noticeTable[NOTICE_UPDATE_FRIEND_TOUR] = new FriendUpdateNotice(log.PlaygieID, url, msg);
				}
			}
		}

		// Empty slots are skipped, so the result holds between zero and six notices.
		foreach (FriendUpdateNotice notice in noticeTable) {
			if(notice != null) {
				noticeList.Add(notice);
			}
		}
		return noticeList;
	}
	
	/// <summary>
	/// The integer Random.Range excludes its upper bound, so the player's previous rank shifts by
	/// -10 to 9 in about one call of three.
	/// </summary>
	public static List<FriendUpdateNotice> CreateDummyLog() {
		List<FriendUpdateNotice> noticeList = new List<FriendUpdateNotice>();
		FriendPlayLog selfLog = new FriendPlayLog();
		
		selfLog.PlaygieID = "selfid";
		selfLog.Name = "スズキ";
		selfLog.IsNew = false;
		selfLog.GPRank = 50;
		selfLog.GPScore = 12345;
		selfLog.GPTries = 12;
		selfLog.ProgressList[0] = 51;
		selfLog.ProgressList[1] = 21;
		selfLog.ProgressList[2] = 11;
		selfLog.PrevGPRank = 50 + (UnityEngine.Random.Range(0, 3) == 0 ? UnityEngine.Random.Range(-10, 10) : 0);
		selfLog.PrevGPScore = 12345;
		selfLog.PrevGPTries = 12;
		selfLog.PrevProgressList[0] = 51;
		selfLog.PrevProgressList[1] = 21;
		selfLog.PrevProgressList[2] = 11;

		List<FriendPlayLog> friendLog = new List<FriendPlayLog>();
		
		// Must not exceed the 13 entries of nameList, which is indexed by i.
		int num = 10;
		string[] nameList = {
			"Ａ", "Ｂ", "Ｃ", "Ｄ", "Ｅ", "Ｆ", "Ｇ", "Ｈ", "Ｉ", "Ｊ", "Ｋ", "Ｌ", "Ｍ"
		};
		
		for(int i = 0; i < num; i++) {
			FriendPlayLog log = new FriendPlayLog();
			
			log.PlaygieID = "friendid" + i;
			log.Name = "トモ・" + nameList[i] + "・ダチ";
			// About one friend in ten is flagged new, since Range(0, 100) yields 0 to 99.
			log.IsNew = UnityEngine.Random.Range(0, 100) >= 90;
			log.GPRank = UnityEngine.Random.Range(45, 55);
			log.GPScore = UnityEngine.Random.Range(1000, 20000);
			log.GPTries = UnityEngine.Random.Range(1, 100);
			// Each progress value lands between 11 and 94, with tens from 1 to 9 and units from 1
			// to 4.
			log.ProgressList[0] = UnityEngine.Random.Range(1, 10) * 10 + UnityEngine.Random.Range(1, 5);
			log.ProgressList[1] = UnityEngine.Random.Range(1, 10) * 10 + UnityEngine.Random.Range(1, 5);
			log.ProgressList[2] = UnityEngine.Random.Range(1, 10) * 10 + UnityEngine.Random.Range(1, 5);
			log.PrevGPRank = log.GPRank + (UnityEngine.Random.Range(0, 3) == 0 ? UnityEngine.Random.Range(-10, 10) : 0);
			log.PrevGPScore = log.GPScore + (UnityEngine.Random.Range(0, 3) == 0 ? UnityEngine.Random.Range(0, 5000) : 0);
			log.PrevGPTries = log.GPTries + (UnityEngine.Random.Range(0, 3) == 0 ? UnityEngine.Random.Range(0, 10) : 0);
			log.PrevProgressList[0] = log.ProgressList[0] + (UnityEngine.Random.Range(0, 6) == 0 ? 10 : 0);
			log.PrevProgressList[1] = log.ProgressList[0] + (UnityEngine.Random.Range(0, 6) == 0 ? 10 : 0);
			log.PrevProgressList[2] = log.ProgressList[0] + (UnityEngine.Random.Range(0, 6) == 0 ? 10 : 0);

			friendLog.Add(log);
		}
		
		noticeList = CreateUpdateLog(selfLog, friendLog);
		return noticeList;
	}
}


/// <summary>
/// tourProgress is sized to three, matching the three progress positions of FriendPlayLog.
/// </summary>
public class PlayLogData {
	
	public string playgieID;
	public string name;
	public int gpRank;
	public int gpScore;
	public int gpTries;
	public int[] tourProgress;
	
	public PlayLogData() {
		this.tourProgress = new int[3];
	}	
}
public class FriendUpdateNotice {
	/// <summary>
	/// All three values default to empty strings.
	/// </summary>
	public FriendUpdateNotice(string playgieID = "", string url = "", string message = "") {
		this.PlaygieID = playgieID;
		this.Url = url;
		this.Message = message;
	}
	
	public string PlaygieID { get; set; }
	public string Url { get; set; }
	public string Message { get; set; }
}
