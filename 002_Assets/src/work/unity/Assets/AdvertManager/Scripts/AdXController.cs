/*
 * Wraps the ADG banner SDK and a Google Mobile Ads interstitial in static calls. init sets the SDK
 * up once per process, preloads an interstitial and hides the banner. The banner methods and
 * Destroy return early whenever ADGUnitySDK.canCallADG is false. ShowInterstitial shows only an ad
 * that has loaded, then immediately starts loading its replacement.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdXController
{
    /// <summary>
    /// Set at the end of the first init, making every later init call a no-op.
    /// </summary>
    private static bool isInit = false;

    // PRODUCTION
    private const string InterId = "YOUR_INTERSTITIAL_AD_UNIT_ID";// android 

    // Create an interstitial.
    private static InterstitialAd interstitial;
    private static BannerView commonView;
    private static BannerView playingView;
    private static BannerView resultView;

    public static void init()
    {
        string commonId = "YOUR_COMMON_BANNER_AD_UNIT_ID";      // タイトル、ショップ、設定など
        string playingId = "YOUR_PLAYING_BANNER_AD_UNIT_ID";    // プレイ中
        string resultId = "YOUR_RESULT_BANNER_AD_UNIT_ID";    // リザルト

        if (!isInit)
        {
            Debug.Log("ADG INIT");
            ADGUnitySDK.initADG();

            CreateInterstitial();
            HideBanner();

            isInit = true;
        }
    }

    /// <summary>
    /// init must have run first, since interstitial is null before the first CreateInterstitial; an
    /// ad still loading is skipped rather than waited for.
    /// </summary>
    public static void ShowInterstitial()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
            // Load another interstitial.
            CreateInterstitial();
        }
    }

    /// <summary>
    /// Drops the old reference and builds a fresh ad with an empty request; loading finishes
    /// asynchronously, and IsLoaded reports when it can be shown.
    /// </summary>
    private static void CreateInterstitial()
    {
        if (interstitial != null)
        {
            interstitial = null;
        }

        // Create an interstitial.
        interstitial = new InterstitialAd(InterId);

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the interstitial with the request.
        interstitial.LoadAd(request);
    }

    /// <summary>
    /// The common, playing and result methods have identical bodies, each calling showADG.
    /// </summary>
    public static void ShowCommonBanner()
    {
        if (!ADGUnitySDK.canCallADG())
        {
            return;
        }
        Debug.Log("ADG SHOW");
        ADGUnitySDK.showADG();
    }
    public static void ShowPlayingBanner()
    {
        if (!ADGUnitySDK.canCallADG())
        {
            return;
        }
        Debug.Log("ADG SHOW");
        ADGUnitySDK.showADG();
    }
    public static void ShowResultBanner()
    {
        if (!ADGUnitySDK.canCallADG())
        {
            return;
        }
        Debug.Log("ADG SHOW");
        ADGUnitySDK.showADG();
    }
    
    public static void HideBanner()
    {
        if (!ADGUnitySDK.canCallADG())
        {
            return;
        }
        Debug.Log("ADG HIDE");
        ADGUnitySDK.hideADG();
    }

    public static void Destroy()
    {
        if (!ADGUnitySDK.canCallADG())
        {
            return;
        }

        Debug.Log("ADG DESTROY");
        ADGUnitySDK.finishADG();
        interstitial.Destroy();
        interstitial = null;
    }
}
