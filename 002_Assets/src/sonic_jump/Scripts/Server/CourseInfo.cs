/// <summary>
/// Holds one course's master-data row: series, stage and course numbers, cost, difficulty, theme,
/// boss flag and two tag/replacement string pairs. The constructor packs the two help IDs into a
/// new two-element HelpIDs array, with helpID_1 at index 0 and helpID_2 at index 1, and stores
/// every other argument unchanged.
/// </summary>
public class CourseInfo
{
	// ID
	public int ID { get; set; }
	
	// シリーズ No.
	public int Series { get; set; }

	// ステージ No.
	public int Stage { get; set; }

	// コース No.
	public int Course { get; set; }

	// コスト
	public int Cost { get; set; }

	// 難易度
	public int Difficulty { get; set; }

	// ヘルプID
	public int[] HelpIDs { get; set; }

	// シーズンID
	public int Theme { get; set; }

	// ボス戦
	public bool IsBoss { get; set; }

	// タグ文字列1
	public string Tag1 { get; set; }

	// タグ変更文字列1
	public string Change1 { get; set; }

	// タグ文字列2
	public string Tag2 { get; set; }

	// タグ変更文字列2
	public string Change2 { get; set; }

	public CourseInfo(int id, int series, int stage, int course, int cost, int difficulty, int helpID_1, int helpID_2, int theme, 
		bool isBoss, string tag1, string change1, string tag2, string change2) {
		ID				= id;
		Series			= series;
		Stage			= stage;
		Course			= course;
		Cost			= cost;
		Difficulty		= difficulty;
		HelpIDs			= new int[] {helpID_1, helpID_2};
		Theme			= theme;
		IsBoss          = isBoss;
		Tag1			= tag1;
		Change1			= change1;
		Tag2			= tag2;
		Change2			= change2;
	}
}
