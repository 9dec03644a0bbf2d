/// <summary>
/// 所持アイテムの ID (ItemData の ID)
/// </summary>
public enum ItemID
{
	/// <summary>
	/// Values equal the ItemData IDs, so (int)ItemID serves directly as a GetItemCount key.
	/// </summary>
	PRESENT_FOR_FRIEND = ItemData.ID_REVIVE_FRAGMENT,	// 友だちからもらう復活の卵の破片
	REVIVE = ItemData.ID_REVIVE,						// 復活の卵
}
