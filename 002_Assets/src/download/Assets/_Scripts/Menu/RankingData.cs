/// <summary>
/// サーバーのランキング（ranking/global）の1行
/// </summary>
public class RankingData
{
	public int number;
	public string user_name;
	public int score;
	/// <summary>
	/// A plain string field; this class does no date parsing.
	/// </summary>
	public string hiscoreDateTime;
	public string facebook_id;
	public string twitter_screen_name;
}
