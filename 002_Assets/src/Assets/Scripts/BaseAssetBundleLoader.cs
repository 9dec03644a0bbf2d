using UnityEngine;
using System.IO;

/// <summary>
/// Base asset bundle loader.
/// </summary>
public class BaseAssetBundleLoader
{
	/// <summary>
	/// 読み込みファイルの読み込みが終わった時に通知するデリゲート
	/// </summary>
	public delegate void LoadSuccessCallback(AssetBundle bundle);
	
	private const string PLATFORM_NAME = "android";
	
	protected string _fileName;
	protected string _type;
	protected bool _isDone;
	protected string _error;
	protected float _progress;

	/// <summary>
	/// クラス引数なしコンストラクタ
	/// </summary>
	public BaseAssetBundleLoader()
	{
	}

	/// <summary>
	/// クラスコンストラクタ
	/// </summary>
	/// <param name="fileName">File name.</param>
	/// <param name="type">Type.</param>
	/// <param name="version">Version.</param>
	public BaseAssetBundleLoader(string fileName, string type, int version )
	{
		_fileName = fileName;
		_type = type;
		
		string url = CreateUrl(_fileName, _type);
		AssetBundleLoader.Load(url, version, new AssetBundleLoader.AssetLoadingCallback(OnLoadFinish), 
		                       new AssetBundleLoader.AssetLoadingCallback(OnLoadProgress));
	}
	
	protected LoadSuccessCallback _callback;
	/// <summary>
	/// ロードが完了したかどうか
	/// </summary>
	/// <value><c>true</c> if this instance is done; otherwise, <c>false</c>.</value>
	public bool IsDone 
	{ 
		get { return _isDone; } 
	}

	/// <summary>
	/// エラーが発生した場合のエラー情報が格納される
	/// </summary>
	/// <value>The error.</value>
	public string Error 
	{ 
		get { return _error; } 
	}

	/// <summary>
	/// プログレスバー
	/// </summary>
	/// <value>The progress.</value>
	public float Progress 
	{ 
		get { return _progress; } 
	}
	
	protected void Load(string fileName, string type, int version)
	{
		_fileName = fileName;
		_type = type;
		
		string url = CreateUrl(_fileName, _type);
		AssetBundleLoader.Load(url, version, new AssetBundleLoader.AssetLoadingCallback(OnLoadFinish), 
		                       new AssetBundleLoader.AssetLoadingCallback(OnLoadProgress));
	}
	
	protected void LoadFromLocal(string fileName, string type, int version)
	{
		_fileName = fileName;
		_type = type;
		
		string url = CreateLocalUrl(_fileName, _type);
		AssetBundleLoader.Load(url, version, new AssetBundleLoader.AssetLoadingCallback(OnLoadFinish), 
		                       new AssetBundleLoader.AssetLoadingCallback(OnLoadProgress));
	}

	/// <summary>
	/// 指定したバージョンデータがあるかどうか
	/// </summary>
	/// <returns><c>true</c>, if cached was ised, <c>false</c> otherwise.</returns>
	/// <param name="fileName">File name.</param>
	/// <param name="type">Type.</param>
	/// <param name="version">Version.</param>
	public static bool IsCached(string fileName, string type, int version)
	{
		return Caching.IsVersionCached(CreateUrl(fileName, type), version);
	}
	
	private void OnLoadFinish(WWW www)
	{
		_isDone = true;
		if (www.error != null || !www.isDone) {
			_error = www.error ?? "timeout";
			Debug.LogError("AssetBundle Load Error! -> " + www.url + "\n" + _error);
			return;
		}
		
		if (_callback != null) {
			_callback(www.assetBundle);
		}
	}
	
	private void OnLoadProgress(WWW www)
	{
		_progress = www.progress;
	}

	/// <summary>
	/// ファイル名とタイプからロードするパスを作る
	/// </summary>
	/// <param name="fileName">File name.</param>
	/// <param name="type">Type.</param>
	protected static string CreateLocalUrl(string fileName, string type)
	{
		return Helper.StreamingAssetsPath + 
			"AssetBundles/" + PLATFORM_NAME + "/" + type + "/" + fileName + "." + PLATFORM_NAME + "." + type +  ".unity3d";
	}
	
	protected static string CreateUrl(string fileName, string type)
	{
		return TextIOUtil.AddSlash(AppManager.ServerPath) +
			"AssetBundles/" + PLATFORM_NAME + "/" + type + "/" + fileName + "." + PLATFORM_NAME + "." + type +  ".unity3d";
	}
}
