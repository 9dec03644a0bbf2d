using System;

/// <summary>
/// 日付の計算
/// </summary>
public class DateUtil
{
	/// <summary>
	/// a の日付が b の日付の何日後か (時刻は見ない)
	/// </summary>
	public static int CompareDay(DateTime a, DateTime b)
	{
		return (a.Date - b.Date).Days;
	}
}
