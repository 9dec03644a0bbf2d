/*
 * A dialog for buying one shop item. Create instantiates the prefab under a parent and calls Init,
 * which stores the close callback, loads the ShopItemInfo and fills the widgets that Awake found.
 * A purchase click subscribes to PurchaseManager's completion and error events and then requests
 * the product, and whichever handler fires removes both subscriptions. On success the purchased
 * item or pack is added to the save data, which is saved before the dialog closes.
 */
using System;
using UnityEngine;

public class ItemPurchaseDialog : ScaleInDialog
{
	private const string PREFAB_PATH = "Prefabs/Common/ItemPurchaseDialog";

	private UISprite ThumbnailSprite { get; set; }
	private UILabel TitleLabel { get; set; }
	private UILabel DescriptionLabel { get; set; }
	private UILabel PriceLabel { get; set; }

	private ShopItemInfo Info { get; set; }
	private bool IsSoldOut { get; set; }
	private int PrevStock { get; set; }

	public static void Create(int itemID, Action closeCallback = null, GameObject parent = null) {
		GameObject dialogObj = Helper.InstantiateWithParent(PREFAB_PATH, parent ?? AppManager.CurrentSceneObject);
		ItemPurchaseDialog dialog = dialogObj.GetComponent<ItemPurchaseDialog>();
		dialog.Init(itemID, closeCallback);
	}

	void Awake()
	{
		ThumbnailSprite = Helper.FindChildComponent<UISprite>(gameObject, "Thumbnail");
		TitleLabel = Helper.FindChildComponent<UILabel>(gameObject, "TitleLabel");
		DescriptionLabel = Helper.FindChildComponent<UILabel>(gameObject, "DescriptionLabel");
		PriceLabel = Helper.FindChildComponent<UILabel>(gameObject, "PriceLabel");

		InitDialog();
	}

	private void Init(int itemID, Action closeCallback)
	{
		// Stored in the base class's close-finish action, so the caller's callback, such as
		// UpdateState, runs when the dialog closes.
		_closeFinishAction = closeCallback;
		Info = DataManager.GetShopItemInfo(itemID);
		Setup();
	}

	public void Setup()
	{
		// Only one-time items can be sold out, and one is sold out once the save already holds at
		// least one of it.
		IsSoldOut = Info.IsOnlyOnce() && DataManager.SaveData.GetItemCount(Info.ID) > 0;

		ThumbnailSprite.spriteName = ItemData.IconSpriteNameMap[Info.ID];
		// Text from the data contains a backslash followed by n, which becomes a real line break
		// here.
		TitleLabel.text = Info.DisplayName.Replace("\\n", "\n");
		DescriptionLabel.text = Info.Description.Replace("\\n", "\n");
		// The price text is set first and then replaced: sold out takes precedence, then a price
		// of 0 shows the free label.
		PriceLabel.text =  "￥" + Info.Price.ToString();
		if (IsSoldOut) {
			PriceLabel.text = "  SOLD OUT";
		} else if (Info.Price == 0) {
			PriceLabel.text = " 無料";
		}
	}

	private void ItemPurchasedEffect()
	{
		if(Info.ItemType == (int)ShopItemType.Pack)
		{
			// Param is a comma-separated list of id-count pairs: "3-2,5-1" adds two of item 3 and
			// one of item 5, and each pair is reported separately.
			string[] itemArray = Info.Param.Split(',');
			foreach(string itemVal in itemArray)
			{
				int id = int.Parse(itemVal.Split('-')[0]);
				int num = int.Parse(itemVal.Split('-')[1]);
				DataManager.SaveData.AddItem(id, num, 999);			
				SeltabexGoogleAnalytics.sendEvent_BuyItem(id.ToString(), SeltabexGoogleAnalytics.getMapCourseStageUri(), num);
			}
		}
		else if(Info.ItemType == (int)ShopItemType.Hammer)
		{
			// Every type other than a pack adds one unit of this item's own ID.
			DataManager.SaveData.AddItem(Info.ID, 1, 999);
			SeltabexGoogleAnalytics.sendEvent_BuyItem(Info.ID.ToString(), SeltabexGoogleAnalytics.getMapCourseStageUri(), 1);
		}
		else if(Info.ItemType == (int)ShopItemType.Revive)
		{
			DataManager.SaveData.AddItem(Info.ID, 1, 999);
			SeltabexGoogleAnalytics.sendEvent_BuyItem(Info.ID.ToString(), SeltabexGoogleAnalytics.getMapCourseStageUri(), 1);
		}
		else if(Info.ItemType == (int)ShopItemType.UnityChan)
		{
			DataManager.SaveData.AddItem(Info.ID, 1, 999);
			SeltabexGoogleAnalytics.sendEvent_BuyItem(Info.ID.ToString(), SeltabexGoogleAnalytics.getMapCourseStageUri(), 1);
		}
		else if(Info.ItemType == (int)ShopItemType.HoppingRacePenguin)
		{
			DataManager.SaveData.AddItem(Info.ID, 1, 999);
			SeltabexGoogleAnalytics.sendEvent_BuyItem(Info.ID.ToString(), SeltabexGoogleAnalytics.getMapCourseStageUri(), 1);
		}
		else if(Info.ItemType == (int)ShopItemType.BigHandlePenguin)
		{
			DataManager.SaveData.AddItem(Info.ID, 1, 999);
			SeltabexGoogleAnalytics.sendEvent_BuyItem(Info.ID.ToString(), SeltabexGoogleAnalytics.getMapCourseStageUri(), 1);
		}
	}

	public void OnPurchaseClick_FromNGUI()
	{
		// A sold-out item plays only an error sound, and when CheckOnline fails no purchase is
		// started here.
		if (IsSoldOut)
		{
			AudioManager.SeOut(SeDataIndex.SE_ERROR);
		}
		else if (AppManager.CheckOnline()) 
		{
			AudioManager.SeOut(SeDataIndex.SE_KETTEI);
			// The notice becomes the forefront dialog, and both handlers later turn it into a
			// confirmation through GetForefront.
			CommonDialog.CreateNotice("通信中...", false, false);
			// The handlers are subscribed before Purchase is called, so a result that arrives
			// straight away is still caught.
			PurchaseManager.OnPurchaseComplete += OnPurchaseComplete;
			PurchaseManager.OnPurchaseError += OnPurchaseError;
			PurchaseManager.Purchase(Info.ProductID);
		}
	}

	void OnPurchaseComplete(string productId, DateTime purchaseTime)
	{
		// Both subscriptions are removed first so that each request is handled only once.
		PurchaseManager.OnPurchaseComplete -= OnPurchaseComplete;
		PurchaseManager.OnPurchaseError -= OnPurchaseError;
		CommonDialog.GetForefront().SetConfirm("ＯＫ", Info.DisplayName + "\nを購入しました。", null, true);
		// The item is granted and saved before Close, so the close callback sees the new counts.
		ItemPurchasedEffect();
		DataManager.Save();
		Close();
	}

	void OnPurchaseError()
	{
		PurchaseManager.OnPurchaseComplete -= OnPurchaseComplete;
		PurchaseManager.OnPurchaseError -= OnPurchaseError;
		CommonDialog.GetForefront().SetConfirm("ＯＫ", "購入に失敗しました。", null, true);
	}
}
