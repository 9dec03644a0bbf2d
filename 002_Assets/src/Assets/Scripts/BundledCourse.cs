using UnityEngine;

/// <summary>
/// アセットバンドルから読み出したコースデータを格納するオブジェクトとして機能する
/// </summary>
public class BundledCourse : MonoBehaviour {

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="bundle">読み込んだアセットバンドル</param>
	/// <param name="info">ステージ情報</param>
	public BundledCourse(AssetBundle bundle, StageInfo info)
	{
		StageID = info.Id;
		StageName = info.MapName;
		
		int courseMax = info.StageMax;
		Course = new TextAsset[courseMax];
		for (int c = 0; c < courseMax; c++)
		{
			Course[c] = LoadAsText(bundle, info.Series, info.Stage, c + 1);
		}
	}

	/// <summary>
	/// 各ステージのID
	/// </summary>
	/// <value>The stage I.</value>
	public int StageID { get; set; }

	/// <summary>
	/// 各ステージの名前
	/// </summary>
	/// <value>The name of the stage.</value>
	public string StageName { get; set; }
	/// <summary>
	/// 各ステージのコースデータ
	/// </summary>
	/// <value>The course.</value>
	public TextAsset[] Course { get; set; }

	/// <summary>
	/// アセットバンドルからAssetを読み込む
	/// </summary>
	/// <returns>Assetとしてコンバートした文字列情報。</returns>
	/// <param name="bundle">コースデータが保存されているアセットバンドル</param>
	/// <param name="series">コースデータのロード対象となるシリーズの番号</param>
	/// <param name="stage">コースデータのロード対象となるステージの番号</param>
	/// <param name="course">コースデータのロード対象となるコースの番号</param>
	private TextAsset LoadAsText(AssetBundle bundle, int series, int stage, int course)
	{
		string fileName = SeltabexCourseSelector.GetCourseFileName(series, stage, course, true);
		Debug.Log("Load: " + fileName);
		return bundle.LoadAsset(fileName) as TextAsset;
	}
}
