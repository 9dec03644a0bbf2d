/*
 * Defines item ID numbers, per-item holding limits and tour numbers, and builds two static lookup
 * tables from them the first time the class's static members are touched. IconSpriteNameMap gives
 * a sprite name for each single item, pack and tour item ID. MaxCountMap gives the holding limit,
 * but only for the single items 101 through 109. The static constructor runs once, before either
 * map can be read, so callers always see both maps already filled.
 */
using System.Collections.Generic;


public class ItemData {

	// 復活の卵の数
	public const int NUM_OF_REVIVE_DIVIDE = 6; 

	// 復活の卵の破片
	public const int ID_REVIVE_FRAGMENT = 101;

	// 復活の卵
	public const int ID_REVIVE = 102;
	
	// ステージ解放
	public const int ID_STAGE_UNLOCK = 103;
	
	// 30秒ジャンピングタイヤ
	public const int ID_JUMP_TIRE = 104;
	
	// 3分ジャンピングタイヤ(無限ジャンプ)
	public const int ID_JUMP_TIRE_UNLIMITED = 105;
	
	// 30秒ハンドパワー
	public const int ID_HANDLE = 106;
	 
	// 無限パワー(2分)
	public const int ID_HANDLE_UNLIMITED = 107;

	// 30秒フライングタイヤ
	public const int ID_FLYING_TIRE = 108;
	
	// ゴーストバイクのプレゼント
	public const int ID_GHOST_BIKE = 109;	
		
	// 復活の卵SET
	public const int ID_REVIVE_SET = 110;
	
	// 無限セット
	public const int ID_UNLIMITED_SET = 111;
	
	// 30秒ジャンピングタイヤセット
	public const int ID_JUMP_TIRE_SET = 112;
	
	// 30秒ハンドパワーセット
	public const int ID_HANDLE_SET = 113;
	
	// 30秒フライングタイヤセット
	public const int ID_FLYING_TIRE_SET = 114;

	// ゴーストバイクセット
	public const int ID_GHOST_BIKE_SET = 115;

	// 復活の卵の破片の所持限界値
	public const int MAX_REVIVE_FRAGMENT = 999;
	
	// 復活の卵の所持限界値
	public const int MAX_REVIVE = 99;
	
	// ステージ解放アイテムの所持限界値
	public const int MAX_STAGE_UNLOCK = 999;
	
	// 30秒ジャンピングタイヤの所持限界値
	public const int MAX_JUMP_TIRE = 30;
	
	// 3分ジャンピングタイヤ(無限ジャンプ)の所持限界値
	public const int MAX_JUMP_TIRE_UNLIMITED	= 1;
	
	// 30秒ハンドパワーの所持限界値
	public const int MAX_HANDLE = 30;
	
	// 3分ハンドパワー(無限ハンドパワー)の所持限界値
	public const int MAX_HANDLE_UNLIMITED = 1;

	// 30秒フライングタイヤの所持限界値
	public const int MAX_FLYING_TIRE = 30;

	// ゴーストバイクのプレゼントの所持限界値
	public const int MAX_GHOST_BIKE = 30;

	/*ver 1.3.0 修正・追加 ここから*/
	// ツアー関連
	// ツアー館：銀河
	public const int TOUR_GALAXY				= 2;	
	// ツアー館：時空
	public const int TOUR_TIMESLIP				= 3;	
	// ツアー館：星の都
	public const int TOUR_WORLD2				= 4;	
    // ツアー館：星のかけら
	public const int TOUR_WORLD_EXTRA			= 5;	
	// ツアー館：銀河系のかけら
	public const int TOUR_GALAXY_EXTRA			= 6;	
	// ツアー館：次元のかけら
	public const int TOUR_TIMESLIP_EXTRA		= 7;	
	
	/// <summary>
	/// These ID_TOUR_* values (1301–1306) are the keys used in IconSpriteNameMap. The TOUR_*
	/// numbers 2–7 above are a separate numbering and appear in neither map.
	/// </summary>
	public const int ID_TOUR_GALAXY				= 1301;
	public const int ID_TOUR_TIMESLIP			= 1302;
	public const int ID_TOUR_WORLD2				= 1303;
	public const int ID_TOUR_WORLD_EXTRA		= 1304;
	public const int ID_TOUR_GALAXY_EXTRA		= 1305;
	public const int ID_TOUR_TIMESLIP_EXTRA		= 1306;
	/*ver 1.3.0 修正・追加 ここまで*/

	//アイテムID:アイコンスプライト名の対応表
	public static Dictionary<int, string> IconSpriteNameMap;
	//アイテムID:上限値の対応表
	public static Dictionary<int, int> MaxCountMap;

