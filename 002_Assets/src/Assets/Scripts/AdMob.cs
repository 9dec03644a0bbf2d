/*
 * Drives native Android ad plugins through Unity's Java bridge. Each method looks up the current
 * activity from the Unity player class, calls a static add, open or close method on a plugin
 * class, and disposes both handles when done. Static flags pick the plugin set: isFluct_ selects
 * scene-keyed banner and web-view interstitial plugins, and otherwise ID-based banner and
 * interstitial plugins are used. Initialize and InitializeInterstitial register plugins under keys
 * such as "title" and "result", which the open calls later pass back as sceneName. On any platform
 * other than Android, no plugin is called.
 */
using UnityEngine;

/// <summary>
/// Three per-scene integer counters for title, result and quit, all starting at zero.
/// </summary>
public class InterstitialAdTimes
{
	public int titleTimes = 0;
	public int resultTimes = 0;
	public int quitTimes = 0;
}

public class AdMob : MonoBehaviour 
{
	/// <summary>
	/// Integer position codes forwarded unchanged to the plugins: gravityAdMob_ with the
	/// non-isFluct_ banner and the capture ad, and gravityHouseAdIcon_ with the house-ad icon.
	/// </summary>
	public int gravityAdMob_ = 85;
	public int gravityiAd_ = 81;
	public int gravityHouseAdIcon_ = 83;
	
	// Square = publisherIdAndroid_ , Rectangle = publisherIdAndroidInterstitial_
	// ******Android******
	private static string publisherIdAndroid_				= "YOUR_ADMOB_PUBLISHER_ID";
	/// <summary>
	/// The unit ID that OpenInstitial actually sends. That method overwrites it with the title,
	/// result or quit ID below before opening, and because the field is static, any other scene
	/// name reuses whatever ID the previous call left.
	/// </summary>
	private static string publisherIdAndroidInterstitial_	= "YOUR_ADMOB_INTERSTITIAL_TITLE_ID";
	
	/// <summary>
	/// Per-scene interstitial IDs that OpenInstitial copies into the field above when isFluct_ is
	/// off.
	/// </summary>
	private static string publisherIdAndroidInterstitial_title		= "YOUR_ADMOB_INTERSTITIAL_TITLE_ID";
	private static string publisherIdAndroidInterstitial_result		= "YOUR_ADMOB_INTERSTITIAL_RESULT_ID";
	private static string publisherIdAndroidInterstitial_quit		= "YOUR_ADMOB_INTERSTITIAL_QUIT_ID";
	
	private static string urlFluctRectangle					= "file:///android_asset/FluctPlugin/android_title.htm";
	/// <summary>
	/// Asset-page URLs that InitializeInterstitial hands to the web-view interstitial plugin, each
	/// with the key its page is registered under.
	/// </summary>
	private static string urlFluctRectangle_title			= "file:///android_asset/FluctPlugin/android_title.htm";
	private static string urlFluctRectangle_result			= "file:///android_asset/FluctPlugin/android_result.htm";
	private static string urlFluctRectangle_quit			= "file:///android_asset/FluctPlugin/android_quit.htm";
	
	// Test
	private static string testDevice_ = "";
	
	/// <summary>
	/// Banner ID sent by Open when isFluct_ is off; no code here assigns it, so it has to be set on
	/// the component in the inspector or by another script.
	/// </summary>
	public string agdxId_;
	// Android
	public static string agdxIdAndroidTitle_		= "YOUR_AGDX_TITLE_ID";
	public static string agdxIdAndroidGame_			= "YOUR_AGDX_GAME_ID";
	public static string agdxIdAndroidResult_		= "YOUR_AGDX_RESULT_ID";
	
	// 自社広告(アプリゲット)
	public static string agdxCaptureAppget_			= "YOUR_AGDX_CAPTURE_ID";
	/// <summary>
	/// Sent with every house-ad icon open, while the capture ID above goes with every capture open.
	/// </summary>
	public static string agdxHouseAdIcon_			= "YOUR_AGDX_HOUSE_AD_ICON_ID";

