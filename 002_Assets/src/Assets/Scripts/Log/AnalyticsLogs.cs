/*
 * Stores the current screen path in lastPage and, when dispatch is true, sends it to Google
 * Analytics as a PageView event labelled with the running platform and value 1. The ranking and
 * stage-select helpers only build a path and delegate to TrackPageView, so lastPage is updated
 * even when nothing is sent.
 */
using UnityEngine;

/// <summary>
/// 旧版のアクセス解析。画面表示・ランキング・ステージ選択の記録を Google Analytics のイベントとして送る
/// </summary>
public class AnalyticsLogs {
	public const string LOGS_TITLE = "/title";
	public const string LOGS_MODESELECT = "/modeselect";
	public const string LOGS_WORLDTOUR = "/worldtour";
	public const string LOGS_STAGESELECT_EXTRA = "/worldtour/stageselect/extra";
	public const string LOGS_GRANDPRIX = "/grandprix";
	public const string LOGS_FRIENDBATTLE = "/friendbattle";
	public const string LOGS_SPECIAL = "/special";
	public const string LOGS_SETTING = "/setting";
	public const string LOGS_CREDIT = "/credit";
	public const string LOGS_REGISTER = "/register";
	public const string LOGS_RANKING_PERSONAL = "/ranking/personal";
	public const string LOGS_RANKING_FRIEND = "/ranking/friend";
	public const string LOGS_RANKING_GLOBAL = "/ranking/global";
	public const string LOGS_HINT = "/hint";
	public const string LOGS_YOUTUBE = "/youtube";
	public const string LOGS_GOTTRIAL = "/gottrial";
	public const string LOGS_SUPERTURBO = "/payment/superturbo";
	public const string LOGS_STAGEUNLOCK = "/payment/stageunlock";
	public const string LOGS_CAPSULESTAGE = "/payment/capsulestage";
	
	/// <summary>最後に記録した画面</summary>
	public static string lastPage = string.Empty;
	
	public static void TrackPageView(string page, bool dispatch) {
		lastPage = page;
		if (dispatch) {
			GoogleAnalyticsUtils.SendEvent("PageView", page, Application.platform.ToString(), 1);
		}
	}
	
	public static void TrackRanking(string page, int grandPrixID, bool dispatch) {
		// Appends the grand prix ID as a path segment, e.g. /ranking/global with ID 3 becomes
		// /ranking/global/3.
		TrackPageView(page + "/" + grandPrixID, dispatch);
	}
	
	public static void TrackStageSelect(int cityID, bool dispatch) {
		// City ID 2 gives /worldtour/stageselect/2.
		TrackPageView("/worldtour/stageselect/" + cityID, dispatch);
	}
}
