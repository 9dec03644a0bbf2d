/*
 * Sends the game's HTTP requests to its server and a few external image hosts, using Unity
 * coroutines and the WWW class. Each public ConnectionTo method may first check for a stored user
 * ID and build a form, then starts a private coroutine. The coroutine bumps the shared static
 * counter, polls the request once per frame until it finishes or ten seconds pass, and on success
 * copies the response into PlayerPrefs, Record, Status or a scene object. Several coroutines then
 * call a Status setter whatever the outcome, so that setter reads whichever value was last cached
 * in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using JsonFx.Json;

public class ConnectionManager : MonoBehaviour {
	/// <summary>
	/// Number of coroutines currently between their increment and decrement, shared by every
	/// instance. Each coroutine decrements on all paths, including errors and timeouts, so zero
	/// means no request is pending.
	/// </summary>
	public static int remainConnection = 0;
	
	/// <summary>
	/// Compares against Time.time, which is scaled game time. For example, with t = 3.0 the result
	/// becomes true once Time.time passes 13.0.
	/// </summary>
	private bool IsTimeOut (float t) {
		if (t + 10f < Time.time) {
			return true;
		} else {
			return false;
		}
	}
	
	// MakeID
	public void ConnectionToMakeID() {
		StartCoroutine(MakeID());
	}
	private IEnumerator MakeID() {
		remainConnection++;
		WWWForm form = new WWWForm();
		form.AddField("name", PlayerPrefs.GetString("PlayerName", string.Empty));
		WWW www = new WWW("http://app.racing-game.example/dx/id/", form);
		float t = Time.time;
		while (!www.isDone) {
			// A timeout leaves the loop with isDone still false, so the later isDone checks skip
			// all response handling.
			if (IsTimeOut(t)) break;
			yield return null;
		}
		
		if (www.error == null && www.isDone) {
			// An ID that is already stored and non-empty is kept, so repeated calls cannot replace
			// it.
			if (!PlayerPrefs.HasKey("UserID") || Record.GetUserID().Length == 0) {
				#region ユーザーIDを保存
				// 40文字の英数字の文字列パターン
				Regex re = new Regex("^[0-9A-Za-z]{40}$");

				// Only a response of exactly 40 letters or digits is stored. Anything else leaves
				// the ID empty, and the ID-gated calls below keep returning early.
				if (re.IsMatch(www.text)) {
					// ユーザーIDを保存
					Record.SetUserID(www.text);
				}
				#endregion
			}
		}
		remainConnection--;
	}
	
	// SendName
	public void ConnectionToSendName(string name) {
		// Until MakeID has stored an ID, this request is silently skipped.
		if (Record.GetUserID().Length == 0) {
			return;
		}
		WWWForm form = new WWWForm();
		form.AddField("id", Record.GetUserID());
		form.AddField("name", name);
		StartCoroutine(SendName(form));
	}
	private IEnumerator SendName(WWWForm form) {
		remainConnection++;
		WWW www = new WWW("http://app.racing-game.example/dx/name/", form);
		float t = Time.time;
		while (!www.isDone) {
			if (IsTimeOut(t)) break;
			yield return null;
		}
		remainConnection--;
	}
	
	// SendHiScore
	public void ConnectionToSendHiScore(int score) {
		if (Record.GetUserID().Length == 0) {
			return;
		}
		WWWForm form = new WWWForm();
		form.AddField("id", Record.GetUserID());
		form.AddField("grandprix_id", PlayerPrefs.GetString("CurrentGrandPrixID"));
		form.AddField("score", score);
		// The score goes both as plain text and as the Crypt.Encrypt result of its decimal string;
		// for example, 1234 is encrypted as "1234".
		form.AddField("crypt_score", Crypt.Encrypt(score + string.Empty));
		// The grand prix ID is read now and passed to the coroutine, so the rank is saved under
		// the ID current at send time even if the preference changes before the reply.
		StartCoroutine(SendHiScore(form, PlayerPrefs.GetString("CurrentGrandPrixID")));
	}
	private IEnumerator SendHiScore(WWWForm form, string grandPrixID) {
		remainConnection++;
		WWW www = new WWW("http://app.racing-game.example/dx/score/", form);
		
		float t = Time.time;
		while (!www.isDone) {
			if (IsTimeOut(t)) break;
			yield return null;
		}
		
		if (www.error == null && www.isDone) {
			int r = 0;
			// An integer reply is the rank. With grand prix ID "3" it is stored under
			// "grandprix3", and the pending flag is cleared.
			if (int.TryParse(www.text, out r)) {
				Status.SetRank("grandprix" + grandPrixID, r);
				Status.sendHiScore = false;
			} else {
				// The reply "invalidID" clears the stored ID and requests a new one. sendHiScore
				// stays unchanged, so the score remains marked as pending.
				if (www.text.CompareTo("invalidID") == 0) {
					// 現在保存しているユーザーIDが無効
					// ユーザーIDの再発行
					Record.SetUserID(string.Empty);
					ConnectionToMakeID();
				}
			}
		}
		// Persisted as 1 or 0 on every outcome, including timeouts and errors.
		PlayerPrefs.SetInt("SendHiScore", Status.sendHiScore?1:0);
		
		remainConnection--;
	}
	
	public void ConnectionToGetFaceIcon(string facebookID, string twitterScreenName, string gameObjectName) {
		string url = string.Empty;
		// The check is Length > 1, so a one-character value counts as absent. The first source
		// wins when both are given.
		if (facebookID.Length > 1) {
			url = "http://graph.facebook.com/<facebook_id>/picture".Replace("<facebook_id>", facebookID);
		} else if (twitterScreenName.Length > 1) {
			url = "http://api.twitter.com/1/users/profile_image?screen_name=<screen_name>&size=bigger".Replace("<screen_name>", twitterScreenName);
		} else {
			return;
		}
		StartCoroutine(GetFaceIcon(url, gameObjectName));
	}
	private IEnumerator GetFaceIcon(string url, string gameObjectName) {
		remainConnection++;
		WWW www = new WWW(url);
		
		float t = Time.time;
		while (!www.isDone) {
			if (IsTimeOut(t)) break;
			yield return null;
		}
		
		// The target object is looked up again after the download. If it no longer exists, the
		// texture is discarded.
		if (www.error == null && www.isDone && GameObject.Find(gameObjectName) != null) {
			Material mat = Resources.Load("Textures/Rankings/MaterialRankingFaceIcon") as Material;
			mat.mainTexture = www.texture;
			GameObject.Find(gameObjectName).renderer.material = mat;
		}
		
		remainConnection--;
	}
	
	// GetInsentiveTicket
	public void ConnectionToGetInsentiveTicket() {
		StartCoroutine(GetInsentiveTicket());
	}
	private IEnumerator GetInsentiveTicket() {
		remainConnection++;
		WWW www = new WWW("http://app.racing-game.example/dx/insentive/");
		
		float t = Time.time;
		while (!www.isDone) {
			if (IsTimeOut(t)) break;
			yield return null;
		}
		
		if (www.error == null && www.isDone) {
			string gotInsentivesNum = www.text;
			int insentivesNum = 0;
			// Only a positive integer reply opens the dialog and grants tickets. "0", negative
			// values or non-numeric text do nothing.
			if (int.TryParse(gotInsentivesNum, out insentivesNum) && int.Parse(gotInsentivesNum) > 0) {
				GameObject dialog = Instantiate(Resources.Load("Prefabs/Dialogs/SuperTurboTrialDialog") as GameObject) as GameObject;
				// The dialog shows the raw reply string, not the parsed number.
				dialog.transform.FindChild("NumberOfTrial").gameObject.GetComponent<GOString>().str = gotInsentivesNum;
				Status.GainSpecialTickets(insentivesNum);
				// goSpecialTurboTrialDialog
				AnalyticsLogs.TrackPageView(AnalyticsLogs.LOGS_GOTTRIAL, true);
			}
		}
		
		remainConnection--;
	}
	
	// SendLogs
	public void ConnectionToSendLogs() {
		if (Record.GetUserID().Length == 0) {
			return;
		}
		StartCoroutine(SendLogs());
	}
	private IEnumerator SendLogs() {
		remainConnection++;
		WWWForm form = new WWWForm();
		form.AddField("id", Record.GetUserID());
		form.AddField("logs", LogRecord.GetLogRecords());
		WWW www = new WWW("http://app.racing-game.example/dx/record/", form);
		
		float t = Time.time;
		while (!www.isDone) {
			if (IsTimeOut(t)) break;
			yield return null;
		}
		
		remainConnection--;
	}
	
	// GetWorldTourData
	public void ConnectionToGetWorldTourData() {
		StartCoroutine(GetWorldTourData());
	}
	private IEnumerator GetWorldTourData() {
		remainConnection++;
		WWW www = new WWW("http://app.racing-game.example/dx/worldtourdataver2/");
		
		float t = Time.time;
		while (!www.isDone) {
			if (IsTimeOut(t)) break;
			yield return null;
		}
		
		if (www.error == null && www.isDone) {
			PlayerPrefs.SetString("WorldTourData", www.text);
		}
		// Runs even after a failed or timed-out request, so Status uses whatever data was cached
		// earlier.
		Status.SetWorldTourData();
		
		remainConnection--;
	}
	
	// GetGrandPrixData
	public void ConnectionToGetGrandPrixData() {
		StartCoroutine(GetGrandPrixData());
		// Both coroutines run side by side and finish in either order; the counter rises by two.
		StartCoroutine(GetFriendBattleData());
	}
	private IEnumerator GetGrandPrixData() {
		remainConnection++;
		WWW www = new WWW("http://app.racing-game.example/dx/grandprixdataver2/");
		
		float t = Time.time;
		while (!www.isDone) {
			if (IsTimeOut(t)) break;
			yield return null;
		}
		
		if (www.error == null && www.isDone) {
			PlayerPrefs.SetString("GrandPrixData", www.text);
		}
		Status.SetGrandPrixData();
		
		remainConnection--;
	}
	
	// GetFriendBattleData
	private IEnumerator GetFriendBattleData() {
		remainConnection++;
		WWW www = new WWW("http://app.racing-game.example/dx/friendbattledataver1/");
		
		float t = Time.time;
		while (!www.isDone) {
			if (IsTimeOut(t)) break;
			yield return null;
		}
		
		if (www.error == null && www.isDone) {
			PlayerPrefs.SetString("FriendBattleData", www.text);
		}
		Status.SetFriendBattleData();
		
		remainConnection--;
	}
	
	// GetRankingList
	public void ConnectionToGetRankingList() {
		StartCoroutine(GetRankingList());
	}
	private IEnumerator GetRankingList() {
		// Requires an object named "SceneRanking" with a RankingManager.
		RankingManager rankingManager = GameObject.Find("SceneRanking").GetComponent<RankingManager>();
		// In friend mode the coroutine ends immediately: no request is made and the counter is
		// untouched.
		if (rankingManager.nowRankingMode == RankingManager.RANKING_MODE.FRIEND) {
		} else {
			remainConnection++;
			string url = "http://app.racing-game.example/dx/ranking/global/";
			string modeStr = "World";

			WWWForm form = new WWWForm ();
			form.AddField ("id", PlayerPrefs.GetString ("UserID"));
			form.AddField("grandprix_id", Status.selectedGrandPrixID + string.Empty);

			// The user ID is sent both in the query string and in the form.
			WWW www = new WWW (url + "?id=" + PlayerPrefs.GetString ("UserID"), form);
			
			float t = Time.time;
			while (!www.isDone) {
				if (IsTimeOut(t)) break;
				yield return null;
			}
			
			if (www.error == null && www.isDone) {
				// Cached per grand prix; for example, selectedGrandPrixID 5 gives
				// "NetworkWorldRanking_5". The list refreshes only if a RankingList with
				// NetworkRankingList is present.
				PlayerPrefs.SetString("Network" + modeStr + "Ranking_" + Status.selectedGrandPrixID, www.text);
				if (GameObject.Find("RankingList") != null && GameObject.Find("RankingList").GetComponent<NetworkRankingList>() != null) {
					GameObject.Find("RankingList").GetComponent<NetworkRankingList>().SetRankingList();
				}
			}
			
			remainConnection--;
		}
	}
	
	// GetInformation
	public void ConnectionToGetInformation() {
		StartCoroutine(GetInformation());
	}
	private IEnumerator GetInformation() {
		remainConnection++;
		// The last stored information ID is sent, and it is replaced by the one in the reply.
		string infoID = PlayerPrefs.GetString("InformationID");
		WWWForm form = new WWWForm();
		form.AddField("info_id", infoID);
		// The lite build adds a query flag to the same endpoint.
		WWW www = new WWW("http://app.racing-game.example/dx/information/" + (Property.DX_LITE?"?lite=on":string.Empty), form);
		
		float t = Time.time;
		while (!www.isDone) {
			if (IsTimeOut(t)) break;
			yield return null;
		}
		// An empty body is ignored. Otherwise it is parsed as a JSON object of string values, and
		// every key read below must be present.
		if (www.error == null && www.isDone && www.text.Length > 0) {
			var info = JsonReader.Deserialize<Dictionary<string,string>>(www.text);
			// The language comes from the Android default Locale's three-letter code: "jpn" gives
			// Japanese, "zho" gives Chinese, and anything else gives English.
			AndroidJavaClass localeClass = new AndroidJavaClass("java/util/Locale");
			AndroidJavaObject defaultLocale = localeClass.CallStatic<AndroidJavaObject>("getDefault");
			string jlang = defaultLocale.Call<string>("getISO3Language");
			string sysLang = "English";
			if (jlang == "jpn") {
				sysLang = "Japanese";
			} else if (jlang == "zho") {
				sysLang = "Chinese";
			}
			
			PlayerPrefs.SetString("InformationID", info["info_id"]);
			// textジャパンはjaデフォは英語を表示する
			if (sysLang == "Chinese") {
				Status.information = info["info_text_Chinese"];
			} else if (sysLang == "Japanese") {
				Status.information = info["info_text"];
			} else {
				Status.information = info["info_text_English"];
			}
			// アップデートボタン必要かどうか
			Status.informationMarketButton = (info["update_flag"].CompareTo("1") == 0);
		}
		
		remainConnection--;
	}
	
	// SendLoginStatus
	public void ConnectionToGetLoginStatus(string gameObjectName, string sns) {
		if (Record.GetUserID().Length == 0) {
			return;
		}
		StartCoroutine(GetLoginStatus(gameObjectName, sns));
	}
	/// <summary>
	/// The result is stored in Status.login under gameObjectName, so each caller's object gets its
	/// own entry.
	/// </summary>
	private IEnumerator GetLoginStatus(string gameObjectName, string sns) {
		remainConnection++;
		WWWForm form = new WWWForm();
		form.AddField("id", Record.GetUserID());
		string url = "http://app.racing-game.example/dx/login/<sns>/status/".Replace("<sns>", sns);
		
		WWW www = new WWW(url, form);
		
		float t = Time.time;
		while (!www.isDone) {
			if (IsTimeOut(t)) break;
			yield return null;
		}
		
		if (www.error == null && www.isDone) {
			// Only the exact reply "login" counts as logged in.
			if (www.text.CompareTo("login") == 0) {
				// サーバー上でもログインしている
				Status.login[gameObjectName] = true;
			} else {
				// サーバー上はログインしていない
				Status.login[gameObjectName] = false;
			}
		} else {
			// サーバーで取得できない場合はログインしていないものとする
			Status.login[gameObjectName] = false;
		}
		
		remainConnection--;
	}
	
	// GetHouseAd
	public void ConnectionToGetHouseAd() {
		StartCoroutine(GetHouseAd());
	}
	private IEnumerator GetHouseAd() {
		remainConnection++;
		WWW www = new WWW("http://app.racing-game.example/dx/housead/");
		
		float t = Time.time;
		while (!www.isDone) {
			if (IsTimeOut(t)) break;
			yield return null;
		}
		
		// Two steps: the first reply is a jump URL, and the banner image is requested only if that
		// URL is non-empty.
		string jumpURL = string.Empty;
		if (www.error == null && www.isDone) {
			jumpURL = www.text;
		}
		
		if (jumpURL.Length > 0) {
			WWW www2 = new WWW("http://app.racing-game.example/dx/housead/?mode=banner");
			
			// The timeout start is reset, so the banner request gets its own ten seconds.
			t = Time.time;
			while (!www2.isDone) {
				if (IsTimeOut(t)) break;
				yield return null;
			}
			
			// The banner is kept only if its size matches HouseAd's constants exactly; otherwise
			// HouseAd receives nothing.
			if (www2.error == null && www2.isDone && www2.texture != null && www2.texture.width == HouseAd.BANNER_WIDTH && www2.texture.height == HouseAd.BANNER_HEIGHT) {
				HouseAd.SetData(jumpURL, www2.texture);
			}
		}
		
		remainConnection--;
	}
	
	// GetInterstitialAdTimes;
	public void ConnectionToGetInterstitialAdTimes() {
		StartCoroutine(GetInterstitialAdTimes());
	}
	private IEnumerator GetInterstitialAdTimes() {
		remainConnection++;
		string timesUrl = "http://app.racing-game.example/dx/interstitialad/";
		// The platform flag chooses the endpoint, and both replies are cached under the same key.
		if (Property.DX_IOS_FREE) {
			timesUrl = "http://app.racing-game.example/dx/interstitialadios/";
		}
		WWW www = new WWW(timesUrl);
		
		float t = Time.time;
		while (!www.isDone) {
			if (IsTimeOut(t)) break;
			yield return null;
		}
		
		if (www.error == null && www.isDone) {
			PlayerPrefs.SetString("InterstitialAdTimes", www.text);
		}
		Status.SetIntertitialAdTimes();
		
		remainConnection--;
	}
	
	// 起動時毎にDXAPNSToken(device独自のID)をサーバーに送信しておく
	public void ConnectionToSendApnsToken(string token) {
		// An empty token sends nothing.
		if (token.Length == 0) {
			return;
		}
		WWWForm form = new WWWForm();
		form.AddField("id", token);
		StartCoroutine(SendApnsToken(form));
	}
	private IEnumerator SendApnsToken(WWWForm form) {
		remainConnection++;
		WWW www = new WWW("http://app.racing-game.example/dx/apns/register/", form);
		float t = Time.time;
		while (!www.isDone) {
			if (IsTimeOut(t)) break;
			yield return null;
		}
		
		// Marked as sent whether the request succeeded, failed or timed out.
		Status.setApnsTokenSend();
		
		remainConnection--;
	}
	
	// ひかきんさん専用インフォメーション表示
	public void ConnectionToGetInformationHikakin() {
		StartCoroutine(GetInformationHikakin());
	}
	private IEnumerator GetInformationHikakin() {
		remainConnection++;
		string infoID = PlayerPrefs.GetString("InformationID");
		WWWForm form = new WWWForm();
		form.AddField("info_id", infoID);
		// Same flow as GetInformation, but with the user ID in the query string. The information
		// ID is saved before the locale lookup, and both values are printed to the log.
		WWW www = new WWW("http://app.racing-game.example/dx/information/?hikakin="+PlayerPrefs.GetString("UserID"), form);
		
		float t = Time.time;
		while (!www.isDone) {
			if (IsTimeOut(t)) break;
			yield return null;
		}
		if (www.error == null && www.isDone && www.text.Length > 0) {
			var info = JsonReader.Deserialize<Dictionary<string,string>>(www.text);
			print("info_id="+info["info_id"]);
			print("info_text="+info["info_text"]);
			
			PlayerPrefs.SetString("InformationID", info["info_id"]);
			AndroidJavaClass localeClass = new AndroidJavaClass("java/util/Locale");
			AndroidJavaObject defaultLocale = localeClass.CallStatic<AndroidJavaObject>("getDefault");
			string jlang = defaultLocale.Call<string>("getISO3Language");
			string sysLang = "English";
			if (jlang == "jpn") {
				sysLang = "Japanese";
			} else if (jlang == "zho") {
				sysLang = "Chinese";
			}
			// textジャパンはjaデフォは英語を表示する
			if (sysLang == "Chinese") {
				Status.information = info["info_text_Chinese"];
			} else if (sysLang == "Japanese") {
				Status.information = info["info_text"];
			} else {
				Status.information = info["info_text_English"];
			}
			// アップデートボタン必要かどうか
			Status.informationMarketButton = (info["update_flag"].CompareTo("1") == 0);
		}
		
		remainConnection--;
	}
	
	// GetStageUnlockItemData
	public void ConnectionToGetStageUnlockItemData() {
		StartCoroutine(GetStageUnlockItemData());
	}
	private IEnumerator GetStageUnlockItemData() {
		remainConnection++;
		string timesUrl = "http://app.racing-game.example/dx/stageunlockitem/";
		WWW www = new WWW(timesUrl);
		
		float t = Time.time;
		while (!www.isDone) {
			if (IsTimeOut(t)) break;
			yield return null;
		}
		
		if (www.error == null && www.isDone) {
			// The reply is parsed as a JSON object of integers, and the "stageunlock" entry is
			// copied to Status.
			var info = JsonReader.Deserialize<Dictionary<string,int>>(www.text);
			Status.showStageUnlock = info["stageunlock"];
		}

		remainConnection--;
	}
}
