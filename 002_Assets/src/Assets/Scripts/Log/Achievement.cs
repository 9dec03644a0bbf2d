/*
 * Keeps each achievement's progress in PlayerPrefs under the prefix plus the achievement name,
 * then reports it to Unity's Social API. Counters go through Add, which adds to the stored value
 * and always reports. Records go through Max, which stores and reports only when the new value is
 * strictly higher. The public Report methods choose the name and the helper to use.
 */
using UnityEngine;

/// <summary>
/// 旧版の実績。進み具合を PlayerPrefs（"Achievement_<名前>"）に記録し、Social に報告する
/// </summary>
public class Achievement {
	private const string PREFIX = "Achievement_";
	
	private static void Report(string name, int value) {
		// The callback ignores the result, so a failed report changes nothing locally; the value
		// was already written before this call.
		Social.ReportProgress(name, value, delegate(bool success) {});
	}
	
	// 記録を加算して報告
	private static void Add(string name, int count) {
		int value = PlayerPrefs.GetInt(PREFIX + name, 0) + count;
		PlayerPrefs.SetInt(PREFIX + name, value);
		Report(name, value);
	}
	
	// 最大値を更新したら報告
	private static void Max(string name, int value) {
		// Equal or lower values are neither stored nor reported, e.g. stored 5 and new value 5
		// does nothing.
		if (value > PlayerPrefs.GetInt(PREFIX + name, 0)) {
			PlayerPrefs.SetInt(PREFIX + name, value);
			Report(name, value);
		}
	}
	
	public static void ReportJumpCount(bool propeller, int count) {
		Max(propeller ? "PropellerJumpCount" : "JumpCount", count);
	}
	
	public static void ReportNumberOfJumps() {
		// The count comes from the unprefixed key "NumberOfJump". When that key is missing it
		// reads as 0, which never exceeds the stored value.
		Max("NumberOfJumps", PlayerPrefs.GetInt("NumberOfJump"));
	}
	
	public static void ReportTotalPlayedCount() {
		Add("TotalPlayedCount", 1);
	}
	
	public static void ReportMedals() {
		Max("Medals", Status.GetTotalMedals());
	}
	
	public static void ReportGotThreeMedals(int medals) {
		if (medals >= 3) {
			Add("GotThreeMedals", 1);
		}
	}
	
	public static void ReportStageFinished(string type, int cityID, int stageID) {
		// The stage ID acts as a high-water mark per type and city, e.g. type "a", city 2 and
		// stage 4 raise StageFinished_a_2 to at least 4.
		Max("StageFinished_" + type + "_" + cityID, stageID);
	}
	
	public static void ReportStageCompleted(string type, int cityID, int stageID) {
		// The medal count is read from an unprefixed key that this class never writes; only stages
		// with 3 or more medals raise the completed mark.
		int medals = PlayerPrefs.GetInt(type + "_" + cityID + "_" + stageID + "_medal", 0);
		if (medals >= 3) {
			Max("StageCompleted_" + type + "_" + cityID, stageID);
		}
	}
	
	public static void ReportGrandPrixScore(int score) {
		Max("GrandPrixScore", score);
	}
	
	public static void ReportWonRival(int count) {
		Add("WonRival", count);
	}
	
	public static void ReportLoseRival(int count) {
		Add("LoseRival", count);
	}
	
	public static void ReportEndGliderItem(int score) {
		// The this-play score is always overwritten, while the best score changes only through
		// Max.
		PlayerPrefs.SetInt(PREFIX + "GliderItemScoreThisPlay", score);
		Max("GliderItemScore", score);
	}
	
	public static void ReportEndRocketItem(int score) {
		PlayerPrefs.SetInt(PREFIX + "RocketItemScoreThisPlay", score);
		Max("RocketItemScore", score);
	}
	
	public static void ResetGliderItemScore() {
		PlayerPrefs.SetInt(PREFIX + "GliderItemScoreThisPlay", 0);
	}
	
	public static void ResetRocketItemScore() {
		PlayerPrefs.SetInt(PREFIX + "RocketItemScoreThisPlay", 0);
	}
}
