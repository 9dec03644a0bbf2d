/*
 * Gathers the integer codes the stage-item code matches on: item kind numbers, indices into each
 * item's parameters array, values stored at some of those indices, and player-effect ids. Most
 * kind numbers count up by one from 3000, but three kinds break the run with far lower numbers.
 * Parameter indices apply per item kind, so many names share a slot number without clashing.
 */
using UnityEngine;

// 自機 (SeltabexVehicle) が取るステージアイテムの種類 (Mechanics.mechanicsId).
// この木のコース作成 (StageData.AddStage) はこれらの種類を作らない: 別の版の番号は残っていないので,
// コースの番号 (0..2060) と重ならない 3000 番台に並べる. ライダー変身の3種は ITEM_RANDOM が
// ITEM_RIDER_TRANSFORM_ROBOT + 0..2 で選ぶので連番. ただし GOAL, COIN1000, ITEM_DRAGON はコースが作る番号 (IsCoin が返す).
public static class STAGEITEM
{
	/// <summary>
	/// The run skips 3024, 3041 and 3051, which are the list positions held by COIN1000, GOAL and
	/// ITEM_DRAGON. Kind numbers must stay distinct, because two constants with the same value
	/// cannot be told apart by any comparison.
	/// </summary>
	public const int AIR_RABBIT_BASKET = 3000;
	public const int AIR_RABBIT_PLAIN_PINK = 3001;
	public const int ALICE = 3002;
	public const int BEAUTIFULEYES_FLOWER = 3003;
	public const int BEE_NEEDLE = 3004;
	public const int BIG_COIN = 3005;
	public const int BIG_DIE = 3006;
	public const int BIRD = 3007;
	public const int BIRD_FULAN = 3008;
	public const int BIRD_FULAN_WING = 3009;
	public const int BIRD_HIVER = 3010;
	public const int BIRD_KOKOROBOI_FLEEN_CRAZY = 3011;
	public const int BIRD_KOKOROBOI_FLEEN_FLYING = 3012;
	public const int BIRD_KOKOROBOI_FLEEN_IDLE = 3013;
	public const int BIRD_KOKOROBOI_LION_FLYING = 3014;
	public const int BIRD_SASAYUKI_FLEEN_FLYING = 3015;
	public const int BIRD_UMINEKO = 3016;
	public const int BOIN = 3017;
	public const int BUNBAN_CAPSULE = 3018;
	public const int BUTTERFLY = 3019;
	public const int BUTTERFLY_HORYUJI = 3020;
	public const int BUTTERFLY_SAPO = 3021;
	public const int CANNON = 3022;
	public const int COIN = 3023;
	public const int COIN1000 = 2028;	// コースの COIN_HORIZON_UP (StageData.AddStage: parameters[0] 状態, [1] コイン番号)
	public const int COIN1000_BANMORI = 3025;
	public const int COIN1000_GITAN = 3026;
	public const int COIN1000_GUARDIAN = 3027;
	public const int COIN1000_NAKED_MOLE_RAT = 3028;
	public const int COIN1000_NYORONYORO = 3029;
	public const int COIN1000_VOLT_GUARD = 3030;
	public const int COIN_TAKO = 3031;
	public const int CONVEYOR = 3032;
	public const int CUSHION = 3033;
	public const int DIE = 3034;
	public const int DIE_WITH_COIN = 3035;
	public const int DIE_WITH_WAVE = 3036;
	public const int DRAGON_FULAN = 3037;
	public const int EDEN_BARRIER = 3038;
	public const int FALL_SPRING = 3039;
	public const int GLACIER_BRIDGE = 3040;
	public const int GOAL = 198;	// コースの GOAL_R (StageData.AddStage, IsCoin が返す)
	public const int GOAL_ZIFF = 3042;
	public const int HIBASHIRA = 3043;
	public const int HIVER = 3044;
	public const int HUMBERT = 3045;
	public const int INVISIBLE_WALL = 3046;
	public const int ITEM_CANE = 3047;
	public const int ITEM_COBWEB = 3048;
	public const int ITEM_CRAYON_TRANSFORM_AEROPLANE = 3049;
	public const int ITEM_CRAYON_TRANSFORM_CRAYOLION = 3050;
	public const int ITEM_DRAGON = 100;	// コースの ITEM_HORIZON_UP (StageData.AddStage). コースのアイテムをドラゴンとしたのは仮の決め (ボスコースで炎を吐くため)
	public const int ITEM_DREAM_VEGAS = 3052;
	public const int ITEM_DRILL = 3053;
	public const int ITEM_FROG = 3054;
	public const int ITEM_GLIDER = 3055;
	public const int ITEM_JET = 3056;
	public const int ITEM_KONPEITO = 3057;
	public const int ITEM_MAHOUTSUKAINOYOUSEI_FLORA = 3058;
	public const int ITEM_MAHOUTSUKAINOYOUSEI_MERMAID = 3059;
	public const int ITEM_MAHOUTSUKAINOYOUSEI_TWINKLE = 3060;
	public const int ITEM_MAX_FLARE = 3061;
	public const int ITEM_NINJA = 3062;
	public const int ITEM_PROPELLER = 3063;
	public const int ITEM_RABBIT = 3064;
	/// <summary>
	/// Worked example of the random pick: an offset of 2 gives 3110 + 2 = 3112, which is
	/// ITEM_RIDER_TRANSFORM_WIND.
	/// </summary>
	public const int ITEM_RANDOM = 3065;
	public const int ITEM_SWORD = 3066;
	public const int ITEM_SYMBOL = 3067;
	public const int ITEM_TRANSFORM_HELICOPTOR = 3068;
	public const int ITEM_TRANSFORM_SCRAPFLAME = 3069;
	public const int ITEM_TRANSFORM_UMBRELLA = 3070;
	public const int ITEM_TUMBLEWEED = 3071;
	public const int ITEM_WING = 3072;
	public const int MAXIMUM_HEART = 3073;
	public const int MOVE_DOOR = 3074;
	public const int MOVE_FLOOR = 3075;
	public const int MUMMY_RED = 3076;
	public const int MUMMY_YELLOW = 3077;
	public const int MUSHROOM_BEE = 3078;
	public const int MUSHROOM_BEE_RED = 3079;
	public const int MUSHROOM_BEE_YELLOW = 3080;
	public const int MUSHROOM_FULAN = 3081;
	public const int NEEDLE = 3082;
	public const int NIJUKEN = 3083;
	public const int NIJUKEN_FULAN = 3084;
	public const int NIJUKEN_MUMMY = 3085;
	public const int NUSKUMA = 3086;
	public const int NUSKUMA_RED = 3087;
	public const int NUS_BALLOON = 3088;
	public const int PRINCESS_PRECURE_DARKNESS = 3089;
	public const int PRISMSTONE_BLUE = 3090;
	public const int PRISMSTONE_RED = 3091;
	public const int PRISMSTONE_YELLOW = 3092;
	public const int RABBIT = 3093;
	public const int REVERSE_GRAVITY = 3094;
	public const int RIVAL = 3095;
	public const int SASAYUKI_REGULATION = 3096;
	public const int SASAYUKI_REGULATION_HORIZONTAL1000 = 3097;
	public const int SASAYUKI_REGULATION_HORIZONTAL500 = 3098;
	public const int SASAYUKI_REGULATION_VERTICAL1500 = 3099;
	public const int SPECIAL_COIN = 3100;
	public const int SPIKE_BALL = 3101;
	public const int SWING = 3102;
	public const int SWORD_OFFICER = 3103;
	public const int TAKOYAKI = 3104;
	public const int TRAMOLINE = 3105;
	public const int WIND_LEFT = 3106;
	public const int WIND_RIGHT = 3107;
	public const int YOUSEI_CURE_FLORA = 3108;
	public const int YOUSEI_CURE_MERMAID = 3109;
	/// <summary>
	/// These three must stay 3110, 3111 and 3112, in this order and with no gap. The random pick
	/// adds 0, 1 or 2 to the first, so inserting or renumbering one would send the random item to
	/// the wrong transform.
	/// </summary>
	public const int ITEM_RIDER_TRANSFORM_ROBOT = 3110;
	public const int ITEM_RIDER_TRANSFORM_TANK = 3111;
	public const int ITEM_RIDER_TRANSFORM_WIND = 3112;

