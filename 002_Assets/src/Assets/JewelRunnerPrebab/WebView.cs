///<summary>
///Webブラウザコントロールクラス(Android Plugin)
///</summary>

using UnityEngine;

/// <summary>
/// Static helper that forwards web page requests to a Java plugin class through Unity's Android JNI
/// bridge; it keeps no state of its own.
/// </summary>
public class WebView
{
	/// <summary>
	/// Webページを開く。
	/// </summary>
	/// <param name="url">自動で開く URL</param>
	/// <param name="closeUrl">閉じる URL</param>
	/// <param name="delayMilliseconds">閉じる URL へ接続されるまでの待ち時間</param>
	public static void open( string url, string closeUrl, long delayMilliseconds ) {
		// A null close URL becomes an empty string, so the Java side always gets a string.
		if( closeUrl == null ){
			closeUrl = string.Empty;
		}
		// On any platform other than Android the call does nothing.
		if( Application.platform == RuntimePlatform.Android ) {
			// Gets the current activity from UnityPlayer and passes it first to the plugin's
			// static open; the using blocks release each Java reference afterwards.
			using( AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer") ) {
				using( AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity") ) {
					using( AndroidJavaClass plugin = new AndroidJavaClass( "com.solrefen.webviewplugin.WebViewPlugin" ) ) {
						plugin.CallStatic( "open", jo, url, closeUrl, delayMilliseconds );
					}
				}
			}
		}
	}
	
	/// <summary>
	/// 現在Webページが開かれているかどうかを返す
	/// </summary>
	/// <returns>開かれている場合は true。開かれていない場合は false</returns>
	public static bool isOpened() {
		// Stays false off Android, so callers there always see no page opened.
		bool ret = false;
		if( Application.platform == RuntimePlatform.Android ) {
			using( AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer") ) {
				using( AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity") ) {
					using( AndroidJavaClass plugin = new AndroidJavaClass( "com.solrefen.webviewplugin.WebViewPlugin" ) ) {
						ret = plugin.CallStatic<bool>( "isOpened", jo );
					}
				}
			}
		}
		return ret;
	}
}
