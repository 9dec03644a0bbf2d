/// <summary>
/// コースデータ (.ccd の TextAsset) の名前を決める
/// </summary>
public class SeltabexCourseSelector
{
	/// <summary> Resources に置いたコースデータのフォルダ </summary>
	private const string RESOURCE_FOLDER = "Course/";
	/// <summary> コースデータの名前 (ステージ_コース) </summary>
	private const string FILE_NAME_FORMAT = "{0}_{1}";
	/// <summary> シリーズ毎のフォルダ </summary>
	private const string SERIES_FOLDER_FORMAT = "dx{0}/";

	/// <summary>
	/// 縦画面のゲーム画面下のマスクの割合 (AppConst.PortraitGameViewport の残り)
	/// </summary>
	public static string ViewportRate = "0.125";

	/// <summary>
	/// コースデータの名前を得る (isBundle ならアセットバンドル内の名前、そうでなければ Resources のパス)
	/// </summary>
	public static string GetCourseFileName(int stage, int course, bool isBundle)
	{
		string fileName = string.Format(FILE_NAME_FORMAT, stage, course);
		return isBundle ? fileName : RESOURCE_FOLDER + fileName;
	}

	/// <summary>
	/// シリーズを指定してコースデータの名前を得る
	/// </summary>
	public static string GetCourseFileName(int series, int stage, int course, bool isBundle)
	{
		string fileName = string.Format(FILE_NAME_FORMAT, stage, course);
		return isBundle ? fileName : RESOURCE_FOLDER + string.Format(SERIES_FOLDER_FORMAT, series) + fileName;
	}
}
