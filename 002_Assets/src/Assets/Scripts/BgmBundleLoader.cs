using UnityEngine;

/// <summary>
/// BGMのアセットバンドルをロードする場合に使用
/// </summary>
public class BgmBundleLoader : BaseAssetBundleLoader
{
	private const string TYPE_NAME = "bgm";

	private AudioClip _bgmClip;
	
	/// <summary>
	/// BGMのアセットバンドルをロードする場合に使用
	/// </summary>
	/// <returns>The bgm bundle loader.</returns>
	/// <param name="bgmName">アセットバンドル上でのID名</param>
	public BgmBundleLoader(string bgmName, int version)
	{
		_callback = new LoadSuccessCallback(OnBundleLoaded);
		
		if (IsLocalContains(bgmName)) {
			LoadFromLocal(bgmName, TYPE_NAME, version);
		}
		else {
			Load(bgmName, TYPE_NAME, version);
		}
	}

	public AudioClip BgmClip
	{
		get { return _bgmClip; }
	}
	
	
	/// <summary>
	/// 指定したBGMのアセットバンドルが存在するかどうか
	/// </summary>
	/// <returns><c>true</c>, if cached was ised, <c>false</c> otherwise.</returns>
	/// <param name="bgmName">Bgm name.</param>
	public static bool IsCached(string bgmName, int version)
	{
		return Caching.IsVersionCached(CreateUrl(bgmName, TYPE_NAME), version);
	}

	/// <summary>
	/// ローカルにある音源ならtrueを返す
	/// </summary>
	/// <returns><c>true</c>, if I local contains the specified bgmname, <c>false</c> otherwise.</returns>
	/// <param name="bgmName">Bgm name.</param>
	public static bool IsLocalContains(string bgmName)
	{
		if (bgmName == "SoundBGM101" || bgmName == "SoundBGM102") {
			return true;
		}
		
		return false;
	}

	private void OnBundleLoaded(AssetBundle bundle)
	{
		_bgmClip = bundle.LoadAsset(_fileName) as AudioClip;
	}
}
