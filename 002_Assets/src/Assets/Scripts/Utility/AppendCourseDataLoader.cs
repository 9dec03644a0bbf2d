using UnityEngine;


/// <summary>
/// ステージをロードしてくれるLoaderクラス
/// </summary>
public class AppendCourseDataLoader : MonoBehaviour
{
	/// <summary>
	/// ステージのキャッシュが完了した時のコールバック
	/// </summary>
	public delegate void CourseDataCacheCallback(bool isSuccess);
	/// <summary>
	/// ステージのロードが完了した時のコールバック
	/// </summary>
	public delegate void CourseDataLoadCallback(TextAsset course);
	
	/// <summary>
	/// 進捗コールバック
	/// </summary>
	public delegate void ProgressCallback(float progress);

	//=========================================================================
	// Field
	
	private const string StageDir = "stage";
	private const string PlatformName = "android";
	/// <summary>
	/// Stage is zero-padded to two digits, so stage 3, course 1 gives "03_1_" followed by the stage
	/// name.
	/// </summary>
	private const string FileNameFormat = "{0:D2}_{1}_{2}";

	//=========================================================================
	// Function
	
	/// <summary>
	/// ステージデータがキャッシュされているかを確認する
	/// </summary>
	/// <param name='id'> ステージID </param>
	/// <param name='version'> バージョン番号 </param>
	/// <returns>
	/// 指定されたバージョンのアセットバンドルが生成したキャッシュがディスクにあるかどうか。 
	/// アセットバンドルがキャッシュされたかを確認するために使えます。 
	/// UnityWebRequest.Getと一緒に使われて、 
	/// キャッシュされたデータがディスクに残っているかを確認します。 
	/// </returns>
	public static bool IsCached(int id, int version)
	{
		CourseDataInfo info = DataManager.GetCourseDataInfo(id);
		if (info == null) {
			return false;
		}

		string url = CreateUrl (info.Name);
		return Caching.IsVersionCached(url, version);
	}

	/// <summary>
	/// ステージデータをキャッシュする
	/// </summary>
	/// <param name='name'> ステージ名 </param>
	/// <param name='version'> バージョン番号　</param>
	/// <param name='finishCallback'> 終了コールバック </param>
	/// <param name='progressCallback'> 進捗コールバック </param>
	public static void Cache(string name, int version, CourseDataCacheCallback finishCallback, ProgressCallback progressCallback = null)
	{
		string url = CreateUrl (name);

		AssetBundleLoader.Load(url, version, 
		                       (WWW www) => {
			// Success means only that the request reported no error; the bundle's contents are not
			// checked.
			if (www.error != null) {
				if (finishCallback != null) {
					finishCallback(false);
				}
			} else {
				if (finishCallback != null) {
					finishCallback(true);
				}	
			}
		}, (WWW www) => {
			if (progressCallback != null) {
				progressCallback(www.progress);
			}
		}
		);
	}

	/// <summary>
	/// ステージデータをロードする
	/// </summary>
	/// <param name='stage'> ステージ番号 </param>
	/// <param name='course'> コース番号 </param>
	/// <param name='version'> バージョン番号 </param>
	/// <param name='finishCallback'> 終了コールバック </param>
	/// <param name='progressCallback'> 進捗コールバック </param>
	public static void Load(int stage, int course, int version, CourseDataLoadCallback finishCallback, ProgressCallback progressCallback = null)
	{
		int packId = DataManager.GetStageInfo (stage).PackID;
		string stageName = DataManager.GetStageInfo (stage).Name;
		// The bundle is picked through the stage's pack ID, so several stages may share one
		// bundle.
		string dataName = DataManager.GetCourseDataInfo (packId).Name;
		string url = CreateUrl (dataName);

		AssetBundleLoader.Load(url, version, 
		                       (WWW www) => {
			if (www.error != null) {
				if (finishCallback != null) {
					Debug.LogError("STAGE LOAD ERROR! -> name: " + dataName);
					finishCallback (null);
				}
			} else {
				string fileName = string.Format (FileNameFormat, stage, course, stageName);
				// This is null when the bundle has no entry of that name or the entry is not a
				// TextAsset.
				TextAsset asset = www.assetBundle.LoadAsset (fileName) as TextAsset;
				if(asset == null){
					Debug.LogError("ERROR AppendCourseDataLoader.Load() : Not found -> " + fileName + " in " + dataName + " ver." + version);
				}
				// The callback gets null both on a download error and on a missing file, so
				// callers cannot tell the two apart.
				if (finishCallback != null) {
					finishCallback (asset);
				}	
			}
		}, (WWW www) => {
			if (progressCallback != null) {
				progressCallback(www.progress);
			}
		}
		);
	}

	/// <summary>
	/// サーバーにアクセスするURLを生成する
	/// </summary>
	/// <param name='dataName'> データ名 </param>
	private static string CreateUrl(string dataName)
	{
		// IsCached, Cache and Load must all build the same URL for one data name, because
		// Caching.IsVersionCached matches by URL and version together. The platform segment is
		// always "android".
		return AppManager.ServerPath + "/" + StageDir + "/" + PlatformName + "/" + dataName + ".unity3d";
	}
}
