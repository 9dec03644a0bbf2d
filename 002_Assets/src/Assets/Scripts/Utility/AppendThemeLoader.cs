/*
 * Downloads one asset bundle per theme from the server and unpacks a fixed set of named TextAssets
 * into a PackedTheme. CreateUrl builds the bundle address from the theme name, IsCached checks
 * Unity's disk cache for that address and version, and Load passes the same address to
 * AssetBundleLoader. On success every FileList entry is formatted with the theme name, loaded from
 * the bundle and handed over in one pack; on error the finish callback gets null.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// 梱包したテーマデータを格納するデータクラス
/// </summary>
public class PackedTheme {
	public int ThemeNumber;
	public string ThemeName;
	/// <summary>
	/// Keys are the formatted asset names, so a theme "forest" yields keys such as
	/// "TextureforestForeground" and "_decoforest".
	/// </summary>
	public Dictionary<string, TextAsset> Data;
	public PackedTheme(){
		Data = new Dictionary<string, TextAsset>();
	}
	public PackedTheme(int themeNumber, string themeName){
		ThemeNumber = themeNumber;
		ThemeName = themeName;
		Data = new Dictionary<string, TextAsset>();
	}
}

/// <summary>
/// テーマをロードしてくれるLoaderクラス
/// </summary>
public class AppendThemeLoader : MonoBehaviour
{
	/// <summary>
	/// テーマのロードが完了した時のコールバック
	/// </summary>
	public delegate void ThemeLoadCallback(PackedTheme pack);
	
	/// <summary>
	/// 進捗コールバック
	/// </summary>
	public delegate void ProgressCallback(float progress);

	//=========================================================================
	// Field

	private const string ThemeDir = "theme";
	private const string PlatformName = "android";
	private const string PlatformSuffix = "Android";
	// テーマ内のファイル名
	private const string NameFormatBg1   = "Texture{0}Background01";
	private const string NameFormatBg1_E = "Texture{0}Background01_effect";
	private const string NameFormatBg2   = "Texture{0}Background02";
	private const string NameFormatBg3   = "Texture{0}Background03";
	private const string NameFormatFg    = "Texture{0}Foreground";
	private const string NameFormatGoal  = "Texture{0}Goalx4";
	private const string NameFormatSide1 = "Texture{0}Road01SideSkin";
	private const string NameFormatSide2 = "Texture{0}Road02SideSkin";
	private const string NameFormatTop1  = "Texture{0}Road01TopSkin";
	private const string NameFormatTop2  = "Texture{0}Road02TopSkin";
	private const string NameFormatDeco  = "_deco{0}";
	private const string NameFormatTable = "_table{0}";

	/// <summary>
	/// Each entry has one {0} slot that Load fills with the theme name; two entries that format to
	/// the same string would make Dictionary.Add throw.
	/// </summary>
	private static readonly string[] FileList = new string[]{
		NameFormatBg1,
		NameFormatBg1_E,
		NameFormatBg2,
		NameFormatBg3,
		NameFormatFg,
		NameFormatGoal,
		NameFormatSide1,
		NameFormatSide2,
		NameFormatTop1,
		NameFormatTop2,
		NameFormatDeco,
		NameFormatTable,
	};

	//=========================================================================
	// Function


	/// <summary>
	/// テーマデータがキャッシュされているかを確認する
	/// </summary>
	/// <returns>
	/// 指定されたバージョンのアセットバンドルが生成したキャッシュがディスクにあるかどうか。 
	/// アセットバンドルがキャッシュされたかを確認するために使えます。 
	/// UnityWebRequest.Getと一緒に使われて、 
	/// キャッシュされたデータがディスクに残っているかを確認します。 
	/// </returns>
	/// <param name="themeName">テーマ名</param>
	/// <param name="version">バージョン</param>
	public static bool IsCached(string themeName, int version)
	{
		// Matches the cache entry written by Load only when the same theme name and version are
		// passed, because both build the address through CreateUrl.
		string url = CreateUrl (themeName);
		return Caching.IsVersionCached(url, version);
	}

	/// <summary>
	/// サーバーよりテーマデータをロードする
	/// </summary>
	/// <param name='themeName'> テーマ名 </param>
	/// <param name='version'> バージョン番号 </param>
	/// <param name='finishCallback'> 終了コールバック </param>
	/// <param name='progressCallback'> 進捗コールバック </param>
	public static void Load(string themeName, int version, ThemeLoadCallback finishCallback, ProgressCallback progressCallback = null)
	{
		string url = CreateUrl (themeName);

		AssetBundleLoader.Load(url, version, 
		                       (WWW www) => {
			// The error is logged only when a finish callback exists, and no progress update marks
			// the failure.
			if (www.error != null) {
				if (finishCallback != null) {
					Debug.LogError("Theme LOAD ERROR! -> name: " + themeName);
					finishCallback (null);
				}
			} else {
				// パックの生成
				PackedTheme pack = new PackedTheme ();
				pack.ThemeNumber = DataManager.GetThemeId(themeName);
				pack.ThemeName = themeName;

				foreach(string fileName in FileList){
					string name = string.Format(fileName, themeName);
					// The as-cast stores null, rather than throwing, when the asset is missing or
					// is not a TextAsset, so readers of Data must check each value.
					TextAsset asset = www.assetBundle.LoadAsset(name) as TextAsset;
					pack.Data.Add(name, asset);
				}
				if(finishCallback != null){
					finishCallback(pack);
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
	/// <param name="themeName">テーマ名</param>
	private static string CreateUrl(string themeName)
	{
		// For theme "forest" this gives ServerPath + "/theme/android/forest_Android.unity3d".
		return AppManager.ServerPath + "/" + ThemeDir + "/" + PlatformName + "/" + themeName + "_" + PlatformSuffix + ".unity3d";
	}
}
