/*
 * Routes screen-named ad requests to AdXController's static banner and interstitial calls. Callers
 * pass one of the string constants to show, which picks the interstitial for the two
 * result-interstitial names, the playing banner for PLAY, the result banner for the two result
 * names, and the common banner for every other string. hide ignores the name and hides whatever
 * banner is up. Start on any instance runs initAll, and AdXController.init's own guard keeps the
 * SDK setup to a single pass. finish tears the ads down through AdXController.Destroy.
 */
using UnityEngine;

public class ADGController : MonoBehaviour {

    public static void initAll()
    {
        AdXController.init();
    }

    /// <summary>
    /// Screen keys passed to show and hide; matching is by string value, so a string built
    /// elsewhere that equals one of these selects the same ad.
    /// </summary>
    public const string ALL = "all";
    public const string TITLE = "title";
    public const string PLAY = "play";
    public const string TITLE_INTER = "title_inter";
    
    public const string TOUR_MAP = "tour_map";
    public const string TOUR_PLAY = "tour_play";
    public const string TOUR_RESULT = "tour_result";
    public const string TOUR_RESULT_INTER = "tour_result_inter";

    public const string GRANDPRIX_RANKING = "grandprix_ranking";
    public const string GRANDPRIX_PLAY = "grandprix_play";
    public const string GRANDPRIX_RESULT_INTER = "grandprix_result_inter";
    public const string GRANDPRIX_RESULT = "grandprix_result";

    public const string COLLABO = "collabo";
    public const string COLLABO_MAP = "collabo_map";
    public const string COLLABO_PLAY = "collabo_play";
    public const string COLLABO_RESULT_INTER = "collabo_result_inter";
    public const string COLLABO_RESULT = "collabo_result";

    public const string SHOP = "shop";
    public const string SETTING = "setting";

    public const string FINISH_GAME_INTER = "finish_game_inter";

    private static bool init_flg_title = false;
    private static bool init_flg_tour_map = false;
    private static bool init_flg_tour_play = false;
    private static bool init_flg_tour_result = false;
    private static bool init_flg_grandprix_ranking = false;
    private static bool init_flg_grandprix_play = false;
    private static bool init_flg_grandprix_result = false;
    private static bool init_flg_collabo = false;
    private static bool init_flg_collabo_map = false;
    private static bool init_flg_collabo_play = false;
    private static bool init_flg_collabo_result = false;
    private static bool init_flg_shop = false;
    private static bool init_flg_setting = false;

    private static bool load_tour_result_inter = false;
    private static bool load_grandprix_result_inter = false;

    /// <summary>
    /// The name argument is unused: every screen hides the same banner.
    /// </summary>
    public static void hide(string name)
    {
        AdXController.HideBanner();
    }

    /// <summary>
    /// Example: show(SHOP) or show("anything") falls through to the final else and shows the common
    /// banner; show(TOUR_RESULT_INTER) shows an interstitial only if one has finished loading.
    /// </summary>
    public static void show(string name)
    {
        if (name == TOUR_RESULT_INTER || name == GRANDPRIX_RESULT_INTER)
        {
            AdXController.ShowInterstitial();
        }
        else if (name == PLAY)
        {
            AdXController.ShowPlayingBanner();
        }
        else if (name == GRANDPRIX_RESULT || name == TOUR_RESULT)
        {
            AdXController.ShowResultBanner();
        }
        else
        {
            AdXController.ShowCommonBanner();
        }
    }

    /// <summary>
    /// Ends the ad SDK and drops the interstitial, but returns without doing either when the SDK
    /// reports it cannot be called.
    /// </summary>
    public static void finish()
    {
        AdXController.Destroy();
    }

    public static void updateUI()
    {
    }
    public static void initTitle()
    {
        return;
    }
    public static void initTourMap()
    {
        return;
    }
    public static void initTourResultInter()
    {
        return;
    }
    public static void loadTourResultInter()
    {
        return;
    }
    public static void initTourResult()
    {
        return;
    }
    public static void initGrandPrixRanking()
    {
        return;
    }
    public static void initGrandPrixResultInter()
    {
        return;
    }
    public static void loadGrandPrixResultInter()
    {
        return;
    }
    public static void initGrandPrixResult()
    {
        return;
    }
    public static void initCollabo()
    {
        return;
    }
    public static void initShop()
    {
        return;
    }
    public static void initSetting()
    {
        return;
    }
    public static bool isShowInterstitial()
    {
        return true;
    }

    void ADGReceiveAd(string msg)
    {

    }

    void ADGFailedToReceiveAd(string msg)
    {

    }

    void ADGInterstitialClose(string msg)
    {

    }

    /// <summary>
    /// Every instance's Start reaches initAll; AdXController's isInit flag limits the SDK setup to
    /// the first of these calls.
    /// </summary>
    void Start()
    {
        initAll();
    }

    void Update()
    {

    }
}
