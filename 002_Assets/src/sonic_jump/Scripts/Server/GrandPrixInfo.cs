using UnityEngine;


/// <summary>
/// グランプリのデータ。
/// </summary>
public class GrandPrixInfo
{
	/// <summary>
	/// グランプリのタイトル。
	/// </summary>
	public string Title { get; set; }
	/// <summary>
	/// グランプリの日程。
	/// </summary>
	public int Table { get; set; }
	/// <summary>
	/// グランプリの季節。
	/// </summary>
	public int Theme { get; set; }
	/// <summary>
	/// サムネイルに使用するステージのID。
	/// </summary>
	public int ThumbStageId { get; set; }
	/// <summary>
	/// 参加費。
	/// </summary>
	public int Cost { get; set; }
	/// <summary>
	/// 現在開催中のグランプリかどうか。
	/// </summary>
	public bool IsCurrent { get; set; }
	
	public GrandPrixInfo(string title, int table, int theme, int thumbStageId, int cost, bool isCurrent)
    {
		this.Title = title;
		this.Table = table;
		this.Theme = theme;
		this.ThumbStageId = thumbStageId;
		this.Cost = cost;
		this.IsCurrent = isCurrent;
	}
}
