/*
 * Wraps Unity's Social API around one leaderboard and a set of achievements that are unlocked all
 * at once. Auth has to run first. ReportScore and ReportAchievementScore drop a report without
 * queuing it while the local user is not authenticated. Every outcome, whether authentication or
 * reporting, is only written to the log.
 */
using UnityEngine;

public class AchievementManager {

	// Leaderboard
	private const string LEARDER_BOARD_ID = "LEADERBOARD_ID_PLACEHOLDER";

	//Achievements
	public static string PLAY_WORLD_TOUR = "ACHIEVEMENT_ID_WORLD_TOUR_PLACEHOLDER";
	public static string PLAY_WORLD_TOUR_2 = "ACHIEVEMENT_ID_WORLD_TOUR_2_PLACEHOLDER";	// ワールドツアー2クリア
	public static string PLAY_WORLD_TOUR_EXTRA = "ACHIEVEMENT_ID_WORLD_TOUR_EXTRA_PLACEHOLDER";	// ワールドツアーエクストラクリア
	public static string PLAY_GALAXY_TOUR = "ACHIEVEMENT_ID_GALAXY_TOUR_PLACEHOLDER";		// ギャラクシーツアークリア
	public static string PLAY_GALAXY_TOUR_EXTRA = "ACHIEVEMENT_ID_GALAXY_TOUR_EXTRA_PLACEHOLDER";	// ギャラクシーツアーエクストラクリアー
	public static string PLAY_TIMESLIP_TOUR = "ACHIEVEMENT_ID_TIMESLIP_TOUR_PLACEHOLDER";		// タイムスリップツアークリアー
	public static string PLAY_TIMESLIP_TOUR_EXTRA = "ACHIEVEMENT_ID_TIMESLIP_TOUR_EXTRA_PLACEHOLDER";	// タイムスリップツアーエクストラクリアー
	public static string PLAY_GRANDPRIX = "ACHIEVEMENT_ID_GRANDPRIX_PLACEHOLDER";				// グランプリ戦クリアー
	public static string PLAY_GRANDPRIX_5000 = "ACHIEVEMENT_ID_GRANDPRIX_5000_PLACEHOLDER";		// グランプリ戦5000コインクリアー
	public static string PLAY_GRANDPRIX_7000 = "ACHIEVEMENT_ID_GRANDPRIX_7000_PLACEHOLDER";		// グランプリ戦7000コインクリアー
	public static string PLAY_GRANDPRIX_10000 = "ACHIEVEMENT_ID_GRANDPRIX_10000_PLACEHOLDER";		// グランプリ戦10000コインクリアー

	/// <summary>
	/// Authentication runs asynchronously. This returns at once and ProcessAuthentication gets the
	/// result later, so a report sent straight after this call can still be dropped.
	/// </summary>
	public static void Auth () {
		// 認証処理
		Social.localUser.Authenticate( ProcessAuthentication );
	}

	// 認証終了時に呼び出される処理
	static void ProcessAuthentication ( bool success ) {
		if ( success ) {
			Debug.Log( "Authenticated, checking achievements" );
		}
		else {
			Debug.Log( "Failed to authenticate" );
		}
	}

	// リーダーボードの表示
	public static void ShowLeaderboardUI () {
		Social.ShowLeaderboardUI();
	}

	// アチーブメントの表示
	public static void ShowAchievementUI () {
		Social.ShowAchievementsUI();
	}

	// リーダーボードへのスコア報告 
	public static void ReportScore ( int score ) {
		// 認証に成功していない場合何もしない
		if (!Social.localUser.authenticated) {
			return;
		}
		// Every score goes to the single leaderboard ID. The callback only logs the result, so a
		// failed report is not retried.
		Social.ReportScore( score, LEARDER_BOARD_ID, 
                           ( success ) => {
			Debug.Log( success ? "スコア報告は成功しました" : "スコア報告は失敗しました");
		});
	}

	// アチーブメントへのスコア報告 
	public static void ReportAchievementScore ( string achievementID ) {
		// 認証に成功していない場合何もしない
		if (!Social.localUser.authenticated) {
			return;
		}
		// Progress 100.0 marks the achievement as fully complete. There is no partial progress, so
		// each call is an unlock for the given ID.
		Social.ReportProgress( achievementID, 100.0D,
                              ( success ) => {
			Debug.Log( success ? "アチーブメント報告は成功しました" : "アチーブメント報告は失敗しました");
		});
	}
}
