// Shop and purchases, gatya, skins, lives and presents, Grand Prix: driven from the Player's start as the player's taps.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ShopTests : TestGame
    {
        const string TourProduct = "com.solrefen.charisodx.galaxy_tour";

        static void Tap(string obj, string method, float wait = 1f)
        {
            // Sends the handler message to a named object as a tap would, then runs the engine for
            // wait seconds so that the scene changes, tweens and dialogs it starts can settle.
            Send(obj, method);
            Engine.RunSeconds(wait);
        }

        static T Find<T>(string obj) where T : Component
        {
            // GameObject.Find sees only active objects, so the assert fails at once with the path
            // instead of a null reference later.
            var go = GameObject.Find(obj);
            Assert.True(go != null, "no active object " + obj);
            return go.GetComponent<T>();
        }

        static string Label(string path) { return Find<UILabel>(path).text; }

        /// <summary>Title, start, then a menu button of the common menu.</summary>
        void ToMenu(string click)
        {
            BootToTourMap();
            Tap("CommonMenu", click, 2f);
        }

        [Fact]
        public void TheShopSellsTheDatabaseItemsAndAPurchaseTheBillingLeavesUnpaidGrantsNothing()
        {
            ToMenu("OnShopClick_FromNGUI");
            Assert.Equal("SceneShop", AppManager.CurrentSceneName);
            Assert.Equal("無限セット", Label("ShopItemPane111/TitleLabel"));
            Assert.Equal("￥500", Label("ShopItemPane111/PriceLabel"));
            Assert.Equal("銀河ツアー", Label("ShopItemPane1301/TitleLabel"));

            // No approval is queued, so the purchase stays unpaid. The failure dialog shows,
            // neither item of the pack is granted and the price label is unchanged.
            Tap("ShopItemPane111", "OnClick");
            Assert.Contains(Log, l => l.Contains("unlimited_pack: not paid"));
            Assert.Equal("購入に失敗しました。", CommonDialog.GetForefront().MessageText);
            Assert.Equal(0, DataManager.SaveData.GetItemCount(105));
            Assert.Equal(0, DataManager.SaveData.GetItemCount(107));
            Assert.Equal("￥500", Label("ShopItemPane111/PriceLabel"));
            CommonDialog.CloseForefront();
            Engine.RunSeconds(1f);

            // a restore finds nothing: no tour, no item
            Tap("CommonMenu", "OnRestoreClick_FromNGUI", 2f);
            Assert.False(DataManager.isPurcharsedTour(2));
            Assert.Equal(0, DataManager.SaveData.GetItemCount(105));
            Assert.DoesNotContain(DataManager.SaveData.TourPurchasedFlagMap, p => p.Value);
        }

        [Fact]
        public void AnApprovedPurchaseGrantsThePackOnceTheTourAndTheStage()
        {
            ToMenu("OnShopClick_FromNGUI");

            // TestApproveNext queues an approval for the next purchase of that product id; without
            // it the purchase fails as in the test above.
            AppStorePurchase.TestApproveNext("unlimited_pack");
            Tap("ShopItemPane111", "OnClick");
            Assert.Equal("無限セット\nを購入しました。", CommonDialog.GetForefront().MessageText);
            // One pack grants exactly one each of items 105 and 107, and its pane turns sold out.
            Assert.Equal(1, DataManager.SaveData.GetItemCount(105));
            Assert.Equal(1, DataManager.SaveData.GetItemCount(107));
            Assert.Equal("  SOLD OUT", Label("ShopItemPane111/PriceLabel"));
            CommonDialog.CloseForefront();
            Engine.RunSeconds(1f);

            // sold out: a tap asks the store nothing
            int asked = Log.Count(l => l.Contains("PurchaseInternal"));
            Tap("ShopItemPane111", "OnClick");
            Assert.Equal(asked, Log.Count(l => l.Contains("PurchaseInternal")));

            AppStorePurchase.TestApproveNext(TourProduct);
            Tap("ShopItemPane1301", "OnClick");
            // Only the bought tour is flagged, and the next tour's pane keeps its price.
            Assert.True(DataManager.isPurcharsedTour(2));
            Assert.False(DataManager.isPurcharsedTour(3));
            Assert.Equal("  SOLD OUT", Label("ShopItemPane1301/PriceLabel"));
            Assert.Equal("￥500", Label("ShopItemPane1302/PriceLabel"));

            // a paid collabo stage: its purchase dialog (StagePurchaseDialog) buys it, the stage opens
            Tap("CommonMenu", "OnCollaboClick_FromNGUI", 2f);
            Assert.False(DataManager.SaveData.GetTitle(2).IsUnlockStage(22));
            Send(UnityEngine.Object.FindObjectsOfType<CollaboPane>()[2].gameObject, "OnClick_FromNGUI");
            Engine.RunFrames(2);
            Assert.Equal("￥300", Label("StagePurchaseDialog(Clone)/PriceLabel"));
            AppStorePurchase.TestApproveNext("com.solrefen.charisodx.dx_shinchan");
            Tap("StagePurchaseDialog(Clone)", "OnBuyClick_FromNGUI");
            Assert.True(DataManager.SaveData.StagePurchasedFlagMap["com.solrefen.charisodx.dx_shinchan"]);
            Assert.True(DataManager.SaveData.GetTitle(2).IsUnlockStage(22));
        }

        [Fact]
        public void ASetSellsOutWhenItWouldPassTheStockLimitOrItsUnlimitedItemIsOwned()
        {
            BootToTourMap(() =>
            {
                DataManager.SaveData.AddItem(104, 27, 999);   // 27 + 3 = 30: the limit, still on sale
                DataManager.SaveData.AddItem(107, 1, 999);    // the unlimited hand power: no hand power set
            });
            Tap("CommonMenu", "OnShopClick_FromNGUI", 2f);
            // Pane 112 is still on sale at exactly the limit, and pane 113 is sold out because
            // item 107 is owned.
            Assert.Equal("￥250", Label("ShopItemPane112/PriceLabel"));
            Assert.Equal("  SOLD OUT", Label("ShopItemPane113/PriceLabel"));
            Assert.Equal("￥250", Label("ShopItemPane110/PriceLabel"));

            // one more jumping tyre: the set would pass the limit of 30
            DataManager.SaveData.AddItem(104, 1, 999);
            // Setup re-reads the stock without reloading the scene, so the pane shows the added
            // tyre at once.
            Find<ShopItemPane>("ShopItemPane112").Setup();
            Assert.Equal("  SOLD OUT", Label("ShopItemPane112/PriceLabel"));
        }

        /// <summary>
        /// Bike ids in [0, BIKE_ID_LENGTH) that GatyaManager reports as available. The list is
        /// empty before any draw.
        /// </summary>
        static int[] UnlockedBikes() { return Enumerable.Range(0, GatyaManager.BIKE_ID_LENGTH).Where(GatyaManager.IsBikeAvailable).ToArray(); }

        [Fact]
        public void TheFreeTicketDrawsASeltabexAndComesBackAfterEightHours()
        {
            BootToTitle();
            Tap("SceneTitle", "OnBannerClick_FromNGUI", 2f);
            Assert.Equal("SceneGatya", AppManager.CurrentSceneName);
            Assert.Equal("(チケット：1枚)", Label("NormalGatyaButton/description"));
            Assert.Empty(UnlockedBikes());

            // The draw uses the single free ticket. Exactly one bike unlocks, its id is below
            // NORVORIA_PAKER, and the button then shows a countdown instead of the ticket count.
            Tap("NormalGatyaButton", "OnClick", 4f);
            Assert.NotNull(GameObject.Find("GetSeltabexDialog"));
            var bike = Assert.Single(UnlockedBikes());
            Assert.InRange(bike, 0, GatyaManager.NORVORIA_PAKER - 1);
            Assert.Equal(0, GatyaManager.GetCurrentGatyaTicketsSum());
            Assert.StartsWith("(配布まで", Label("NormalGatyaButton/description"));

            // no ticket and no ad: a tap draws nothing
            Tap("GetSeltabexDialog", "OnClickClose_FromNGUI");
            Tap("NormalGatyaButton", "OnClick", 4f);
            Assert.Null(GameObject.Find("GetSeltabexDialog"));
            Assert.Equal(0, GatyaManager.GetCurrentGatyaTicketsSum());
            // nor does a typed call of the ad reward's callback: the Player's send calls buttons' handlers only
            Assert.StartsWith("refused", Command("send NormalGatyaButton StartGatyaAnimation"));
            Engine.RunSeconds(4);
            Assert.Single(UnlockedBikes());

            // eight hours later on the game's clock the ticket is back (one at most)
            long used = Convert.ToInt64(PlayerPrefs.GetString("gatyaTIcketReviveTime"));
            // The revive time is kept in PlayerPrefs as a tick count in a string. Moving it back 8
            // hours less one minute leaves it a minute short, so no ticket yet. Moving it back 16
            // hours still yields only one ticket.
            PlayerPrefs.SetString("gatyaTIcketReviveTime", (used - TimeSpan.FromHours(8).Ticks + TimeSpan.FromMinutes(1).Ticks).ToString());
            Engine.RunFrames(2);
            Assert.Equal(0, GatyaManager.GetCurrentGatyaTicketsSum());
            PlayerPrefs.SetString("gatyaTIcketReviveTime", (used - TimeSpan.FromHours(16).Ticks).ToString());
            Engine.RunFrames(2);
            Assert.Equal(1, GatyaManager.GetCurrentGatyaTicketsSum());
            Assert.Equal("(チケット：1枚)", Label("NormalGatyaButton/description"));

            // the bike select of a course's confirm dialog: the usual bike and the one drawn; the one tapped is ridden
            Tap("CommonMenu", "OnTourDx1Click_FromNGUI", 3f);
            OpenFirstStage();
            Tap("Course01", "OnClick_FromNGUI");
            Tap("PlayConfirmDialog(Clone)", "OnBikeSelectClick_FromNGUI");
            var panes = UnityEngine.Object.FindObjectsOfType<BikeSelectPane>();
            // The select dialog lists exactly the normal bike and the drawn one. NORMAL stays
            // selected until the drawn bike's pane is tapped.
            Assert.Equal(new[] { GatyaManager.NORMAL, bike }, panes.Select(p => p.bikeId).OrderBy(i => i));
            Assert.Equal(GatyaManager.NORMAL, GatyaManager.GetCurrentBikeId());
            Send(panes.Single(p => p.bikeId == bike).gameObject, "OnClick");
            Assert.Equal(bike, GatyaManager.GetCurrentBikeId());
            Assert.StartsWith(CharaDataBase.DataById(bike).name, Label("BikeSelectDialog/label"));
        }

        [Fact]
        public void TheNorvoriaCodeNeedsSixteenCharactersAndItsServerIsNotHere()
        {
            Engine.HostRedirects["transactions.example"] = "http://127.0.0.1:9";   // the code server isn't here
            // The redirect is removed in finally so that later tests see the normal host map even
            // if an assert fails.
            try
            {
                BootToTitle();
                Tap("SceneTitle", "OnBannerClick_FromNGUI", 2f);

                Tap("NorvoriaGatyaButton", "OnClick");
                CommonDialog.GetForefront().InputBox.value = "ABCD1234";
                Tap("CommonDialog(Clone)", "OnClickPositive_FromNGUI");
                // An 8-character code is refused with the invalid-ID message.
                Assert.Equal("IDが不適切です", CommonDialog.GetForefront().MessageText);
                Tap("CommonDialog(Clone)", "OnClickPositive_FromNGUI");

                Tap("NorvoriaGatyaButton", "OnClick");
                CommonDialog.GetForefront().InputBox.value = "ABCD1234EFGH5678";
                // A 16-character code passes the length check and goes to the redirected host,
                // where the request fails. The communication-error message shows and no bike
                // unlocks.
                Tap("CommonDialog(Clone)", "OnClickPositive_FromNGUI", 3f);
                Assert.Equal("通信障害が発生しました。\n時間をおいてから再送してください。", CommonDialog.GetForefront().MessageText);
                Assert.Empty(UnlockedBikes());
            }
            finally { Engine.HostRedirects.Remove("transactions.example"); }
        }

        [Fact]
        public void TheStockButtonShowsTheLivesAndWithoutAFriendLoginItsDialogLeadsToTheShop()
        {
            ToMenu("OnTourDx1Click_FromNGUI");
            // Lives start full, so the button's digit sprite shows five and its timer label is
            // empty.
            Assert.Equal(LifeManager.LifeMax(), LifeManager.Life());
            Assert.Equal("LifeNum5", Find<UISprite>("SeltabexButtonDigit01Sprite").spriteName);
            Assert.Equal("", Label("SeltabexButtonLabel"));   // full: no time to the next life

            // no Playgie friends (not logged in): no presents, the announce dialog with its way to the shop
            Tap("SeltabexStockButton", "OnClick_FromNGUI");
            Assert.False(PresentManager.hasLife());
            Assert.NotNull(GameObject.Find("SeltabexAnnounceDialog(Clone)"));
            Tap("SeltabexAnnounceDialog(Clone)", "OnShopClick_FromNGUI", 2f);    // its close tween ends in the shop
            Assert.Null(GameObject.Find("SeltabexAnnounceDialog(Clone)"));
            // The static ShowingDialog is cleared once the announce dialog has closed.
            Assert.Null(SeltabexStockButton.ShowingDialog);
            Assert.Equal("SceneShop", AppManager.CurrentSceneName);
        }

        [Fact]
        public void TheGrandPrixMenuShowsTheCurrentGrandPrixAndItsConfirmAsksForANameFirst()
        {
            ToMenu("OnGrandprixClick_FromNGUI");
            Assert.Equal("SceneGrandprixMenu", AppManager.CurrentSceneName);
            // The title comes from the current Grand Prix data even though the ranking fetch
            // fails.
            Assert.Equal(DataManager.CurrentGrandPrixInfo.Title, Label("GrandprixRanking(Clone)/_titleLabel"));
            Assert.Equal("データが取得できませんでした", Label("GrandprixRanking(Clone)/AlertLabel"));   // Playgie: not logged in

            OpenGrandPrixConfirm();
            Assert.Equal("Rider", DataManager.SaveData.UserName);
            Assert.Equal(DataManager.CurrentGrandPrixInfo.Title, Label("GPWindow(Clone)/_grandprixTitleLabel"));
            Assert.DoesNotContain(Log, l => l.Contains("LoadImage failed"));   // the random stage's title: image bytes
        }

        [Fact]
        public void TheGrandPrixItemButtonSellsItsSetAsAConsumable()
        {
            ToMenu("OnGrandprixClick_FromNGUI");
            OpenGrandPrixConfirm();
            Tap("GPWindow(Clone)", "OnHoppingClick_FromNGUI");   // no jumping tyre: its set's purchase dialog
            Assert.Equal("ジャンピングタイヤセット", Label("ItemPurchaseDialog(Clone)/TitleLabel"));

            // With no approval queued the first purchase fails and grants nothing; the approved
            // one after it adds the set's three tyres.
            Tap("ItemPurchaseDialog(Clone)", "OnPurchaseClick_FromNGUI");
            Assert.Equal("購入に失敗しました。", CommonDialog.GetForefront().MessageText);
            Assert.Equal(0, DataManager.SaveData.GetItemCount(104));
            CommonDialog.CloseForefront();
            Engine.RunSeconds(1f);

            AppStorePurchase.TestApproveNext("jump_tire");   // a consumable: the store answers ConsumeSuccess
            Tap("ItemPurchaseDialog(Clone)", "OnPurchaseClick_FromNGUI");
            Assert.Equal(3, DataManager.SaveData.GetItemCount(104));
            Assert.Equal("ジャンピングタイヤセット\nを購入しました。", CommonDialog.GetForefront().MessageText);

            // owned now: the button turns the tyre on and off, its cursor with it, and shows its description
            CommonDialog.CloseForefront();
            Tap("ItemPurchaseDialog(Clone)", "Close");
            Tap("GPWindow(Clone)", "OnHoppingClick_FromNGUI");
            // Each tap toggles the tyre flag and the cursor object. The cursor checks work because
            // GameObject.Find returns null for an inactive object.
            Assert.True(MainGame.IsHoppingSeltabex);
            Assert.True(GameObject.Find("GPWindow(Clone)/itemcursor1") != null, "the tyre's cursor is off");
            Assert.Equal(DataManager.GetShopItemInfo(104).Description, Label("GPWindow(Clone)/itemdescription"));
            Tap("GPWindow(Clone)", "OnHoppingClick_FromNGUI");
            Assert.False(MainGame.IsHoppingSeltabex);
            Assert.True(GameObject.Find("GPWindow(Clone)/itemcursor1") == null, "the tyre's cursor is still on");
        }

        [Fact]
        public void TheChosenGrandPrixBackgroundIsKeptForTheRide()
        {
            ToMenu("OnGrandprixClick_FromNGUI");
            OpenGrandPrixConfirm();
            Tap("GPWindow(Clone)", "OnSkinChangeClick_FromNGUI");
            var panes = UnityEngine.Object.FindObjectsOfType<SkinSelectPane>();
            // The pane with no Info is the random background. Backgrounds marked unusable for the
            // Grand Prix are not offered.
            Assert.Contains(panes, p => p.Info == null);                        // the random one
            Assert.DoesNotContain(panes, p => p.Info != null && p.Info.IsUnusableGrandprix);
            var theme = panes.First(p => p.Info != null);
            Send(theme.gameObject, "OnClick_FromNGUI");
            Tap("GrandprixBgchange(Clone)", "OnSkinChangeClick_FromNGUI");
            // Confirming in the change dialog saves the choice as LastSelectSkin at once, before
            // the ride starts.
            Assert.Equal(theme.Info.Id, DataManager.SaveData.LastSelectSkin);

            Tap("GPWindow(Clone)", "OnStartClick_FromNGUI", 2f);
            Assert.Equal("SceneMainGame", ActiveScene);
            Assert.Equal(theme.Info.Id, MainGame.thisTheme);

            // kept: saved as the ride starts, read back on the next start
            Engine.Reset();
            // A reset and a fresh boot read the save back, which shows that the choice was written
            // and not only held in memory.
            BootToTitle();
            Assert.Equal(theme.Info.Id, DataManager.SaveData.LastSelectSkin);
        }
    }
}
