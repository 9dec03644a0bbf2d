/*
 * Holds game-wide state in static fields and saves some of it through PlayerPrefs. Special tickets
 * are a counter in PlayerPrefs, capped at maxTickets, with a one-hour cooldown kept as a stored
 * Unix timestamp. Consuming a ticket stamps the time, and a ticket can be used only when one is
 * held and no cooldown is left. The grand prix, friend battle, world tour and interstitial ad
 * tables are JSON arrays read by the Set*Data methods, and the lookup and counting methods read
 * those arrays, so the loaders must run first. Ranks live in a dictionary that is written back to
 * PlayerPrefs as JSON on every change.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Status
{
	public const int PAYMENT_NONE_CHECK = 0;

	public const int PAYMENT_SPECIALSTAGE_CHECK = 1;

	public const int PAYMENT_SUPERTURBO_CHECK = 2;

	public const int PAYMENT_STAGEUNLOCK_CHECK = 3;

	public static bool isMute = false;

	public static bool isBilling = false;

	public static bool isSuperTurbo = false;

	public static bool isSpecialStage = false;

	public static bool isStageUnlock = false;

	public static bool showAdvertisement = false;

	public static bool isBootFinished = false;

	public static bool showBackground = true;

	public static Dictionary<string, bool> login = new Dictionary<string, bool>
	{
		{
			"Facebook",
			false
		},
		{
			"Twitter",
			false
		}
	};

	public static string information = string.Empty;

	public static bool informationMarketButton = false;

	public static int paymentCheckFlag = 0;

	public static bool isGameResult = false;

	public static int selectedGrandPrixID = 1;

	public static bool isDialogOpen = false;

	public static bool bgmMute = false;

	public static bool sendHiScore = false;

	public static bool isKeyLock = false;

	public static int currentPaymentDialog = 0;

	public static int selectedExtraID = 0;

	public static bool isNotify = false;

	private static string specialKey = "specialTicketCount";

	private static int maxTickets = 9;

	private static string lastConsumedTimeKey = "lastConsumedTime";

	private static string bonusKey01 = "bonusTicket01";

	public static GrandPrixData[] grandPrixData;

	public static FriendBattleData[] friendBattleData;

	public static WorldTourData[] worldTourData;

	public static Dictionary<string, int> myRank;

	private static InterstitialAdTimes[] interstitialAdTimes;

	private static string grandprixidMinKey = "grandprixidMin";

	private static string grandprixidMaxKey = "grandprixidMax";

	public static int showStageUnlock = 0;

	/// <summary>
	/// Grants a ticket only for type "City", world "1" and stage "5", and only while the bonusKey01
	/// flag is unset. The flag is stored before the grant, so if the count is already at the cap,
	/// the bonus is used up and no ticket is added.
	/// </summary>
	public static bool GetBonusTicket01(string type, string worldId, string stageId)
	{
		if (worldId.CompareTo("1") != 0 || stageId.CompareTo("5") != 0 || type.CompareTo("City") != 0)
		{
			return false;
		}
		if (PlayerPrefs.GetInt(bonusKey01, 0) != 0)
		{
			return false;
		}
		PlayerPrefs.SetInt(bonusKey01, 1);
		return GainSpecialTicket();
	}

	/// <summary>
	/// True only when at least one ticket is held and the remaining time is exactly 0. A remaining
	/// time of -1, meaning the stored stamp is later than now, also blocks use.
	/// </summary>
	public static bool IsAvailSpecialTicket()
	{
		bool flag = true;
		flag &= GetSpecialTicketCount() >= 1;
		return flag & (GetRemainingTime() == 0);
	}

	public static bool IsGettableSpecialTicket()
	{
		if (GetSpecialTicketCount() >= maxTickets)
		{
			return false;
		}
		return true;
	}

	public static int GetSpecialTicketCount()
	{
		return PlayerPrefs.GetInt(specialKey, 0);
	}

	/// <summary>
	/// Stamps the consume time before lowering the count, which starts the next one-hour cooldown
	/// read by GetRemainingTime. The bool from SetLastConsumedTime is not checked, so the count
	/// drops even when the stamp is kept.
	/// </summary>
	public static bool ConsumeSpecialTicket()
	{
		if (!IsAvailSpecialTicket())
		{
			return false;
		}
		SetLastConsumedTime();
		PlayerPrefs.SetInt(specialKey, GetSpecialTicketCount() - 1);
		return true;
	}

	public static bool GainSpecialTicket()
	{
		return GainSpecialTickets(1);
	}

	/// <summary>
	/// Refuses only when the stored count is already at or above maxTickets (9).
	/// </summary>
	public static bool GainSpecialTickets(int ticketNum)
	{
		if (!IsGettableSpecialTicket())
		{
			return false;
		}
		int value = (GetSpecialTicketCount() + ticketNum) % 10;
		PlayerPrefs.SetInt(specialKey, value);
		return true;
	}

	public static int GetLastConsumedTime()
	{
		return PlayerPrefs.GetInt(lastConsumedTimeKey, 0);
	}

	/// <summary>
	/// Returns false and keeps the stored stamp when that stamp is later than the current clock, so
	/// a clock set back does not overwrite it.
	/// </summary>
	public static bool SetLastConsumedTime()
	{
		int unixTime = GetUnixTime();
		int lastConsumedTime = GetLastConsumedTime();
		if (lastConsumedTime > unixTime)
		{
			return false;
		}
		PlayerPrefs.SetInt(lastConsumedTimeKey, GetUnixTime());
		return true;
	}

	/// <summary>
	/// Returns the seconds left of a 3600-second cooldown after the last consume. Example: consumed
	/// at 1000 and now 1600 gives 1000 + 3600 - 1600 = 3000, and from 4600 on it gives 0. A stamp
	/// of 0 means never consumed and returns 0.
	/// </summary>
	public static int GetRemainingTime()
	{
		int unixTime = GetUnixTime();
		int num = GetLastConsumedTime();
		if (num == 0)
		{
			return 0;
		}
		if (num > unixTime)
		{
			return -1;
		}
		int num2 = num + 3600 - unixTime;
		if (num2 < 0)
		{
			return 0;
		}
		return num2;
	}

	/// <summary>
	/// Returns the seconds since 1970-01-01 UTC, truncated to int.
	/// </summary>
	public static int GetUnixTime()
	{
		DateTime dateTime = DateTime.Now.ToUniversalTime();
		DateTime value = new DateTime(1970, 1, 1, 0, 0, 0, 0);
		TimeSpan timeSpan = dateTime - value;
		return (int)timeSpan.TotalSeconds;
	}

	/// <summary>
	/// Uses the given fields as they are, with no time zone conversion, unlike GetUnixTime, which
	/// turns the local clock into UTC first.
	/// </summary>
	public static int GetUnixTimeParam(int y, int m, int d, int hh, int mm, int ss)
	{
		DateTime value = new DateTime(y, m, d, hh, mm, ss, 0);
		DateTime value2 = new DateTime(1970, 1, 1, 0, 0, 0, 0);
		TimeSpan timeSpan = value - value2;
		return (int)timeSpan.TotalSeconds;
	}

	/// <summary>
	/// Stores the new state under "Mute" as 1 or 0 for ReadMute. A missing key reads as 0, which
	/// means not muted.
	/// </summary>
	public static void SwitchMute()
	{
		isMute = !isMute;
		PlayerPrefs.SetInt("Mute", isMute ? 1 : 0);
	}

	public static void ReadMute()
	{
		isMute = (PlayerPrefs.GetInt("Mute") == 1);
	}

	/// <summary>
	/// Only flips the in-memory flag; nothing is saved.
	/// </summary>
	public static void SwitchNotify()
	{
		isNotify = !isNotify;
	}

	/// <summary>
	/// Searches grandPrixData linearly, so SetGrandPrixData must have run first. The first matching
	/// ID wins, and an unknown ID gives an empty string.
	/// </summary>
	public static string GetGrandPrixName(int grandPrixID)
	{
		for (int i = 0; i < grandPrixData.Length; i++)
		{
			if (grandPrixData[i].grandPrixID == grandPrixID)
			{
				return grandPrixData[i].grandPrixName;
			}
		}
		return string.Empty;
	}

	public static string GetFriendBattleName(int grandPrixID)
	{
		for (int i = 0; i < friendBattleData.Length; i++)
		{
			if (friendBattleData[i].grandPrixID == grandPrixID)
			{
				return friendBattleData[i].grandPrixName;
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// Same search as GetGrandPrixName, but returns the entry, or null when no ID matches.
	/// </summary>
	public static GrandPrixData GetGrandPrixData(int grandPrixID)
	{
		for (int i = 0; i < grandPrixData.Length; i++)
		{
			if (grandPrixData[i].grandPrixID == grandPrixID)
			{
				return grandPrixData[i];
			}
		}
		return null;
	}

	public static FriendBattleData GetFriendBattleData(int grandPrixID)
	{
		for (int i = 0; i < friendBattleData.Length; i++)
		{
			if (friendBattleData[i].grandPrixID == grandPrixID)
			{
				return friendBattleData[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Counts entries with a non-negative ID and released equal to 1, the same filter
	/// SetMinMaxGrandPrixId uses.
	/// </summary>
	public static int GetReleasedGrandPrixNum()
	{
		int num = 0;
		for (int i = 0; i < grandPrixData.Length; i++)
		{
			if (grandPrixData[i].grandPrixID >= 0 && grandPrixData[i].released == 1)
			{
				num++;
			}
		}
		return num;
	}

	/// <summary>
	/// Sums medal values stored per stage under keys like "City_1_3_medal"
	/// (type_worldID_stage_medal), and a missing key adds 0. In the lite build, each world adds
	/// only the one stage found in Property.DX_LITE_STAGE at index worldTourID.
	/// </summary>
	public static int GetTotalMedals()
	{
		int num = 0;
		for (int i = 0; i < worldTourData.Length; i++)
		{
			if (Property.DX_LITE)
			{
				num += PlayerPrefs.GetInt(worldTourData[i].worldTourType + "_" + worldTourData[i].worldTourID + "_" + Property.DX_LITE_STAGE[worldTourData[i].worldTourID] + "_medal", 0);
				continue;
			}
			for (int j = 1; j <= worldTourData[i].stageNum; j++)
			{
				num += PlayerPrefs.GetInt(worldTourData[i].worldTourType + "_" + worldTourData[i].worldTourID + "_" + j + "_medal", 0);
			}
		}
		return num;
	}

	public static WorldTourData GetWorldTourData(string worldTourType, int worldTourID)
	{
		for (int i = 0; i < worldTourData.Length; i++)
		{
			if (worldTourData[i].worldTourID == worldTourID && worldTourData[i].worldTourType.CompareTo(worldTourType) == 0)
			{
				return worldTourData[i];
			}
		}
		return null;
	}

	public static int GetWorldNum(string type)
	{
		int num = 0;
		for (int i = 0; i < worldTourData.Length; i++)
		{
			if (worldTourData[i].worldTourType.CompareTo(type) == 0)
			{
				num++;
			}
		}
		return num;
	}

	/// <summary>
	/// Returns 0 when no "Extra" entry has that ID.
	/// </summary>
	public static int GetNumberOfMedalToUnlockExtra(int extraID)
	{
		for (int i = 0; i < worldTourData.Length; i++)
		{
			if (worldTourData[i].worldTourType.CompareTo("Extra") == 0 && worldTourData[i].worldTourID == extraID)
			{
				return worldTourData[i].unlockMedalNum;
			}
		}
		return 0;
	}

	/// <summary>
	/// Chooses the bundled lite or default table by Property.DX_LITE; this table is always read
	/// from Resources and never from PlayerPrefs.
	/// </summary>
	public static void SetWorldTourData()
	{
		string text = string.Empty;
		if (!Property.DX_LITE)
		{
			TextAsset textAsset = Resources.Load("Texts/DefaultWorldTourData") as TextAsset;
			text = textAsset.text;
		}
		else
		{
			TextAsset textAsset2 = Resources.Load("Texts/LiteWorldTourData") as TextAsset;
			text = textAsset2.text;
		}
		worldTourData = JsonFx.Json.JsonReader.Deserialize<WorldTourData[]>(text);
	}

	/// <summary>
	/// A copy saved in PlayerPrefs under "GrandPrixData" is used in place of the bundled default.
	/// </summary>
	public static void SetGrandPrixData()
	{
		string text = string.Empty;
		if (PlayerPrefs.HasKey("GrandPrixData"))
		{
			text = PlayerPrefs.GetString("GrandPrixData");
		}
		else
		{
			TextAsset textAsset = Resources.Load("Texts/DefaultGrandPrixData") as TextAsset;
			text = textAsset.text;
		}
		grandPrixData = JsonFx.Json.JsonReader.Deserialize<GrandPrixData[]>(text);
	}

	public static void SetFriendBattleData()
	{
		string text = string.Empty;
		if (PlayerPrefs.HasKey("FriendBattleData"))
		{
			text = PlayerPrefs.GetString("FriendBattleData");
		}
		else
		{
			TextAsset textAsset = Resources.Load("Texts/DefaultFriendBattleData") as TextAsset;
			text = textAsset.text;
		}
		friendBattleData = JsonFx.Json.JsonReader.Deserialize<FriendBattleData[]>(text);
	}

	/// <summary>
	/// Returns 0 when ranks were never loaded or the key is absent.
	/// </summary>
	public static int GetRank(string grandPrix)
	{
		if (myRank == null || !myRank.ContainsKey(grandPrix))
		{
			return 0;
		}
		return myRank[grandPrix];
	}

	/// <summary>
	/// Creates the dictionary on first use and writes the whole dictionary as JSON under "MyRank"
	/// on each call, which InitRank reads back.
	/// </summary>
	public static void SetRank(string grandPrix, int number)
	{
		if (myRank == null)
		{
			myRank = new Dictionary<string, int>();
		}
		myRank[grandPrix] = number;
		string value = JsonFx.Json.JsonWriter.Serialize(myRank);
		PlayerPrefs.SetString("MyRank", value);
	}

	public static void InitRank()
	{
		myRank = JsonFx.Json.JsonReader.Deserialize<Dictionary<string, int>>(PlayerPrefs.GetString("MyRank", string.Empty));
	}

	/// <summary>
	/// Always loads the bundled default first, then replaces its text with a copy saved under
	/// "InterstitialAdTimes" if one exists.
	/// </summary>
	public static void SetIntertitialAdTimes()
	{
		TextAsset textAsset = Resources.Load("Texts/DefaultInterstitialAdTimesData") as TextAsset;
		string text = textAsset.text;
		if (PlayerPrefs.HasKey("InterstitialAdTimes"))
		{
			text = PlayerPrefs.GetString("InterstitialAdTimes");
		}
		interstitialAdTimes = JsonFx.Json.JsonReader.Deserialize<InterstitialAdTimes[]>(text);
	}

	/// <summary>
	/// Reads only the first entry. Returns 0 when the table is not loaded, is empty, or the type is
	/// none of the three known field names.
	/// </summary>
	public static int GetInterstitialAdTimes(string type)
	{
		if (interstitialAdTimes == null)
		{
			return 0;
		}
		int result = 0;
		if (interstitialAdTimes.Length > 0)
		{
			if (type.Equals("titleTimes"))
			{
				result = interstitialAdTimes[0].titleTimes;
			}
			else if (type.Equals("resultTimes"))
			{
				result = interstitialAdTimes[0].resultTimes;
			}
			else if (type.Equals("quitTimes"))
			{
				result = interstitialAdTimes[0].quitTimes;
			}
		}
		return result;
	}

	public static void setApnsTokenSend()
	{
		PlayerPrefs.SetInt("ApnsTokenSend", 1);
	}

	public static int getApnsTokenSend()
	{
		return PlayerPrefs.GetInt("ApnsTokenSend", 0);
	}

	public static int GetMinGrandPrixId()
	{
		return PlayerPrefs.GetInt(grandprixidMinKey, 0);
	}

	public static int GetMaxGrandPrixId()
	{
		return PlayerPrefs.GetInt(grandprixidMaxKey, 0);
	}

	/// <summary>
	/// Stores the smallest and largest ID among released entries with non-negative IDs, and the
	/// counter num3 makes the first match set both bounds. Example: released IDs 3, 1 and 5 give a
	/// minimum of 1 and a maximum of 5. With no match, both are stored as 0.
	/// </summary>
	public static void SetMinMaxGrandPrixId()
	{
		int num = 0;
		int num2 = 0;
		int num3 = 0;
		for (int i = 0; i < grandPrixData.Length; i++)
		{
			if (grandPrixData[i].grandPrixID >= 0 && grandPrixData[i].released == 1)
			{
				if (num3 == 0)
				{
					num = grandPrixData[i].grandPrixID;
					num2 = grandPrixData[i].grandPrixID;
				}
				if (num > grandPrixData[i].grandPrixID)
				{
					num = grandPrixData[i].grandPrixID;
				}
				if (num2 < grandPrixData[i].grandPrixID)
				{
					num2 = grandPrixData[i].grandPrixID;
				}
				num3++;
			}
		}
		PlayerPrefs.SetInt(grandprixidMinKey, num);
		PlayerPrefs.SetInt(grandprixidMaxKey, num2);
	}
}
