/*
 * Caches Playgie data for the app: the friend list and each tour's friend progress ranking. The
 * static constructor subscribes to PlaygieController's async callbacks, loads what is already
 * available and, when logged in, requests fresh rankings. Later callbacks simply overwrite the
 * cached entries, so readers must accept null entries until a fetch completes.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// アプリ側のプレイギー情報 (フレンド一覧, フレンドのツアー進捗, 通知設定)
/// </summary>
public static class AppPlaygieManager
{
	private const string P_ENABLE_NOTIFICATION = "enableNotification";

	// ツアーごとの進捗ランキングのステージID (DX1, DX2, DX3)
	private static readonly string[] TOUR_STAGE_IDS = {
		PlaygieController.WORLD_TOUR,
		PlaygieController.GALAXY_TOUR,
		PlaygieController.TIMESLIP_TOUR,
	};

	private static ArrayList _friends = null;
	/// <summary>
	/// Slots follow the order of TOUR_STAGE_IDS, and each stays null until that stage's ranking is
	/// read.
	/// </summary>
	private static ArrayList[] _friendsProgress = new ArrayList[TOUR_STAGE_IDS.Length];

	static AppPlaygieManager()
	{
		PlaygieController.asyncLoginCallback += OnLogin;
		PlaygieController.asyncFetchFriendsCallback += OnFetchFriends;
		PlaygieController.asyncFetchRankingStageCallback += OnFetchRankingStage;

		// 手元のフレンド一覧を読む (未ログインなら空). ログイン済みなら進捗を取り直す
		OnFetchFriends();
		if (PlaygieController.isLoggedinMember()) {
			for (int i = 0; i < TOUR_STAGE_IDS.Length; i++) {
				// Only stages for which checkRankingStage returns true are read now; OnLogin then
				// requests all of them again.
				if (PlaygieController.checkRankingStage(TOUR_STAGE_IDS[i])) {
					OnFetchRankingStage(TOUR_STAGE_IDS[i]);
				}
			}
			OnLogin();
		}
	}

	/// <summary>
	/// フレンド一覧 (Binding.cFriend, 未ログインなら空)
	/// </summary>
	public static ArrayList Friends {
		get { return _friends; }
	}

	/// <summary>
	/// ツアー(シリーズ-1)ごとのフレンドの進捗 (Binding.cRanking のリスト, 未取得なら null)
	/// </summary>
	public static ArrayList[] FriendsProgress {
		get { return _friendsProgress; }
	}

	/// <summary>
	/// ローカル通知を出すかどうか
	/// </summary>
	public static bool EnableNotification {
		get { return PlayerPrefs.GetInt(P_ENABLE_NOTIFICATION, 1) == 1; }
	}

	public static void SetEnableNotification(bool enable)
	{
		PlayerPrefs.SetInt(P_ENABLE_NOTIFICATION, enable ? 1 : 0);
		PlayerPrefs.Save();
	}

	// ログインしたらツアーの進捗を取得する
	private static void OnLogin()
	{
		for (int i = 0; i < TOUR_STAGE_IDS.Length; i++) {
			PlaygieController.asyncFetchRankingStage(TOUR_STAGE_IDS[i]);
		}
	}

	private static void OnFetchFriends()
	{
		_friends = PlaygieController.getFriendsList();
	}

	private static void OnFetchRankingStage(string stageId)
	{
		int index = System.Array.IndexOf(TOUR_STAGE_IDS, stageId);
		// Ranking callbacks for stage IDs outside the three tours are ignored.
		if (index < 0) {
			return;
		}
		_friendsProgress[index] = PlaygieController.getRankingStage(stageId);
	}
}