	// どちらを使用するかのフラグ
	private static bool isFluct_				= true; // fluct
	/// <summary>
	/// Gates interstitial registration in InitializeInterstitial and the plugin call in
	/// OpenInstitial.
	/// </summary>
	private static bool isInterstitial_			= true; // fluctのフルスクリーン
	/// <summary>
	/// Gates only the capture open and close calls; Initialize adds the capture plugin in both
	/// branches regardless of this flag.
	/// </summary>
	private static bool isCapture_				= true; // 草 (アプリゲット)
	/// <summary>
	/// Gates registration of the icon slots and the icon open and close calls.
	/// </summary>
	private static bool isHouseAdIcon_			= true; // 晒 (行く / X)
	
	/// <summary>
	/// Registers plugins with the current activity. With isFluct_ on, it adds four banner slots and
	/// the capture plugin; otherwise it adds both banner plugins and the capture plugin. It then
	/// adds the house-ad icons when enabled, and the last plugin in every case.
	/// </summary>
	public static void Initialize()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			// Fetched again on every call and disposed at the end of the block, so no Java
			// reference outlives the call; the other methods follow the same pattern.
			using (AndroidJavaClass unityPlayer	= new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (AndroidJavaObject currentActivity	= unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				if(isFluct_)
				{
					// The four keys added here are what Open later passes as sceneName to this
					// same class.
					using (AndroidJavaClass fluctPluginClass1 = new AndroidJavaClass("com.solrefen.fluctplugin.FluctPlugin"))
					{
						fluctPluginClass1.CallStatic("add", currentActivity, "title");	
					}
					using (AndroidJavaClass fluctPluginClass2 = new AndroidJavaClass("com.solrefen.fluctplugin.FluctPlugin"))
					{
						fluctPluginClass2.CallStatic("add", currentActivity, "playingtop");	
					}
					using (AndroidJavaClass fluctPluginClass3 = new AndroidJavaClass("com.solrefen.fluctplugin.FluctPlugin"))
					{
						fluctPluginClass3.CallStatic("add", currentActivity, "playingbottom");	
					}
					using (AndroidJavaClass fluctPluginClass4 = new AndroidJavaClass("com.solrefen.fluctplugin.FluctPlugin"))
					{
						fluctPluginClass4.CallStatic("add", currentActivity, "result");	
					}
					using(AndroidJavaClass capturePluginClass = new AndroidJavaClass("com.solrefen.captureplugin.CapturePlugin"))
					{
						capturePluginClass.CallStatic("add", currentActivity);
					}
				}
				else
				{
					// Both banner plugins are added here, which is why Close and BannerClose close
					// both when isFluct_ is off.
					using (AndroidJavaClass agdxPluginClass = new AndroidJavaClass("com.solrefen.admobplugin.AgdxPlugin"))
					{
						agdxPluginClass.CallStatic("add", currentActivity);
					}
					using (AndroidJavaClass admobPluginClass = new AndroidJavaClass("com.solrefen.admobplugin.AdMobPlugin"))
					{
						admobPluginClass.CallStatic("add", currentActivity, publisherIdAndroid_, testDevice_);
					}
					using(AndroidJavaClass capturePluginClass = new AndroidJavaClass("com.solrefen.captureplugin.CapturePlugin"))
					{
						capturePluginClass.CallStatic("add", currentActivity);
					}
				}
				
				if(isInterstitial_)
				{
				}
				
				if(isHouseAdIcon_)
				{
					using (AndroidJavaClass houseAdIconPluginClass = new AndroidJavaClass("com.solrefen.houseadiconplugin.HouseAdIconPlugin"))
					{
						// Slots are registered as the strings "1" to "3", the values
						// OpenHouseAdIcon forwards as numberStr.
						houseAdIconPluginClass.CallStatic("add", currentActivity, "1");	
					}
					
					using (AndroidJavaClass houseAdIconPluginClass = new AndroidJavaClass("com.solrefen.houseadiconplugin.HouseAdIconPlugin"))
					{
						houseAdIconPluginClass.CallStatic("add", currentActivity, "2");	
					}
					using (AndroidJavaClass houseAdIconPluginClass = new AndroidJavaClass("com.solrefen.houseadiconplugin.HouseAdIconPlugin"))
					{
						houseAdIconPluginClass.CallStatic("add", currentActivity, "3");	
					}
				}
				
				
				//metaps
				using(AndroidJavaClass metapsPluginClass = new AndroidJavaClass("com.solrefen.metapsplugin.MetapsPlugin"))
				{
					metapsPluginClass.CallStatic("add", currentActivity, "");
				}
			}
			
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}