	/// <summary>
	/// Dictionary.Add throws on a repeated key, so each ID may be added only once per map. An
	/// exception here surfaces as TypeInitializationException and leaves ItemData unusable for the
	/// rest of the run.
	/// </summary>
	static ItemData() {
		IconSpriteNameMap = new Dictionary<int, string>();
		MaxCountMap = new Dictionary<int, int>();

		IconSpriteNameMap.Add(ID_REVIVE_FRAGMENT   ,  "img_item_kakera");
		IconSpriteNameMap.Add(ID_REVIVE            ,  "img_item_kumonoito");
		// The stage unlock item still gets an entry, so looking up its ID finds a key instead of
		// throwing.
		IconSpriteNameMap.Add(ID_STAGE_UNLOCK      ,  string.Empty);
		IconSpriteNameMap.Add(ID_JUMP_TIRE         ,  "img_item_3danchari");
		IconSpriteNameMap.Add(ID_JUMP_TIRE_UNLIMITED,  "img_item_3dancharieikyu");
		IconSpriteNameMap.Add(ID_HANDLE            ,  "img_item_handle");
		IconSpriteNameMap.Add(ID_HANDLE_UNLIMITED  ,  "img_item_handleeikyu");
		IconSpriteNameMap.Add(ID_FLYING_TIRE       ,  "img_item_mugenchari");
		IconSpriteNameMap.Add(ID_GHOST_BIKE        ,  "img_item_yurei");
		// Pack IDs reuse the sprite name of their single item: ID_REVIVE_SET (110) and ID_REVIVE
		// (102) resolve to the same name. ID_UNLIMITED_SET is the only pack with its own name.
		IconSpriteNameMap.Add(ID_REVIVE_SET        ,  "img_item_kumonoito");
		IconSpriteNameMap.Add(ID_UNLIMITED_SET     ,  "img_item_otokupack");
		IconSpriteNameMap.Add(ID_JUMP_TIRE_SET     ,  "img_item_3danchari");
		IconSpriteNameMap.Add(ID_HANDLE_SET        ,  "img_item_handle");
		IconSpriteNameMap.Add(ID_FLYING_TIRE_SET   ,  "img_item_mugenchari");
		IconSpriteNameMap.Add(ID_GHOST_BIKE_SET    ,  "img_item_yurei");
		
		/*ver 1.3.0 修正・追加 ここから*/
		IconSpriteNameMap.Add(ID_TOUR_GALAXY	   ,  "icon_shop_g1");
		IconSpriteNameMap.Add(ID_TOUR_TIMESLIP	   ,  "icon_shop_t1");
		IconSpriteNameMap.Add(ID_TOUR_WORLD2	   ,  "icon_shop_w2");
		IconSpriteNameMap.Add(ID_TOUR_WORLD_EXTRA  ,  "icon_shop_w3");
		IconSpriteNameMap.Add(ID_TOUR_GALAXY_EXTRA ,  "icon_shop_g2");
		IconSpriteNameMap.Add(ID_TOUR_TIMESLIP_EXTRA  ,  "icon_shop_t2");
		/*ver 1.3.0 修正・追加 ここまで*/
		
		MaxCountMap.Add(ItemData.ID_REVIVE_FRAGMENT,    ItemData.MAX_REVIVE_FRAGMENT);
		// Together with the entry above, this table covers only IDs 101–109. Pack IDs 110–115 and
		// the tour IDs are absent, so reading them with the indexer throws KeyNotFoundException;
		// check with TryGetValue or ContainsKey first.
		MaxCountMap.Add(ItemData.ID_REVIVE,             ItemData.MAX_REVIVE);
		MaxCountMap.Add(ItemData.ID_STAGE_UNLOCK,       ItemData.MAX_STAGE_UNLOCK);
		MaxCountMap.Add(ItemData.ID_JUMP_TIRE,          ItemData.MAX_JUMP_TIRE);
		MaxCountMap.Add(ItemData.ID_JUMP_TIRE_UNLIMITED,ItemData.MAX_JUMP_TIRE_UNLIMITED);
		MaxCountMap.Add(ItemData.ID_HANDLE,             ItemData.MAX_HANDLE);
		MaxCountMap.Add(ItemData.ID_HANDLE_UNLIMITED,   ItemData.MAX_HANDLE_UNLIMITED);
		MaxCountMap.Add(ItemData.ID_FLYING_TIRE,        ItemData.MAX_FLYING_TIRE);
		MaxCountMap.Add(ItemData.ID_GHOST_BIKE,        	ItemData.MAX_GHOST_BIKE);
	}
}