	// プリパラのスポットライトの並び (MainGame.setPriparaSpotLightOrder)
	public const int PRISMSTONEPARA_DRAW_FIVE = 5;
	public const int PRISMSTONEPARA_DRAW_SIX = 6;
	public const int PRISMSTONEPARA_DRAW_TWENTYSIX = 26;
}

// ステージアイテムの parameters[] の添字と値
public static class STAGEPARA
{
	// 添字: 状態 (取った/生きている) は 0 番
	public const int COINTYPE_NORMAL = 0;
	public const int ITEMTYPE_NORMAL = 1;	// コースのアイテム (StageData.AddStage の ITEM_HORIZON_UP など) は [0] がアニメ, [1] が状態
	/// <summary>
	/// Each kind reads its own parameters array, so BIRDSTATE, TRAMOLINE_STATE and the rest below
	/// can all be slot 0. Only names used on the same item kind need different slots.
	/// </summary>
	public const int BIRDSTATE = 0;
	public const int TRAMOLINE_STATE = 0;
	public const int ITEM_CANE_STATUS = 0;
	public const int PRISMSTONE_MIXBARE = 0;
	public const int COBWEB_TYPE = 0;
	public const int BUNBAN_TYPE = 0;
	public const int PRINCESS_PRECURE_CURE_FLORA = 0;
	public const int PRINCESS_PRECURE_CURE_MERMAID = 0;
	public const int PRINCESS_PRECURE_CURE_TWINKLE = 0;
	public const int PRISMSTONE_RED = 0;
	public const int PRISMSTONE_BLUE = 0;
	public const int PRISMSTONE_YELLOW = 0;

