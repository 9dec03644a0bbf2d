/*
 * Builds page paths from MainGame's current series, stage and course numbers, and turns screens
 * and events into prefixed log lines. Each public event helper fills SendEvent's category, action,
 * label and value fields. Initialize logs only on its first call.
 */
using UnityEngine;

/// <summary>
/// Google Analytics への画面とイベントの記録。
/// 送り先のホストはここでは持たないので、記録を Debug.Log に出すだけで何も送らない。
/// </summary>
public class SeltabexGoogleAnalytics
{
	private const string LOG_PREFIX = "[GoogleAnalytics] ";

	private static bool _isInitialized = false;

	public static void Initialize()
	{
		if (_isInitialized)
		{
			return;
		}
		_isInitialized = true;
		Debug.Log(LOG_PREFIX + "Initialize");
	}

	/// <summary>
	/// 現在のツアーの URI (/dx{シリーズ})
	/// </summary>
	public static string getMapUri()
	{
		return "/dx" + MainGame.series;
	}

	/// <summary>
	/// 現在のコースの URI (/dx{シリーズ}/{ステージ}/{コース})
	/// </summary>
	public static string getMapCourseStageUri()
	{
		// For series 2, stage 5 and course 1, this yields /dx2/5/1.
		return getMapUri() + "/" + MainGame.stageNo + "/" + MainGame.courseNo;
	}

	public static void SendScreen(string screenName)
	{
		Debug.Log(LOG_PREFIX + "Screen: " + screenName);
	}

	public static void sendEvent_BuyItem(string itemId, string uri, int count)
	{
		SendEvent("BuyItem", itemId, uri, count);
	}

	public static void sendEvent_UseItem(string itemId, string uri, float count)
	{
		// The cast truncates the float toward zero, so a count of 2.9 is logged as 2.
		SendEvent("UseItem", itemId, uri, (long)count);
	}

	public static void sendEvent_DataDowonload_Success(string uri, long seconds)
	{
		SendEvent("DataDownload", "Success", uri, seconds);
	}

	public static void sendEvent_DataDowonload_Miss(string uri, long seconds)
	{
		SendEvent("DataDownload", "Miss", uri, seconds);
	}

	public static void sendEvent_PlayTour_Retire(string uri)
	{
		SendEvent("PlayTour", "Retire", uri, 1);
	}

	public static void sendEvent_SNS_Share(string snsName, string uri)
	{
		// The network name goes into the action, so sharing to a network passed as X is logged as
		// Share_X.
		SendEvent("SNS", "Share_" + snsName, uri, 1);
	}

	private static void SendEvent(string category, string action, string label, long value)
	{
		Debug.Log(LOG_PREFIX + "Event: " + category + " / " + action + " / " + label + " / " + value);
	}
}
