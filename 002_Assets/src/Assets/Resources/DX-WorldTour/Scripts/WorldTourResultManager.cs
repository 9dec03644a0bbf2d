/*
 * Builds the world tour result screen in Awake from the city type, city ID and stage held in
 * PlayerPrefs. It reports the clear score, sets the stage label, counts medals from the
 * GameManager flag bits, stamps and saves any medal gain, and reports achievements. It then gives
 * the NextStage object key and value pairs that name the same PlayerPrefs keys, or removes that
 * object when nothing unlocks. Last, it stores the tweet parameters in PlayerPrefs, once as a
 * query string and once as JSON.
 */
using UnityEngine;
using System.Collections.Generic;
using Binding;

public class WorldTourResultManager : MonoBehaviour
{
	private string tweetParam;
	
	private void Awake ()
	{
		string cityType = PlayerPrefs.GetString ("CurrentCityType");
		string cityID = PlayerPrefs.GetString ("CurrentCityID");
		string stageID = PlayerPrefs.GetString ("CurrentStage");
		
		string stageName = "Stage " + cityID + " - " + stageID;
		
		if (cityType.CompareTo ("City") == 0 && PlaygieController.hasRegistered ()) {
			// For example, city 3 and stage 2 give stage number 32.
			int stageNo = int.Parse (cityID) * 10 + int.Parse (stageID);
			PlaygieController.asyncSendScoreWithStage (stageNo, PlaygieController.WORLD_TOUR, "clear tour");
		}
		
		if (cityType.CompareTo ("City") != 0) {
			// エキストラで、4ステージ目ならレトロステージ用の文字列にします
			if ((cityType.CompareTo ("Extra") == 0) && (cityID.CompareTo ("4") == 0)) {
				stageName = "RetroStage 1 - " + stageID;
			} else {
				// Here the type is put in front of the label, so "Extra" with city 2 and stage 1
				// gives "ExtraStage 2 - 1".
				stageName = cityType + stageName;
			}
		} else if (Property.DX_LITE) {
			stageName = "Stage " + cityID;
		}
		
		GameObject.Find ("StageName").GetComponent<GOString> ().str = stageName;
		
		// Bits 0 to 2 each mark one medal, so flags 5 (binary 101) count as 2.
		int medalFlags = ((GameManager)FindObjectOfType (typeof(GameManager))).GetMedalFlag ();
		int newMedalNum = 0;
		
		for (int i = 0; i < 3; i++) {
			if (((medalFlags >> i) & 1) == 1) {
				newMedalNum += 1;
			}
		}
		
		// PlayerPrefs.GetInt returns 0 for a missing key, so a first clear with any medal counts
		// as a gain.
		int oldMedalNum = PlayerPrefs.GetInt (cityType + "_" + cityID + "_" + stageID + "_medal");
		int deltaMedal = newMedalNum - oldMedalNum;
		// Only a gain overwrites the stored count, so a worse run never lowers the best.
		if (deltaMedal > 0) {
			GameObject stamp = Instantiate (Resources.Load ("Prefabs/Results/Stamp") as GameObject) as GameObject;
			stamp.transform.parent = this.gameObject.transform;
			stamp.name = "Stamp";
			
			PlayerPrefs.SetInt (cityType + "_" + cityID + "_" + stageID + "_medal", newMedalNum);
			Record.UnlockExtraStage ();
		}
		// With 1 medal, GotMedal2 and GotMedal3 are hidden.
		for (int i = 1; i <= 3; i++) {
			if (i > newMedalNum) {
				GameObject.Find ("GotMedal" + i).renderer.enabled = false;
			}
		}
		
		Achievement.ReportGotThreeMedals (newMedalNum);
		Achievement.ReportStageFinished (cityType, int.Parse (cityID), int.Parse (stageID));
		Achievement.ReportStageCompleted (cityType, int.Parse (cityID), int.Parse (stageID));
		
		Dictionary<string, int> nextStage = Record.UnlockNextStage ();
		
		// A null result means no next stage was unlocked, so the NextStage button is removed.
		if (nextStage == null) {
			Debug.Log ("WorldTourResultManager Awake() 3 3");
			GameObject nextStageObject = GameObject.Find ("NextStage");
			if (nextStageObject != null) {
				Destroy (nextStageObject);
			}
		} else {
			Debug.Log ("WorldTourResultManager Awake() 3 4");
			// Two components on NextStage carry the next city and stage under the keys read at the
			// top of Awake.
			SaveCurrentStatusAction cityAction = GameObject.Find ("NextStage").AddComponent ("SaveCurrentStatusAction") as SaveCurrentStatusAction;
			cityAction.key = "CurrentCityID";
			cityAction.val = nextStage ["CityID"].ToString ();
						
			SaveCurrentStatusAction stageAction = GameObject.Find ("NextStage").AddComponent ("SaveCurrentStatusAction") as SaveCurrentStatusAction;
			stageAction.key = "CurrentStage";
			stageAction.val = nextStage ["StageID"].ToString ();
		}
		
		if (Status.GetBonusTicket01 (cityType, cityID, stageID) && !Status.isSuperTurbo) {
			GameObject trial = Instantiate (Resources.Load ("Prefabs/Dialogs/SuperTurboTrialDialog") as GameObject) as GameObject;
			(trial.transform.FindChild ("NumberOfTrial").GetComponent<GOString> ()).str = "1";
			
			AnalyticsLogs.TrackPageView (AnalyticsLogs.LOGS_GOTTRIAL, true);
		}
		
		if (Property.DX_LITE && cityID.CompareTo ("5") == 0) {
			Instantiate (Resources.Load ("Prefabs/LITE/LiteToFullVersion") as GameObject);
		}
	
		WorldTourData worldTourData = Status.GetWorldTourData (cityType, int.Parse (cityID));
		// The tweet name is the tour name plus the stage; the Lite build uses the tour ID, and the
		// retro stage overrides both.
		string name = worldTourData.name + "-" + stageID;
		if (Property.DX_LITE) {
			name = "LITE-" + worldTourData.worldTourID;
		}
		
		if ((cityType.CompareTo ("Extra") == 0) && (cityID.CompareTo ("4") == 0)) {
			name = "RetroStage-" + stageID;
		}
		
		// The same name is stored URL-escaped here and raw in the JSON below, and length and
		// bestscore are always 0 for world tour.
		PlayerPrefs.SetString ("TweetParam", "type=1&name=" + WWW.EscapeURL (name) + "&length=0&bestscore=0");
		
		Dictionary<string, string> map = new Dictionary<string, string> ();
		map ["type"] = "TweetWorldTour";
		map ["name"] = name;
		map ["length"] = "0";
		map ["bestscore"] = "0";
		string d = JsonFx.Json.JsonWriter.Serialize (map);
		PlayerPrefs.SetString ("TweetParamJson", d);
	}
}
