/*
 * Provides two static checks. The first asks the Android activity's PackageManager, through JNI,
 * whether a package is installed, and treats any exception as not installed. The second asks
 * SaveData whether a named temporary file exists, as with the unlock file names here.
 */
using System;
using UnityEngine;

/// <summary>
/// 他のアプリとの連携 (インストール済みアプリの確認と、ディープリンクで置かれた開放ファイル)
/// </summary>
public class DeepLinkManager
{
	/// <summary> Q コラボ開放ファイル (persistentDataPath 直下) </summary>
	public const string Q_COLLABO_UNLOCK_1 = "q_collabo_unlock_1";
	public const string Q_COLLABO_UNLOCK_2 = "q_collabo_unlock_2";

	/// <summary>
	/// 指定のパッケージのアプリが端末にインストールされているか (Android の PackageManager に尋ねる)
	/// </summary>
	public static bool CheckInstalledPackage(string packageName)
	{
		try
		{
			using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
				AndroidJavaObject packageManager = activity.Call<AndroidJavaObject>("getPackageManager");
				// getPackageInfo throws for an unknown package, so a missing app ends up in the
				// catch and returns false.
				AndroidJavaObject packageInfo = packageManager.Call<AndroidJavaObject>("getPackageInfo", packageName, 0);
				return packageInfo != null;
			}
		}
		catch (Exception e)
		{
			Debug.Log("DeepLinkManager.CheckInstalledPackage(" + packageName + "): " + e.Message);
			return false;
		}
	}

	/// <summary>
	/// 開放ファイルがあるか
	/// </summary>
	public static bool existFile(string fileName)
	{
		return SaveData.IsExistTempFile(fileName);
	}
}
