/*
 * Keeps running play statistics in PlayerPrefs and packs them into one JSON string. The static
 * helpers add to stored counters and totals, or overwrite the last-stage strings, as play events
 * happen. GetLogRecords then reads every key back into a PlayLogs object together with device, OS,
 * language, country and version, and serializes it with JsonFx.
 */
using UnityEngine;
using System;
using JsonFx.Json;

/// <summary>
/// Plain data shape whose public fields become the JSON keys written by GetLogRecords.
/// </summary>
public class PlayLogs
{
    public string device;
    public string os;
    public string language;
    public string country;
    public string lastPlayDateTime;
    public string version;
    public int totalMedal;
    public int numberOfPlayedWorldTour;
    public int numberOfPlayedGrandPrix;
    public int numberOfPlayedFriendBattle;
    public int numberOfJump;
    public int numberOfFailed;
    public int totalWorldTourRanLength;
    public int totalGrandPrixRanLength;
    public int totalFriendBattleLength;
    public string totalPlayedTime;
    public string lastWorldTour;
    public string lastExtraStage;
}
public class LogRecord : MonoBehaviour {
    public static int jumpCounter = 0;
    /// <summary>
    /// Play time gathered since the last RecordTotalPlayedTime call.
    /// </summary>
    public static float playTime;

    private static void RecordPlayInfo(string key, int count)
    {
        // A missing key reads as 0, so the first call stores just count.
        int num = PlayerPrefs.GetInt(key);
        PlayerPrefs.SetInt(key, num + count);
    }
    public static void CountUpPlayedWorldTour()
    {
        RecordPlayInfo("NumberOfPlayedWorldTour", 1);
    }
    public static void GainNumberOfJump()
    {
        // Adds the current jumpCounter value to the stored total.
        RecordPlayInfo("NumberOfJump", jumpCounter);
    }
    public static void GainWorldTourRanLength(int length)
    {
        RecordPlayInfo("WorldTourRanLength", length);
    }
    public static void GainGrandPrixRanLength(int length)
    {
        RecordPlayInfo("GrandPrixRanLength", length);
    }
    public static void GainFriendBattleRanLength(int length)
    {
        RecordPlayInfo("FriendBattleRanLength", length);
    }
    public static void CountUpPlayedGrandPrix()
    {
        RecordPlayInfo("NumberOfPlayedGrandPrix", 1);
    }
    public static void CountUpPlayedFriendBattle()
    {
        RecordPlayInfo("NumberOfPlayedFriendBattle", 1);
    }
    public static void CountUpFailed()
    {
        RecordPlayInfo("NumberOfFailed", 1);
    }
    public static void RecordLastStage(string type, int worldID, int stageID)
    {
        // Saves "worldID-stageID", for example 2 and 5 give "2-5". Types other than "City" and
        // "Extra" record nothing.
        if (type.CompareTo("City") == 0)
        {
            PlayerPrefs.SetString("LastWorldTour", worldID + "-" + stageID);
        }
        else if (type.CompareTo("Extra") == 0)
        {
            PlayerPrefs.SetString("LastExtraStage", worldID + "-" + stageID);
        }
    }
    public static void RecordTotalPlayedTime()
    {
        float num = PlayerPrefs.GetFloat("TotalPlayedTime");
        PlayerPrefs.SetFloat("TotalPlayedTime", num + playTime);
        // Resetting means the next call adds only time gathered after this one.
        playTime = 0;
    }
    public static string GetLogRecords()
    {
        PlayLogs logs = new PlayLogs();
        //json 用のデバイス情報を取得
        logs.device = SystemInfo.deviceModel;
        logs.os = SystemInfo.operatingSystem;
        // Stays empty on platforms other than Android.
        string lang = string.Empty;
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass cls_Locale = new AndroidJavaClass("java/util/Locale");
            AndroidJavaObject objLocale = cls_Locale.CallStatic<AndroidJavaObject>("getDefault");
            // ISO 639-2 three-letter code: "jpn" maps to Japanese, "chi" or "zho" to Chinese, and
            // any other code to English.
            string language = objLocale.Call<string>("getISO3Language");
            lang = "English";
            if (language == "jpn")
            {
                lang = "Japanese";
            }
            else if (language == "chi" || language == "zho")
            {
                lang = "Chinese";
            }
        }
        logs.language = lang;
        logs.country = Locale.getCountry();
        logs.lastPlayDateTime = string.Empty;

        // The lite build appends "l" to the version string.
        logs.version = "3.1.2" + (Property.DX_LITE ? "l" : string.Empty);

        logs.totalMedal = Status.GetTotalMedals();
        logs.numberOfPlayedWorldTour = PlayerPrefs.GetInt("NumberOfPlayedWorldTour");
        logs.numberOfPlayedGrandPrix = PlayerPrefs.GetInt("NumberOfPlayedGrandPrix");
        logs.numberOfPlayedFriendBattle = PlayerPrefs.GetInt("NumberOfPlayedFriendBattle");
        logs.numberOfJump = PlayerPrefs.GetInt("NumberOfJump");
        logs.numberOfFailed = PlayerPrefs.GetInt("NumberOfFailed");
        logs.totalWorldTourRanLength = PlayerPrefs.GetInt("WorldTourRanLength");
        logs.totalGrandPrixRanLength = PlayerPrefs.GetInt("GrandPrixRanLength");
        logs.totalFriendBattleLength = PlayerPrefs.GetInt("FriendBattleRanLength");
        // The float total is turned into text for the string field.
        logs.totalPlayedTime = PlayerPrefs.GetFloat("TotalPlayedTime") + string.Empty;
        logs.lastWorldTour = PlayerPrefs.GetString("LastWorldTour");
        logs.lastExtraStage = PlayerPrefs.GetString("LastExtraStage");
        string message = JsonWriter.Serialize(logs);
        return message;
    }
}
