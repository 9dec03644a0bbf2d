/*
 * Holds one login bonus entry: version, login day count, and the item ID and quantity given for
 * that day, all stored unchanged.
 */
using System;

public class LoginBonusInfo
{
	// バージョン
	public int	Version	{ get; set; }

	// ログイン日数
	public int 	Day 	{ get; set; }	

	// アイテムID
	public int 	ItemID 	{ get; set; }	

	// アイテム数
	public int 	Number 	{ get; set; }	

	public LoginBonusInfo(
		int version,
		int day,
		int itemID,
		int number 
	) {
		Version		= version;
		Day			= day;
		ItemID		= itemID;
		Number		= number;
	}
}