	/// <summary>
	/// Registers four web-view interstitials under the keys title, result, gameover and quit, but
	/// only when both isInterstitial_ and isFluct_ are on. OpenInstitial's isFluct_ path opens them
	/// by the same key.
	/// </summary>
	public static void InitializeInterstitial()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass unityPlayer	= new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (AndroidJavaObject currentActivity	= unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				if(isInterstitial_ && isFluct_)
				{
					using (AndroidJavaClass fluctWebViewPluginClass1 = new AndroidJavaClass("com.solrefen.fluctplugin.FluctWebViewPlugin"))
					{
						fluctWebViewPluginClass1.CallStatic("add", currentActivity, urlFluctRectangle_title, "title");	
					}
					using (AndroidJavaClass fluctWebViewPluginClass2 = new AndroidJavaClass("com.solrefen.fluctplugin.FluctWebViewPlugin"))
					{
						fluctWebViewPluginClass2.CallStatic("add", currentActivity, urlFluctRectangle_title, "result");	
					}
					using (AndroidJavaClass fluctWebViewPluginClass3 = new AndroidJavaClass("com.solrefen.fluctplugin.FluctWebViewPlugin"))
					{
						fluctWebViewPluginClass3.CallStatic("add", currentActivity, urlFluctRectangle_result, "gameover");	
					}
					using (AndroidJavaClass fluctWebViewPluginClass4 = new AndroidJavaClass("com.solrefen.fluctplugin.FluctWebViewPlugin"))
					{
						fluctWebViewPluginClass4.CallStatic("add", currentActivity, urlFluctRectangle_quit, "quit");	
					}
				}
			}
		}
	}
	
	void Start () 
	{
	}
	
	void OnDestroy () 
	{
	}
	
	void OnDisable()
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	/// <summary>
	/// Shows a banner. With isFluct_ the slot is chosen by sceneName; otherwise the plugin gets
	/// agdxId_ and gravityAdMob_ and sceneName is ignored. It is an instance method because it
	/// reads those two instance fields.
	/// </summary>
	public void Open(string sceneName)
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass unityPlayer	= new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (AndroidJavaObject currentActivity	= unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				if(isFluct_)
				{
					using (AndroidJavaClass fluctClass = new AndroidJavaClass("com.solrefen.fluctplugin.FluctPlugin"))
					{
						fluctClass.CallStatic("open", currentActivity, sceneName);
					}
				}
				else
				{
					// Admobプラグイン表示
					using (AndroidJavaClass agdxPluginClass = new AndroidJavaClass("com.solrefen.admobplugin.AgdxPlugin"))
					{
						agdxPluginClass.CallStatic("open", currentActivity, agdxId_, gravityAdMob_);
					}
				}
			}
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}
	
	public static void BannerOpen( string sceneName )
	{
	}
	
	/// <summary>
	/// Static form of Close with the same body, for callers that hold no AdMob instance.
	/// </summary>
	public static void BannerClose()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass unityPlayer	= new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (AndroidJavaObject currentActivity	= unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				if(isFluct_)
				{
					using (AndroidJavaClass fluctClass = new AndroidJavaClass("com.solrefen.fluctplugin.FluctPlugin"))
					{
						fluctClass.CallStatic("close", currentActivity);
					}
				}
				else
				{
					using (AndroidJavaClass agdxPluginClass = new AndroidJavaClass("com.solrefen.admobplugin.AgdxPlugin"))
					{
						agdxPluginClass.CallStatic("close", currentActivity);
					}
					
					using (AndroidJavaClass admobPluginClass = new AndroidJavaClass("com.solrefen.admobplugin.AdMobPlugin"))
					{
						admobPluginClass.CallStatic("close", currentActivity);
					}
				}
			}
			
		}
	
	}
	
	/// <summary>
	/// Closes the banners of whichever plugin set isFluct_ selects.
	/// </summary>
	public void Close()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass unityPlayer	= new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (AndroidJavaObject currentActivity	= unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				if(isFluct_)
				{
					using (AndroidJavaClass fluctClass = new AndroidJavaClass("com.solrefen.fluctplugin.FluctPlugin"))
					{
						fluctClass.CallStatic("close", currentActivity);
					}
				}
				else
				{
					using (AndroidJavaClass agdxPluginClass = new AndroidJavaClass("com.solrefen.admobplugin.AgdxPlugin"))
					{
						agdxPluginClass.CallStatic("close", currentActivity);
					}
					
					using (AndroidJavaClass admobPluginClass = new AndroidJavaClass("com.solrefen.admobplugin.AdMobPlugin"))
					{
						admobPluginClass.CallStatic("close", currentActivity);
					}
				}
			}
			
		}
	}
	
	// 端広告 表示 & 表示を消す
	public void OpenCapture()
	{
		// Closes any capture ad first, so each open starts from a closed state.
		CloseCapture();
	
		if(Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass unityPlayer	= new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (AndroidJavaObject currentActivity	= unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				if(isCapture_)
				{
					// Sends the shared capture ID with gravityAdMob_ rather than a separate
					// capture position.
					using (AndroidJavaClass fluctClass = new AndroidJavaClass("com.solrefen.captureplugin.CapturePlugin"))
					{
						fluctClass.CallStatic("open", currentActivity, agdxCaptureAppget_, gravityAdMob_);
					}
				}
			}
		}
	}
	
	// 端広告表示を消す
	public void CloseCapture()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass unityPlayer	= new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (AndroidJavaObject currentActivity	= unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				if(isCapture_)
				{
					using (AndroidJavaClass fluctClass = new AndroidJavaClass("com.solrefen.captureplugin.CapturePlugin"))
					{
						fluctClass.CallStatic("close", currentActivity);
					}
				}
			}
		}	
	}

	/// <summary>
	/// Static form of CloseCapture with the same call.
	/// </summary>
	public static void CaptureClose()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass unityPlayer	= new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (AndroidJavaObject currentActivity	= unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				if(isCapture_)
				{
					using (AndroidJavaClass fluctClass = new AndroidJavaClass("com.solrefen.captureplugin.CapturePlugin"))
					{
						fluctClass.CallStatic("close", currentActivity);
					}
				}
			}
		}
	}
	
	// HouseAdIcon 表示 & 表示を消す
	public void OpenHouseAdIcon(string numberStr)
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass unityPlayer	= new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (AndroidJavaObject currentActivity	= unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				if(isHouseAdIcon_)
				{
					using (AndroidJavaClass houseAdIconPluginClass = new AndroidJavaClass("com.solrefen.houseadiconplugin.HouseAdIconPlugin"))
					{
						// Passes the shared icon ID, its position code and the caller's slot
						// string, in that order.
						houseAdIconPluginClass.CallStatic("open", currentActivity, agdxHouseAdIcon_, gravityHouseAdIcon_, numberStr);
					}
				}
			}
		}
	}
	
	// 自社広告HouseAdIcon表示を消す
	public void CloseHouseAdIcon()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass unityPlayer	= new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (AndroidJavaObject currentActivity	= unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				if(isHouseAdIcon_)
				{
					using (AndroidJavaClass houseAdIconPluginClass = new AndroidJavaClass("com.solrefen.houseadiconplugin.HouseAdIconPlugin"))
					{
						houseAdIconPluginClass.CallStatic("close", currentActivity);
					}
				}
			}
		}	
	}

	/// <summary>
	/// Static form of CloseHouseAdIcon.
	/// </summary>
	public static void HouseAdIconClose()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass unityPlayer	= new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (AndroidJavaObject currentActivity	= unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				if(isHouseAdIcon_)
				{
					using (AndroidJavaClass houseAdIconPluginClass = new AndroidJavaClass("com.solrefen.houseadiconplugin.HouseAdIconPlugin"))
					{
						houseAdIconPluginClass.CallStatic("close", currentActivity);
					}
				}
			}
		}
	}

	public void AddInstitial(string sceneName)
	{
	}

	// 全画面広告 表示
	public void OpenInstitial(string sceneName)
	{
		// Closes any banner before the interstitial opens; nothing here reopens it afterwards.
		Close();
		
		// With isFluct_, the web-view plugin is asked to open the page registered under sceneName
		// by InitializeInterstitial.
		if(isFluct_)
		{
			if(Application.platform == RuntimePlatform.Android)
			{
				using (AndroidJavaClass unityPlayer		= new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				using (AndroidJavaObject currentActivity	= unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					if(isInterstitial_)
					{
						using (AndroidJavaClass interstitialPluginClass = new AndroidJavaClass("com.solrefen.fluctplugin.FluctWebViewPlugin"))
						{
							interstitialPluginClass.CallStatic("open", currentActivity, sceneName);
						}
					}
				}
			}
			else if(Application.platform == RuntimePlatform.IPhonePlayer)
			{
			}
		}
		else
		{
			// Androidのみ
			if(sceneName.CompareTo("title") == 0)
			{
				// Example: sceneName "result" selects the result ID, while any other name such as
				// "gameover" leaves the static field as the previous call set it. This selection
				// runs on every platform, before the Android check.
				publisherIdAndroidInterstitial_ = publisherIdAndroidInterstitial_title;
			}
			else if(sceneName.CompareTo("result") == 0)
			{
				publisherIdAndroidInterstitial_ = publisherIdAndroidInterstitial_result;
			}
			else if(sceneName.CompareTo("quit") == 0)
			{
				publisherIdAndroidInterstitial_ = publisherIdAndroidInterstitial_quit;
			}

			if(Application.platform == RuntimePlatform.Android)
			{
				using (AndroidJavaClass unityPlayer		= new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				using (AndroidJavaObject currentActivity	= unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					if(isInterstitial_)
					{
						using (AndroidJavaClass interstitialPluginClass = new AndroidJavaClass("com.solrefen.interstitialplugin.InterstitialPlugin"))
						{
							// Passes both the chosen unit ID and the raw scene name.
							interstitialPluginClass.CallStatic("open", currentActivity, publisherIdAndroidInterstitial_, sceneName);
						}
					}
				}
			}
			else if(Application.platform == RuntimePlatform.IPhonePlayer)
			{
			}
		}
	}

	/// <summary>
	/// Opens the plugin registered last in Initialize, keyed by sceneName.
	/// </summary>
	public void OpenMetapsPlugin(string sceneName)
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass unityPlayer		= new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (AndroidJavaObject currentActivity	= unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				using (AndroidJavaClass metapsPluginClass = new AndroidJavaClass("com.solrefen.metapsplugin.MetapsPlugin"))
				{
					metapsPluginClass.CallStatic("open", currentActivity, sceneName);
				}
			}
		}
	}

	/// <summary>
	/// Closes with the fixed key "directtap", whatever sceneName was used to open.
	/// </summary>
	public static void CloseMetapsPlugin()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass unityPlayer		= new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (AndroidJavaObject currentActivity	= unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				using (AndroidJavaClass metapsPluginClass = new AndroidJavaClass("com.solrefen.metapsplugin.MetapsPlugin"))
				{
					metapsPluginClass.CallStatic("close", currentActivity, "directtap");
				}
			}
		}
	}

}
