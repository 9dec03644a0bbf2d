/*
 * Shows one shop product on a pane and runs its purchase. Start waits until the database is ready,
 * fetches the item's info and fills the labels, and Update refills them whenever life minus life
 * max changes. A click is guarded by a static flag that every pane shares. It subscribes to
 * PurchaseManager's completion and error events and then starts the purchase. Either handler
 * unsubscribes and clears the flag, and completion also grants the items, saves, refreshes the
 * pane and calls the optional callback.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class ShopItemPane : MonoBehaviour
{
	[SerializeField]
	int ItemID;

	enum ItemType : int {
		LifeAddition,
		LifeMaxUp,
		StageUnlock,
		TourUnlock
	};

	private Action _purchaseCallback;

	// Use this for initialization
	void Awake () {
		ThumbnailSprite = Helper.FindChildComponent<UISprite>( gameObject, "Thumbnail" );
		TitleLabel = Helper.FindChildComponent<UILabel>     ( gameObject, "TitleLabel" );
		DescriptionLabel = Helper.FindChildComponent<UILabel>( gameObject, "DescriptionLabel" );
		PriceLabel = Helper.FindChildComponent<UILabel>     ( gameObject, "PriceLabel" );
	}

	IEnumerator Start () {
		// Info is fetched only once the database is ready, and Setup reads Info, so Setup runs
		// after this wait.
		while ( DataManager.IsReadyDatabase == false ) {
			yield return 0;
		}
		Info = DataManager.GetShopItemInfo( ItemID );
		Setup();
	}

	/// <summary>
	/// ２重処理しないための排他的フラグ
	/// </summary>
	private static bool _isSelected = false;
	/// <summary>
	/// One flag is shared by every pane, so while any purchase is pending, clicks on all panes are
	/// ignored. OnClick sets it, and each exit path clears it again.
	/// </summary>
	public static bool IsSelected {
		get { return _isSelected; }
		set { _isSelected = value; }
	}

	public Action PurchaseCallback {
		set { _purchaseCallback = value; }
	}

	private ItemType	Type				{ get; set; }
	private UISprite	ThumbnailSprite		{ get; set; }
	private UILabel		TitleLabel			{ get; set; }
	private UILabel		DescriptionLabel	{ get; set; }
	private UILabel		PriceLabel			{ get; set; }

	private ShopItemInfo Info				{ get; set; }
	private bool IsSoldOut					{ get; set; }

	private int PrevStock					{ get; set; }

	void Update () {
		// For example, life 7 with max 5 gives 2. Any change from the previous frame re-runs
		// Setup, so the sold-out state and labels follow the player's life.
		int stock = LifeManager.Life() - LifeManager.LifeMax();
		if (stock != PrevStock) {
			Setup();
		}

		PrevStock = stock;
	}

	public void Setup () {
		IsSoldOut = CheckSoldOut();

		ThumbnailSprite.spriteName = ItemData.IconSpriteNameMap[Info.ID];
		// Turns the two-character sequence backslash-n in the data into a real line break.
		TitleLabel.text = Info.DisplayName.Replace( "\\n", "\n" );
		DescriptionLabel.text = Info.Description.Replace( "\\n", "\n" );
		PriceLabel.text = "￥" + Info.Price;
		// Sold out takes priority over the price; the free text appears only for a zero price that
		// is not sold out.
		if ( IsSoldOut ) {
			PriceLabel.text = "  SOLD OUT";
		}
		// 0円だったら「無料」表記を行う
		else if( Info.Price == 0 ){
			PriceLabel.text = " 無料";
		}
	}

	private bool CheckSoldOut () {
		// Param is a comma-separated list of id-count pairs with quotes removed. It counts as sold
		// out if any pair would push the saved count past its cap, which is 999 when the id has no
		// MaxCountMap entry. For example, 998 owned plus 2 gives 1000, which is over 999. A pair
		// without a dash or a number makes int.Parse throw.
		if ( Info.ItemType == 0 ) {
			string[] param = Info.Param.Replace( "\"", string.Empty ).Split( ',' );
			foreach( string p in param ) {
				int itemId = int.Parse( p.Split( '-' )[0] );
				int itemCount = int.Parse( p.Split( '-' )[1] );
				int itemStock = DataManager.SaveData.GetItemCount( itemId );
				int itemMax = ItemData.MaxCountMap.ContainsKey( itemId ) ? ItemData.MaxCountMap[itemId] : 999;
				if ( itemStock + itemCount > itemMax ) {
					return true;
				}
			}
		}
		else {
			// Param holds a tour id, and the item counts as sold out once that tour is purchased.
			// A Param that is not a number counts as not sold out.
			if( Info.ItemType == 5 )
			{
				int tourID = 0;

				if(int.TryParse(Info.Param,out tourID) == true){
					if(DataManager.isPurcharsedTour(tourID) == true){
						return true;
					}else{
						return false;
					}
				}else{
					return false;
				}
			}

			// Any other non-zero type counts as sold out only when the item is once-only and
			// already owned.
			return Info.IsOnlyOnce() && DataManager.SaveData.GetItemCount( Info.ID ) > 0;
		}

		// Reached only for type 0, after every pair stayed within its cap.
		if ( Info.ID == 113 && DataManager.SaveData.GetItemCount( 107 ) > 0 ) {
			// 高速周回補助2本セットは高速周回補助があったら購入不可
			return true;
		}
		else if ( Info.ID == 112 && DataManager.SaveData.GetItemCount( 105 ) > 0 ) {
			// 周回補助1本セットは周回補助があったら購入不可
			return true;
		}

		return false;
	}

	/// <summary>
	/// Type 0 grants every id-count pair in Param. Types 1 to 5 each grant one of the shop item's
	/// own ID. Any other type grants nothing, and each grant is sent to analytics.
	/// </summary>
	private void ItemPurchasedEffect () {
		if ( Info.ItemType == 0 ) {
			foreach( string param in Info.Param.Replace( "\"", string.Empty ).Split( ',' ) ) {
				Debug.Log( "PurchasedItem: " + param );
				int itemId = int.Parse( param.Split( '-' )[0] );
				int itemCount = int.Parse( param.Split( '-' )[1] );
				DataManager.SaveData.AddItem( itemId, itemCount, 999 );
				SeltabexGoogleAnalytics.sendEvent_BuyItem(itemId.ToString(),"/shop",itemCount);
			}
		}
		else if ( Info.ItemType == 1 ) {
			DataManager.SaveData.AddItem( Info.ID, 1, 999 );
			SeltabexGoogleAnalytics.sendEvent_BuyItem(Info.ID.ToString(),"/shop",1);
		}
		else if ( Info.ItemType == 2 ) {
			DataManager.SaveData.AddItem( Info.ID, 1, 999 );
			SeltabexGoogleAnalytics.sendEvent_BuyItem(Info.ID.ToString(),"/shop",1);
		}
		else if ( Info.ItemType == 3 ) {
			DataManager.SaveData.AddItem( Info.ID, 1, 999 );
			SeltabexGoogleAnalytics.sendEvent_BuyItem(Info.ID.ToString(),"/shop",1);
		}
		else if ( Info.ItemType == 4 ) {
			DataManager.SaveData.AddItem( Info.ID, 1, 999 );
			SeltabexGoogleAnalytics.sendEvent_BuyItem(Info.ID.ToString(),"/shop",1);
		}
		else if ( Info.ItemType == 5 ) {
			DataManager.SaveData.AddItem( Info.ID, 1, 999 );
			SeltabexGoogleAnalytics.sendEvent_BuyItem(Info.ID.ToString(),"/shop",1);
		}
	}

	void OnClick () {
		// Ignores the click while any pane is mid-purchase or a dialog is open.
		if ( IsSelected || AppManager.IsShowingDialog() ) {
			return;
		}
		IsSelected = true;

		if ( IsSoldOut ) {
			AudioManager.SeOut( SeDataIndex.SE_ERROR );
			// Each early exit resets the shared flag; otherwise every pane would stay locked.
			IsSelected = false;
			return;
		}

		if ( AppManager.CheckOnline() == false ) {
			IsSelected = false;
			return;
		}

		AudioManager.SeOut( SeDataIndex.SE_KETTEI );
		CommonDialog.CreateNotice( "通信中...", false );	// Dialog
		// The handlers are attached before Purchase is called, so a result reported straight away
		// is not missed.
		PurchaseManager.OnPurchaseComplete += OnPurchaseComplete;
		PurchaseManager.OnPurchaseError += OnPurchaseError;
		PurchaseManager.Purchase( Info.ProductID );
	}

	private void OnPurchaseComplete ( string productId, DateTime purchaseTime ) {
		if ( Info.PurchaseType == ShopItemInfo.Purchasable.Tour )
		{// 旧課金定型対応形
			DataManager.SaveData.TourPurchasedFlagMap[productId] = true;
			DataManager.Save();
		}

		// Both handlers are removed on either outcome, so this pane does not react to later
		// purchases started elsewhere.
		PurchaseManager.OnPurchaseComplete -= OnPurchaseComplete;
		PurchaseManager.OnPurchaseError -= OnPurchaseError;
		IsSelected = false;
		ItemPurchasedEffect();

		// セーブ
		DataManager.Save();
	   
		// Setup runs after the grant so the sold-out state reflects the new item counts.
		CommonDialog.GetForefront().SetConfirm("ＯＫ",Info.DisplayName + "\nを購入しました。",null,true);
		Setup();

		if ( _purchaseCallback != null ) {
			_purchaseCallback();
		}
	}

	private void OnPurchaseError () {
		PurchaseManager.OnPurchaseComplete -= OnPurchaseComplete;
		PurchaseManager.OnPurchaseError -= OnPurchaseError;
		CommonDialog.GetForefront().SetConfirm("ＯＫ", "購入に失敗しました。", null,true);	// Dialog
		IsSelected = false;
	}

	private bool IsStockMaxEconomy ()
	{
		return false;
	}

	public void test (  )
	{
		Setup();
	}
}
