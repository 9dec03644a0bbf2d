/// <summary>
/// Reward result passed to ad callbacks; DoCallBack sets only isRewarded, leaving amount and unit
/// at defaults.
/// </summary>
public class AdRewardInfo
{
	//アイテムを贈与するか？
	public bool isRewarded = false;
	public int amount = 1;
	public string unit = string.Empty;

}
