// The core the jobs rest on: lives (LifeManager) through the stock button, AppManager's scene switching.
using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

namespace Tests
{
    public class CoreTests : TestGame
    {
        /// <summary>The device clock moves on: lives count from a start time saved by the clock, which is set back as much.</summary>
        static void ClockMovesOn(TimeSpan span)
        {
            // Throws if no start time was ever saved. Moving the start back by span ticks makes
            // span look elapsed.
            long start = long.Parse(PlayerPrefs.GetString("lifeRecoverStartTime"));
            PlayerPrefs.SetString("lifeRecoverStartTime", (start - span.Ticks).ToString());
        }

        static string StockLabel() { return GameObject.Find("SeltabexButtonLabel").GetComponent<UILabel>().text; }

        [Fact]
        public void ASpentLifeRefillsAfterThirtyMinutesAndTheStockButtonShowsTheWait()
        {
            BootToTitle();
            Assert.Equal(5, LifeManager.Life());
            // At full stock the label is empty.
            Assert.Equal(string.Empty, StockLabel());

            LifeManager.DecrementLife();
            // The stock and the label update on the next frame.
            Engine.RunFrames(1);
            Assert.Equal(4, LifeManager.Life());
            // A fresh wait starts at the full thirty minutes.
            Assert.Equal("30:00", StockLabel());

            ClockMovesOn(TimeSpan.FromMinutes(10));
            Engine.RunFrames(1);
            // 30 minutes less the 10 moved on leaves 20:00.
            Assert.Equal("20:00", StockLabel());
            ClockMovesOn(TimeSpan.FromMinutes(20));
            Engine.RunFrames(1);
            // 10 + 20 minutes reach the thirty: the life comes back and the label empties.
            Assert.Equal(5, LifeManager.Life());
            Assert.Equal(string.Empty, StockLabel());
            Assert.True(LifeManager.CheckLife());
        }

        [Fact]
        public void ShowSceneLoadsAddedHidesThePreviousRootAndShowsALoadedSceneAgain()
        {
            BootToTitle();
            var title = GameObject.Find("SceneTitle");
            Send("SceneTitle", "OnBannerClick_FromNGUI");
            // A second lets the added scene load.
            Engine.RunSeconds(1f);
            var gatya = GameObject.Find("SceneGatya");
            Assert.NotNull(gatya);
            Assert.Same(gatya, AppManager.CurrentSceneObject);
            // The title's root is hidden, not unloaded.
            Assert.False(title.activeSelf);
            Assert.True(CommonMenu.Visible); // the menu is hidden on the title only

            Send("CommonMenu", "OnShopClick_FromNGUI");
            Send("CommonMenu", "OnShopClick_FromNGUI"); // a second tap while it loads: nothing more
            Engine.RunSeconds(1f);
            var shop = GameObject.Find("SceneShop");
            // The double tap still leaves only one shop.
            Assert.Single(Object.FindObjectsOfType<SceneShop>());
            Assert.Same(shop, AppManager.CurrentSceneObject);
            Assert.False(gatya.activeSelf);

            Send("CommonMenu", "OnGatyaClick_FromNGUI"); // the gatya is loaded already: its root is shown again
            Engine.RunSeconds(1f);
            Assert.Same(gatya, AppManager.CurrentSceneObject);
            Assert.True(gatya.activeSelf);
            Assert.False(shop.activeSelf);
            // PrevSceneName is the scene just left, the shop.
            Assert.Equal("SceneShop", AppManager.PrevSceneName);
            // Scenes keep their load order, and showing the gatya again adds no entry.
            Assert.Equal(new[] { "SceneTitle", "SceneGatya", "SceneShop" }, AppManager.SceneObjects.Select(o => o.name));
        }
    }
}
