using System.Collections;
using UnityEngine;

/// <summary>
/// アセットバンドルのダウンロード (キャッシュがあればキャッシュから)。
/// 隠しオブジェクト上のコルーチンで WWW を回し、進捗と完了をコールバックで知らせる。
/// </summary>
public class AssetBundleLoader : MonoBehaviour
{
	public delegate void AssetLoadingCallback(WWW www);

	private static GameObject _loaderWorkspace;

	private static GameObject LoaderWorkspace
	{
		get
		{
			if (_loaderWorkspace == null)
			{
				// The workspace is looked up by name first, so one created earlier is reused when
				// the static reference is null.
				_loaderWorkspace = GameObject.Find("__AssetBundleLoaderWorkspace");
				if (_loaderWorkspace == null)
				{
					_loaderWorkspace = new GameObject("__AssetBundleLoaderWorkspace");
					_loaderWorkspace.hideFlags = HideFlags.HideAndDontSave;
					DontDestroyOnLoad(_loaderWorkspace);
				}
			}
			return _loaderWorkspace;
		}
	}

	/// <summary>
	/// ロードを開始する
	/// </summary>
	public static void Load(string url, int version, AssetLoadingCallback finishCallback, AssetLoadingCallback progressCallback)
	{
		GameObject obj = new GameObject("AssetBundleLoader_" + url);
		obj.hideFlags = HideFlags.HideAndDontSave;
		obj.transform.parent = LoaderWorkspace.transform;
		AssetBundleLoader loader = obj.AddComponent<AssetBundleLoader>();
		// The coroutine runs on the new child object, so it keeps going across scene loads along
		// with the workspace.
		loader.StartCoroutine(loader.LoadBundle(url, version, finishCallback, progressCallback));
	}

	private IEnumerator LoadBundle(string url, int version, AssetLoadingCallback finishCallback, AssetLoadingCallback progressCallback)
	{
		WWW www = WWW.LoadFromCacheOrDownload(url, version);
		while (!www.isDone)
		{
			if (progressCallback != null)
			{
				progressCallback(www);
			}
			yield return null;
		}
		// One more progress call after completion lets listeners see the final state before the
		// finish call.
		if (progressCallback != null)
		{
			progressCallback(www);
		}
		if (finishCallback != null)
		{
			finishCallback(www);
		}
		// Only the loader object is destroyed, after both callbacks have returned; the WWW has
		// already been handed to them.
		Destroy(gameObject);
	}
}
