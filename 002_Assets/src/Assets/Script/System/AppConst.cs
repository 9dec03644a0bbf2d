/*
 * Holds app-wide settings: version strings, server base paths, screen sizes and tour stage limits.
 * The private constructor stops instances from being created, so every member is reached
 * statically.
 */
using UnityEngine;

public class AppConst
{
	/// <summary>
	/// Picks between the release and development server builds.
	/// </summary>
	public enum SeverType
	{
		Release,
		Develop
	}

	private AppConst()
	{
	}

	public const string APP_VERSION = "Ver.5.1.2";
	public const string DATA_VERSION = "v0.4";
	public const string FEED_LINK_URL = "https://play.google.com/store/apps/details?id=com.solrefen.charisodx&hl=ja";
	public const string HASH_TAG = "#chariso #チャリ走";
	
	public const int PortraitGameWidth = 720;
	public const int PortraitGameHeight = 1280;
	/// <summary>
	/// This is static rather than const, so it can be changed at run time, unlike the fixed
	/// portrait sizes above.
	/// </summary>
	public static float PortraitGameViewport = 0.875f;
	
	public const int TOUR_NORMAL_STAGE_NUM = 12;
	public const int TOUR_TOTAL_STAGE_NUM = 18;
	public const int TOUR_DEFAULT_COURSE_NUM = 5;
	public const int TOUR_NORMAL_STAGE_MAX = 32;
	public const int TOUR_SPECIAL_STAGE_MAX = 16;
	public const int TOUR_COURSE_MAX = 16;
	public const int SERIES_MAX = 3;

	public const int ONE_STAGE_COINS = 3;
	
	public const int HELP_ID_MAX = 32;
	public const int TUTORIAL_ID_MAX =	32;
	
	public const int UPDATE_HOUR = 8;

	/// <summary>
	/// DATA_VERSION is appended to the test and release paths. Changing it changes which server
	/// directory is used, but the dev path does not include it.
	/// </summary>
	public const string TEST_SERVER_PATH = "http://dev.app.game.example/newdx/"+ DATA_VERSION;
	public const string DEV_SERVER_PATH = "https://files.example/u/00000000/unity/chp";
	public const string RELEASE_SERVER_PATH = "http://app.game.example/newdx/" + DATA_VERSION;

	//*ゴールのコースのテーマ番号はAssetの番号を直接指定してるので、バージョン代わるときは確認してください

	public static readonly int[] EXTRA_STAGE_THEME = new int[]{1,2,5,10,4,8,9,6,11,10,9,4,3,7,6,8,2,9,7,1,5,3,11,6,1,12,12,12,12,12};

	// Layer
	public const int GameScreenWidth = 960;	//ゲーム画面横幅
	public const int GameScreenHeight = 640;	//ゲーム画面縦幅
	public const int SpecialStageIDStart = 100;	//特殊テーマのID起動開始番号
	public const string AppActionScheme = "charDX2";
	public const int NGUIDialogLayer = 10;
}
