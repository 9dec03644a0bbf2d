// マスターデータの <Item> の itemType (AppManager.ItemPurchasedEffect、DataManager の ItemType 2/5 の扱いに合わせる)。
public enum ShopItemKind
{
	Shop_ItemKindPack = 2,	// 追加コース (StagePurchasedFlagMap)
	Extra_Pack = 5,			// ツアー解放 (TourPurchasedFlagMap)
}

// ItemPurchaseDialog が見るアイテムタイプ (0 はセット、1/3/4 は単品アイテム、5 はツアー)。
public enum ShopItemType
{
	Pack = 0,
	Hammer = 1,
	Revive = 3,
	UnityChan = 4,
	HoppingRacePenguin = 6,
	BigHandlePenguin = 7,
}
