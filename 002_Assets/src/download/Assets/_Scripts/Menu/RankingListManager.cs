/*
 * Base class for ranking lists. Awake runs one build with instantiateFlag true; SetRanking then
 * clears the flag, so later builds only update what the first one created. Subclasses put their
 * building logic in SetRankingList. The helpers format the time elapsed since a score and English
 * ordinal ranks.
 */
using System;
using UnityEngine;
using JsonFx.Json;
using Binding;

public class RankingListManager : MonoBehaviour
{
	public GameObject separatorLine;
	
	protected int lineLength;
	protected float oneLineHeight;
	protected string listStr = "";

	protected bool instantiateFlag = true;
	
	// Use this for initialization
	void Awake()
	{
		instantiateFlag = true;
		SetRanking();
	}

	public void SetRanking()
	{
		// The flag is cleared only after the subclass has built its objects on this pass.
		SetRankingList();
		instantiateFlag = false;
	}


	public virtual void SetRankingList()
	{
		
	}
	

	protected string DiffTime(string timeStr)
	{
		// Both all-placeholder timestamps return "----"; any other value must be "yyyy-MM-dd
		// HH:mm:ss" with '-' or '/' separators, or ParseExact throws.
		if(timeStr.CompareTo("----/--/-- --:--:--") == 0 || timeStr.CompareTo("0000-00-00 00:00:00") == 0)
		{
			return "----";
		}
		timeStr = timeStr.Replace("/", "-");
		DateTime lastDate = DateTime.ParseExact(timeStr, "yyyy-MM-dd HH:mm:ss", null);
		TimeSpan diff = DateTime.Now - lastDate;
		
		// The first matching branch sets the unit: 400 days gives "1 year ago", 45 days gives "1
		// mon ago", 3 days gives "3 days ago".
		if(diff.Days / 365 > 0)
		{
			return AddPluralForm(diff.Days / 365, " year%s% ago");
		}
		else if(diff.Days / 30 > 0)
		{
			return AddPluralForm(diff.Days / 30, " mon ago");
		}
		else if(diff.Days > 0)
		{
			return AddPluralForm(diff.Days, " day%s% ago");
		}
		else if(diff.Days > 7)
		{
			return AddPluralForm(diff.Days, " week%s% ago");
		}
		else if(diff.Hours > 0)
		{
			return AddPluralForm(diff.Hours, " hour%s% ago");
		}
		else if(diff.Minutes > 0)
		{
			return diff.Minutes + " min ago";
		}
		else
		{
			return diff.Seconds + " sec ago";
		}
	}
	
	protected string AddPluralForm(int num, string words)
	{
		// The "%s%" marker: for 1 it is removed ("1 day ago"); otherwise only the '%' signs are
		// removed, leaving "s" ("3 days ago").
		if(num == 1)
		{
			return num + words.Replace("%s%", "");
		}
		return num + words.Replace("%", "");
	}

	public static string numberSuffix(int num)
	{
		return numberSuffix(num, "---");
	}
	
	public static string numberSuffix(int num, string noNumStr)
	{
		string ret = "th";
		// 0 returns noNumStr; the 11, 12 and 13 checks keep those numbers on "th". So 1 gives
		// "1st", 22 gives "22nd" and 12 gives "12th".
		if(num == 0)
		{
			return noNumStr;
		}
		if(num % 10 == 1 && num != 11)
		{
			ret = "st";
		}
		else if(num % 10 == 2 && num != 12)
		{
			ret = "nd";
		}
		else if(num % 10 == 3 && num != 13)
		{
			ret = "rd";
		}
		return num + ret;
	}
}
