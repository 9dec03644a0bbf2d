/*
 * On Android, calls Java's Locale.getDefault() through Unity's Java bridge and returns its country
 * code. On any other platform it returns an empty string without touching Java.
 */
using UnityEngine;

/// <summary>
/// 端末の国コード（Android の java.util.Locale）。Android 以外では空
/// </summary>
public class Locale {
	public static string getCountry() {
		if (Application.platform != RuntimePlatform.Android) {
			return string.Empty;
		}
		AndroidJavaClass cls_Locale = new AndroidJavaClass("java/util/Locale");
		AndroidJavaObject objLocale = cls_Locale.CallStatic<AndroidJavaObject>("getDefault");
		return objLocale.Call<string>("getCountry");
	}
}
