using UnityEngine;
using System;
using System.Collections.Generic;


/// <summary>
/// UIをロードしてくれるLoaderクラス
/// </summary>
public class AppendUILoader : MonoBehaviour
{
	/// <summary>
	/// UIのキャッシュが完了した時のコールバック
	/// </summary>
	public delegate void UICacheCallback(bool isSuccess);

	/// <summary>
	/// UIのロードが完了した時のコールバック
	/// </summary>
	public delegate void UILoadCallback(Dictionary<string, UnityEngine.Object> map);
	
	/// <summary>
	/// 進捗コールバック
	/// </summary>
	public delegate void ProgressCallback(float progress);
	
	//=========================================================================
	// Field
	
	private const string UIDir = "ui";
	private const string PlatformName = "android";

	//=========================================================================
	// Function
	
	/// <summary>
	/// UIデータがキャッシュされているかを確認する
	/// </summary>
	/// <param name='uiName'> UI名 </param>
	/// <param name='version'> バージョン番号 </param>
	/// <returns>
	/// 指定されたバージョンのアセットバンドルが生成したキャッシュがディスクにあるかどうか。 
	/// アセットバンドルがキャッシュされたかを確認するために使えます。 
	/// UnityWebRequest.Getと一緒に使われて、 
	/// キャッシュされたデータがディスクに残っているかを確認します。 
	/// </returns>
	public static bool IsCached(string uiName, int version)
	{
		string url = CreateUrl (uiName);
		return Caching.IsVersionCached(url, version);
	}

	/// <summary>
	/// UIデータをキャッシュする
	/// </summary>
	/// <param name='uiName'> UI名 </param>
	/// <param name='version'> バージョン番号　</param>
	/// <param name='finishCallback'> 終了コールバック </param>
	/// <param name='progressCallback'> 進捗コールバック </param>
	public static void Cache(string uiName, int version, UICacheCallback finishCallback, ProgressCallback progressCallback = null)
	{
		string url = CreateUrl (uiName);

		AssetBundleLoader.Load(url, version, 
		                       (WWW www) => {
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
	/// UIデータをロードする
	/// </summary>
	/// <param name='uiName'> UI名 </param>
	/// <param name='version'> バージョン番号 </param>
	/// <param name='finishCallback'> 終了コールバック </param>
	/// <param name='progressCallback'> 進捗コールバック </param>
	public static void Load(string uiName, int version, UILoadCallback finishCallback, ProgressCallback progressCallback = null)
	{
		string url = CreateUrl (uiName);
		
		AssetBundleLoader.Load(url, version, 
		                       (WWW www) => {
			if (www.error != null) {
				if (finishCallback != null) {
					Debug.LogError("UI LOAD ERROR! -> name: " + uiName);
					finishCallback (null);
				}
			} else {
				Dictionary<string, UnityEngine.Object> panelMap = new Dictionary<string, UnityEngine.Object>();
				var objs = www.assetBundle.LoadAllAssets();
				foreach(var obj in objs){
					panelMap.Add(obj.name, obj);
				}
				if (finishCallback != null) {
					finishCallback (panelMap);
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
	/// <param name='uiName'> UI名 </param>
	private static string CreateUrl(string uiName)
	{
		return AppManager.ServerPath + "/" + UIDir + "/" + PlatformName + "/" + uiName + ".unity3d";
	}
}
