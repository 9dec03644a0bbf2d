// Save data and succession, login bonus, SNS, web view, deep links, the debug boot.
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class MiscTests : TestGame
    {
        [Fact]
        public void WhatARideAndTheShopSaveSurvivesARestartAndNeedsItsVersion()
        {
            BootToTitle();
            var save = DataManager.SaveData;
            // a ride: course 1-2 cleared with two coins, the high score, the last course played
            Assert.True(save.DX1.ClearCourse(1, 2));
            // Read back below as two coins.
            save.DX1.NormalCoinFlag[0][1] = 3;
            save.DX1.SetLastPlay(1, 2);
            save.PushHighscoreAndTotal(1234);
            // the shop: a pack of three jumping tyres and a tour, granted as a purchase grants them
            AppManager.ItemPurchasedEffect(DataManager.GetShopItemInfo(112));
            AppManager.ItemPurchasedEffect(DataManager.GetShopItemInfo(1301));
            // Without this save the restart below would read the old store.
            DataManager.Save();

            BootToTitle();    // a restart
            save = DataManager.SaveData;
            Assert.True(save.DX1.IsClear(1, 2));
            Assert.False(save.DX1.IsClear(1, 3));
            Assert.Equal(2, save.DX1.GetCourseCoinCount(1, 2));
            Assert.Equal(2, save.DX1.GetLastPlayCourse(1));
            Assert.Equal(1234, save.Highscore);
            Assert.Equal(3, save.GetItemCount(104));
            Assert.True(save.TourPurchasedFlagMap["com.solrefen.charisodx.galaxy_tour"]);
            Assert.False(save.TourPurchasedFlagMap["com.solrefen.charisodx.timeslip_tour"]);

            // without a version the store is not loaded: the game starts on its initial data
            PreviewLabs.PlayerPrefs.SetInt("version", 0);
            // The flush writes the zero version out, so the next boot reads it.
            PreviewLabs.PlayerPrefs.Flush();
            BootToTitle();    // a restart
            save = DataManager.SaveData;
            Assert.False(save.DX1.IsClear(1, 2));
            Assert.Equal(0, save.Highscore);
            // Even with only the initial data, stage 1 is open.
            Assert.True(save.DX1.IsUnlockStage(1));
        }

        [Fact]
        public void OldDX1KeysBecomeTheNewSaveAndExpiredMissionsAreSkipped()
        {
            // the keys that the old game left: missions 1-9 with three medals a course, mission 10 open to course 4; an extra
            // mission still open, and one whose time ended (ExtraGiza, Extra_5)
            Application.persistentDataPath = DataPath;
            for (int m = 1; m <= 10; m++)
            {
                PlayerPrefs.SetInt("City_" + m + "_unlock", 1);
                // Missions 1 to 9 get five courses each, and mission 10 gets four.
                for (int c = 1; c <= (m < 10 ? 5 : 4); c++)
                {
                    PlayerPrefs.SetInt("City_" + m + "_" + c + "_unlock", 1);
                    PlayerPrefs.SetInt("City_" + m + "_" + c + "_medal", 3);
                }
            }
            PlayerPrefs.SetInt("Extra_1_2_medal", 2);
            PlayerPrefs.SetInt("Extra_5_unlock", 1);
            PlayerPrefs.SetInt("Extra_5_1_medal", 3);
            // The keys are saved before the boot, which converts them.
            PlayerPrefs.Save();
            BootToTitle();

            var dx1 = DataManager.SaveData.DX1;
            Assert.True(dx1.IsSuccessionCompleted);
            Assert.True(DataManager.SaveData.IsSuccessionData);
            Assert.True(dx1.IsClear(9, 5));
            // Course 4 of mission 10 was opened but, unlike course 3, is not cleared; its three
            // medals still count as coins.
            Assert.True(dx1.IsClear(10, 3));
            Assert.False(dx1.IsClear(10, 4));            // course 5 was never opened
            Assert.Equal(3, dx1.GetCourseCoinCount(10, 4));
            Assert.True(dx1.IsUnlockStage(10) && dx1.IsSuccession(10));
            Assert.False(dx1.IsSuccession(1));            // mission 1 was open in the new game already
            // Stage 12 is locked.
            Assert.False(dx1.IsUnlockStage(11 + 1));
            // Extra_1 is carried over as stage 21, and its course 2 keeps the 2 medals as coins.
            Assert.True(dx1.IsUnlockStage(21) && dx1.IsSuccession(21));
            Assert.Equal(2, dx1.GetCourseCoinCount(21, 2));
            Assert.False(dx1.IsUnlockStage(19));          // expired: not carried over
            Assert.Equal(0, dx1.GetCourseCoinCount(19, 1));
        }

        [Fact]
        public void DX2SuccessionReadsThePayloadFormatThatTheSaveWrites()
        {
            BootToTitle();
            // the DX2 game's store as it uploaded it: "key : value : type" joined by " ; ", ':' and ';' escaped
            string payload = string.Join(" ; ",
                "charisodx2.username : dx\\:2\\;man : System.String",
                "charisodx2.normal_unlock_3 : 1 : System.Int32",
                "charisodx2.normal_clear_2_0 : 1 : System.Int32",
                "charisodx2.normal_coin_2_0 : 7 : System.Int32",
                "charisodx2.special_clear_2_0 : 1 : System.Int32",
                "charisodx2.purchased_dx_shinchan : 1 : System.Int32");
            var data = new DX2SuccessionData(payload);
            // Parsing removes the backslash escapes.
            Assert.Equal("dx:2;man", data.UserName);
            var dx2 = DataManager.SaveData.DX2;
            // Marge takes the save by ref, so the checks read dx2 as it was left after the merge.
            data.Marge(ref dx2);
            // DX2 indices count from zero: normal_unlock_3 opens stage 4, and normal_clear_2_0 is
            // stage 3, course 1.
            Assert.True(dx2.IsUnlockStage(4) && dx2.IsSuccession(4));
            Assert.True(dx2.IsClear(3, 1));
            // The stored coin value 7 reads back as 3 coins.
            Assert.Equal(3, dx2.GetCourseCoinCount(3, 1));
            Assert.True(dx2.IsClear(22, 1));               // DX2 special stage 2 became DX3-era stage 22
            Assert.True(dx2.IsUnlockStage(22) && DataManager.SaveData.StagePurchasedFlagMap["dx_shinchan"]);
            // Only the purchase unlocks a special stage, so stage 21 stays locked.
            Assert.False(dx2.IsUnlockStage(21));

            // this game's own store, written out for a transfer, is read back in the same format
            DataManager.SaveData.UserName = "a:b;c";
            DataManager.SaveData.FriendPlayLogJson = "[{\"playgieID\":\"x\"}]";
            DataManager.Save();
            Log.Clear();
            DataManager.SaveData.CreateSuccessionData();
            // Single requires CreateSuccessionData to log exactly one such line; the "Log: "
            // prefix is removed to get the payload.
            string written = Log.Single(l => l.Contains("username : ")).Substring("Log: ".Length);
            new DX2SuccessionData(written);
            // The format round-trips only if reading back logs no warning, error or exception.
            Assert.DoesNotContain(Log, l => l.StartsWith("Warning") || l.StartsWith("Error") || l.StartsWith("Exception"));
        }

        [Fact]
        public void LoginBonusGoesDayByDayWrapsAfterTheLastDayAndRestartsOnANewTable()
        {
            BootToTitle();
            var save = DataManager.SaveData;
            Assert.True(DataManager.CheckDayPastFromLastLogin());      // never logged in
            var days = Enumerable.Range(0, 4).Select(_ => save.Login()).ToList();
            // The table has three days, so the fourth login is day 1 again.
            Assert.Equal(new[] { 1, 2, 3, 1 }, days.Select(i => i.Day));
            Assert.Equal(new[] { 101, 104, 102, 101 }, days.Select(i => i.ItemID));
            save.LoginBonusVersion = 0;                                 // the table's version changed: day 1 again
            Assert.Equal(1, save.Login().Day);
            // The login also stores the table's current version.
            Assert.Equal(1, save.LoginBonusVersion);

            save.LastLoginDate = System.DateTime.Now;                   // once a day
            Assert.False(DataManager.CheckDayPastFromLastLogin());
            save.LastLoginDate = System.DateTime.Now.AddDays(-1);
            Assert.True(DataManager.CheckDayPastFromLastLogin());

            bool closed = false;
            // days[1] is day 2, which gives item 104.
            var dialog = LoginBonusDialog.Create(days[1], () => closed = true);
            Engine.RunFrames(2);
            Assert.Contains("_messageLabel [UILabel \"「ジャンピングタイヤ」をプレゼント！\"]", Engine.Tree());
            Send(dialog.gameObject, "Close");
            Engine.RunSeconds(1f);
            Assert.True(closed);
        }

        [Fact]
        public void SharesOpenTheirUrlsAndDeepLinksShowASceneOrTheWebView()
        {
            BootToTitle();
            // The list is cleared so the indices below count from this point.
            Application.OpenedURLs.Clear();
            // the Grand Prix result's LINE share takes the master database's message
            var result = GrandprixResultDialog.Create();
            Engine.RunFrames(1);
            Send(result.gameObject, "OnLineFeedClick_FromNGUI");
            Send(result.gameObject, "OnTwitterFeedClick_FromNGUI");                        // posted through TwitterUtils: nothing opens
            // Single: the Twitter click opened nothing.
            Assert.Equal("http://line.naver.jp/R/msg/text/?" + WWW.EscapeURL(DataManager.GetLINE_AndroidMessage(), System.Text.Encoding.UTF8), Application.OpenedURLs.Single());
            // Sns: LINE at once; Twitter falls back to the intent URL when the post is not available
            var sns = new GameObject("Sns").AddComponent<Sns>();
            sns.OnFeedLINE(1, "ステージ2");
            sns.OnFeedTwitter(3, "1234m");
            Engine.RunFrames(2);
            Assert.StartsWith("http://line.naver.jp/R/msg/text/?", Application.OpenedURLs[1]);
            Assert.Contains(WWW.EscapeURL("ステージ2を解放！", System.Text.Encoding.UTF8), Application.OpenedURLs[1]);
            // Unlike the LINE message, the Twitter text is escaped without an explicit encoding.
            Assert.Equal("https://twitter.com/intent/tweet?text=" + WWW.EscapeURL(sns.message + "\n\n" + Sns.hash), Application.OpenedURLs[2]);

            AppScheme.Open("newcharidx://changeto?scene=SceneConfig&title=2");
            Engine.RunSeconds(1f);
            Assert.NotNull(GameObject.Find("SceneConfig"));
            Assert.Null(GameObject.Find("SceneTitle"));
            // The title=2 parameter switches the series before the scene opens.
            Assert.Equal(2, MainGame.series);
            AppScheme.Open("newcharidx://webview?url=http://news.example/a");
            Engine.RunFrames(2);
            var web = Object.FindObjectOfType<WebViewDialog>().GetComponentInChildren<WebViewObject>();
            Assert.True(web.IsVisible);
            Assert.Equal("http://news.example/a", web.Url);
            AppScheme.Open("https://example.com/x");
            // A URL without the game's scheme is handed out to be opened.
            Assert.Equal("https://example.com/x", Application.OpenedURLs.Last());

            // several pages one after another: closing one opens the next
            var multi = WebViewDialogMulti.Create(new System.Collections.ArrayList { "http://a.example/1", "http://a.example/2" });
            Engine.RunFrames(2);
            Assert.Equal("http://a.example/1", multi.GetComponentInChildren<WebViewObject>().Url);
            Send(multi.gameObject, "OnCloseClick_FromNGUI");
            Engine.RunSeconds(1f);
            // Contains is used because the closed page's dialog may still exist while the next one
            // opens.
            Assert.Contains(Object.FindObjectsOfType<WebViewDialogMulti>(), d => d.GetComponentInChildren<WebViewObject>().Url == "http://a.example/2");
            Assert.DoesNotContain(Log, l => l.StartsWith("Exception") && (l.Contains("AppScheme") || l.Contains("WebViewDialog") || l.Contains("Sns")));
        }
        [Fact]
        public void DebugBootOpensTheMapAndPlaysACourseFromResources()
        {
            BootToTitle();
            AppManager.ChangeScene(SceneName.SceneDebugBoot);           // as the tour map's debug button does
            Engine.RunSeconds(1f);
            Assert.Equal("SceneDebugBoot", ActiveScene);
            GUI.Click("MapTest");
            Engine.RunSeconds(1f);
            Assert.Equal("SceneTourMap", ActiveScene);

            AppManager.ChangeScene(SceneName.SceneDebugBoot);
            Engine.RunSeconds(1f);
            var stage = DataManager.GetSeriesStageInfo(1)[0];
            // When the stage has no name, its button falls back to "Stage - 1".
            foreach (var label in new[] { "Tour", "DX1", string.IsNullOrEmpty(stage.Name) ? "Stage - 1" : stage.Name, "1 - 1 ○○○\nLv:???", "Play" })
            {
                GUI.Click(label);
                Engine.RunFrames(1);
            }
            // The course was read from Resources by this exact name.
            Assert.Contains("Log: LoadFileName: Course/1_1", Log);
            Assert.NotNull(MainGame.thisCourseData);
            Engine.RunSeconds(3f);
            Assert.Equal("SceneMainGame", ActiveScene);
        }
    }
}
