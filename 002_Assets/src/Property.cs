/*
 * Holds shared settings as const and static members: game limits, server and outside addresses,
 * feature switches and a stage table. Everything is read through the type name, so no component
 * instance is needed.
 */
using UnityEngine;
using System.Collections.Generic;

public class Property : MonoBehaviour
{
	
	/// <summary>
	/// Const values are copied into calling code when it compiles, so changing one needs those
	/// callers rebuilt.
	/// </summary>
	public const string VERSION = "3.1.2";
	public const int HISCORE_LIMIT = 20;
	public const int MEDALS_TO_UNLOCK_EXTRA = 100;
	public const int SUPERTURBO_LIMITTIME = 3600;
	public const float CONNECTION_TIMEOUT = 10f;
	public const string DOMAIN = "http://app.game.example";
	/// <summary>
	/// Each game-server endpoint repeats the DOMAIN text rather than building on the constant, so
	/// moving the server means editing every such line.
	/// </summary>
	public const string URL_MAKE_ID						= "http://app.game.example/dx/id/";
	public const string URL_SET_NAME					= "http://app.game.example/dx/name/";
	public const string URL_SET_HISCORE					= "http://app.game.example/dx/score/";
	public const string URL_GET_WORLDTOUR_DATA			= "http://app.game.example/dx/worldtourdataver2/";
	public const string URL_GET_GRANDPRIX_DATA			= "http://app.game.example/dx/grandprixdataver2/";
	public const string URL_GET_FRIENDBATTLE_DATA		= "http://app.game.example/dx/friendbattledataver1/";
	public const string URL_GET_MYRANK					= "http://app.game.example/dx/ranking/myrank/";
	public const string URL_GET_FRIENDRANKING_LIST		= "http://app.game.example/dx/ranking/friend/";
	public const string URL_GET_GLOBALRANKING_LIST		= "http://app.game.example/dx/ranking/global/";
	public const string URL_GET_INFOMATION				= "http://app.game.example/dx/information/";
	/// <summary>
	/// Ends with a query key, so the id value is appended straight after it.
	/// </summary>
	public const string URL_TWEET						= "http://app.game.example/dx/tweet/?id=";
	public const string URL_SEND_LOG					= "http://app.game.example/dx/record/";
	public const string URL_GET_INSENTIVE_TICKET		= "http://app.game.example/dx/insentive/";
	/// <summary>
	/// Angle-bracket tokens here and in later addresses are plain text that a caller has to replace
	/// before the string is a usable address.
	/// </summary>
	public const string URL_RESOURCE_FILELIST			= "http://app.game.example/resource/<device>/list.php";
	public const string URL_GET_LOGINSTATUS				= "http://app.game.example/dx/login/<sns>/status/";
	public const string URL_RANKING						= "http://app.game.example/dx/ranking/web_<ranking_mode>/";
	public const string URL_MOVIE						= "http://app.game.example/dx/movie/";
	public const string URL_GET_HOUSEAD					= "http://app.game.example/dx/housead/";
	public const string URL_LOGIN						= "http://app.game.example/dx/login/<sns>/";
	public const string URL_LOGOUT					    = "http://app.game.example/dx/logout/<sns>/";
	public const string URL_CLOSE_TWEET					= "http://app.game.example/dx/tweet/close.php";
	/// <summary>
	/// The addresses from here through URL_BANNER_ANDROID lie outside the game-server domain.
	/// </summary>
	public const string URL_GET_TWITTER_ICON			= "http://api.twitter.com/1/users/profile_image?screen_name=<screen_name>&size=bigger";
	public const string URL_GET_FACEBOOK_ICON			= "http://graph.facebook.com/<facebook_id>/picture";
	public const string URL_PRIVACYPOLICY				= "http://maker.example/privacypolicy/";
	public const string URL_FACEBOOK					= "http://www.facebook.com/examplegame";
	public const string URL_TWITTER						= "http://twitter.com/#!/ExampleGame";
	public const string URL_RECOMMEND					= "http://game.example/recommend/";
	public const string URL_MARKET						= "https://play.google.com/store/apps/details?id=com.example.game";
	public const string URL_HOUSEAD_DEFAULT				= "http://game.example";
	public const string URL_APPLIPROMOTION_ANDROID		= "http://ad.applipromotion.com/v2h/wall?os=android&ak=YOUR_APP_KEY";
	public const string URL_BANNER_ANDROID				= "https://play.google.com/store/apps/details?id=com.example.cardgame";
	public const string URL_GET_INTERSTITIALAD_TIMES     = "http://app.game.example/dx/interstitialad/";
	public const string URL_GET_INTERSTITIALAD_TIMES_IOS = "http://app.game.example/dx/interstitialadios/";
	public const string URL_APNS_REGISTER_IOS			 = "http://app.game.example/dx/apns/register/";
	public const string URL_GET_STAGEWUNLOCK_ITEM		 = "http://app.game.example/dx/stageunlockitem/";


	public const string URL_TALBETO_PRIVACYPOLICY		 = "http://platform.example/agreement.html";
	public const string URL_TALBETO_ABOUT				 = "http://www.facebook.com/examplegame";
	
	/// <summary>
	/// Unlike the constants these are mutable static fields, so code can flip a switch at runtime
	/// and every later read sees the new value.
	/// </summary>
	public static bool DEBUG_FUNCTION = false;
	public static bool DX_LITE = false;
	public static bool DX_IOS_FREE = false;
	public static bool FULL_VERSION = false;
	public static bool CAPSULE_STAGE = true;
	public static bool APPLI_PROMOTION = false;
	public static bool BANNER = false;
	public static bool OPEN_FEINT = false;
	
	/// <summary>
	/// Keys run 1 to 5; keys 2 and 5 share the value "3", so values cannot be turned back into
	/// unique keys. Looking up any other key throws KeyNotFoundException, and because the field is
	/// not readonly the whole table can be swapped.
	/// </summary>
	public static Dictionary<int, string> DX_LITE_STAGE = new Dictionary<int, string>()
	{
		{1, "2"},
		{2, "3"},
		{3, "4"},
		{4, "5"},
		{5, "3"}
	};
}