	// 添字: 強さ・時間など (1 番から)
	public const int COIN1000VALUE = 1;
	public const int WIND_POW = 1;
	public const int TRAMOLINE_POW = 1;
	public const int SWITCHITEMPOWER_POW = 1;
	public const int MECHA_SACRIFICE = 1;
	public const int ITEMJET_RATIO = 1;
	public const int ITEM_TRANSFORM_SCRAPFLAME_TIME = 1;
	/// <summary>
	/// Scrap flame reads slot 1 for its time and slot 2 for its extra value, so its parameters
	/// array needs at least three entries.
	/// </summary>
	public const int ITEM_TRANSFORM_SCRAPFLAME_PARA = 2;
	public const int ITEM_TRANSFORM_HELICOPTOR_TIME = 1;
	public const int ITEM_TRANSFORM_UMBRELLA_TIME = 1;
	public const int ITEM_RIDER_TRANSFORM_WIND_PARA = 1;
	public const int ITEM_CRAYON_TRANSFORM_AEROPLANE_PARA = 1;
	/// <summary>
	/// The cane spans slots 0 to 4 (status, item, get, count, wait frame), so a cane's parameters
	/// array needs at least five entries. Reading slot 4 of a shorter array throws
	/// IndexOutOfRangeException.
	/// </summary>
	public const int ITEM_CANE_ITEM = 1;
	public const int ITEM_CANE_GET = 2;
	public const int ITEM_CANE_COUNT = 3;
	public const int ITEM_CANE_WAIT_FRAME = 4;
	/// <summary>
	/// Gitan shares COIN1000VALUE at slot 1 and adds its mode speed, mode counter and bomb counter
	/// at slots 2 to 4.
	/// </summary>
	public const int COIN1000_GITAN_MODE_SPEED = 2;
	public const int COIN1000_GITAN_MODE_COUNTER = 3;
	public const int COIN1000_GITAN_BOMB_COUNTER = 4;
	public const int TUTORIAL = 2;

	// 値: BIRDSTATE
	public const int ALIVE = 0;
	/// <summary>
	/// For example, a bird whose parameters[BIRDSTATE] reads 1 is dead.
	/// </summary>
	public const int DEAD = 1;
}

// parameters[STAGEPARA.COINTYPE_NORMAL] の値
public static class COINTYPE
{
	public const int NORMAL = 0;
	/// <summary>
	/// For example, a coin with parameters[0] == 1 has already been eaten.
	/// </summary>
	public const int EATEN = 1;
}

// parameters[STAGEPARA.ITEMTYPE_NORMAL] の値
public static class ITEMTYPE
{
	public const int NORMAL = 0;
	/// <summary>
	/// Unlike the coin flag, this flag sits at slot 1, so an equipped item has parameters[1] == 1
	/// and slot 0 is left to other data.
	/// </summary>
	public const int EQUIPPED = 1;
}

// 自機のエフェクト (MainGame.SetMySeltabexEffect)
public enum CHARIEFFECT_FRAME
{
	NONE = 0,
	FIRE_CANNON = 1,
}
