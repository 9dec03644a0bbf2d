using System;


public class ShopItemInfo
{
	//ID
	///<value> ID </value>
	public int ID { get; set; }
	
	//表示名
	///<value> 表示名 </value>
	public string DisplayName { get; set; }
	
	//説明文
	///<value> 説明 </value>
	public string Description { get; set; }
	
	//アイテムタイプ
	///<value> アイテムタイプ </value>
	public int ItemType { get; set; }	
	
	//パラメータ
	///<value> パラメータ </value>
	public string Param { get; set; }

	//購入可否
	public enum Purchasable
	{
		Disable,	// 購入不可
		OnlyOnce,	// 一回だけ
		Repeatable,	// 何度も
		Tour		// ツアー (旧課金定型)
	};

	//購入可否
	///<value> 購入可否 </value>
	public Purchasable PurchaseType { get; set; }
	
	//商品ID
	///<value> 商品ID </value>
	public string ProductID { get; set; }
	
	//価格
	///<value> 価格 </value>
	public int Price { get; set; }

	// 流通量
	///<value> 流通量 </value>
	public string Distribution { get; set; }
 
	///<summary>
	///ショップ用マスターデータからデータを生成します
	///</summary>
	public ShopItemInfo(
		int id,
		string displayName,
		string description,
		int itemType,
		string param,
		Purchasable purchaseType,		
		string productId,		
		int price,
        string distribution
		)
	{
		this.ID = id;
		this.PurchaseType = purchaseType;
		this.ProductID = productId;
		this.DisplayName = displayName;
		this.Description = description;
		this.Price = price;
		this.ItemType = itemType;	
		this.Param = param;
        this.Distribution = distribution;
		
		//改行対応
		this.DisplayName = this.DisplayName.Replace("\\n","\n");
		this.Description = this.Description.Replace("\\n","\n");
        this.Distribution = this.Distribution.Replace("\\n", "\n");
    }

	//アイテムタイプ
	public enum Type
	{
		SetItem,			// セットアイテム
		SystemUnlock,		// システム解放
		Stage,				// ステージ解放
		PowerUp,			// ゲームパワーアップ
		UnUsable,			// 未使用
		Tour,				// ツアー解放
	};	

	//---------------------------------------------
	/**
	 * 一度だけ購入可能なアイテムかの判定
	 */
	public bool IsOnlyOnce() {
		return ( PurchaseType == Purchasable.OnlyOnce );
	}		                                    
}
