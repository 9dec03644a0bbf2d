// The DX menus, driven from the Player's start as the player's taps would: title, master database, common menu,
// tour map, collabo, config.
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class MenusTests : TestGame
    {

        /// <summary>
        /// Any line that contains the text counts, so a short text can also match a longer message.
        /// The search runs under a lock on Log.
        /// </summary>
        bool Logged(string text) { lock (Log) return Log.Any(l => l.Contains(text)); }

        [Fact] // Title: background theme from the database, version label, start → tour map of the last tour.
        public void Title_StartOpensTheTourMapAtTheLastTour()
        {
            BootToTitle();
            Assert.True(Logged("Selected theme -> DX3_Hikakin"));
            Assert.Equal("Ver." + Application.version, Helper.FindChildComponent<UILabel>(GameObject.Find("SceneTitle"), "VersionLabel", true).text);
            Send("SceneTitle", "OnStartClick_FromNGUI");
            Engine.RunSeconds(3);
            Assert.Equal("SceneTourMap", AppManager.CurrentSceneName);
            // A fresh save's last tour is series 1, and its stage is taken from slot 0 of
            // PlayStageWithTour.
            Assert.Equal(1, MainGame.series);
            Assert.Equal(DataManager.SaveData.PlayStageWithTour[0], MainGame.stageNo);
            Assert.True(Logged("Tour Init As -> DX1 1-1"));
            // Only lines that start with "Exception" fail this check; warnings and errors pass.
            Assert.DoesNotContain(Log, l => l.StartsWith("Exception"));
        }

        [Fact] // Title, with the database's Q collabo over and the Norvoria gatya on: the banner goes, the start still ends.
        public void Title_WithoutTheQBannerStillHidesTheOverlay()
        {
            Boot();
            Assert.True(RunUntil(() => ActiveScene == "SceneSplash" && DataManager.IsReadyDatabase, 10), "no splash");
            // The flag is cleared after the database is ready but before the title opens, so the
            // title already sees the Q collabo as over.
            DataManager.FlagChecker["Q"] = 0;
            Assert.True(RunUntil(() => ActiveScene == "SceneTitle", 10), "no title");
            Engine.RunSeconds(2);
            Assert.True(DataManager.GetDxGatya("Norvoria"));
            Assert.Null(GameObject.Find("CollaboBanner"));
            // The overlay must be hidden even though no banner was made.
            Assert.False(TransactionManager.IsShow);
        }

        [Fact] // Title: the banner goes to the gatya; a Q-collabo deep-link file unlocks DX3 stage 17.
        public void Title_BannerAndQCollaboFile()
        {
            BootToTitle();
            // This starts false, so the true value below can only come from the file.
            Assert.False(DataManager.SaveData.Q1_Unlocked);
            // The file is empty; only its presence under DataPath is checked.
            File.WriteAllText(Path.Combine(DataPath, DeepLinkManager.Q_COLLABO_UNLOCK_1), "");
            SceneTitle.checkQCollabo();
            Assert.True(DataManager.SaveData.Q1_Unlocked);
            Assert.True(DataManager.SaveData.DX3.IsUnlockStage(17));
            // Only the first unlock file is written, so the second collabo stays locked.
            Assert.False(DataManager.SaveData.Q2_Unlocked);
            Send("SceneTitle", "OnBannerClick_FromNGUI");
            Engine.RunSeconds(2);
            Assert.Equal("SceneGatya", AppManager.CurrentSceneName);
        }

        [Fact] // Database: no server → Resources file, which is cached; the next start reads the cache.
        public void Database_FallsBackToTheShippedFileThenToItsCache()
        {
            BootToTitle();
            // This logged error shows that no server answered, so the data below comes from the
            // shipped file.
            Assert.True(Logged("ERROR - WebTextLoader.LoadText"));
            Assert.Equal("dx1_01", DataManager.GetStageInfoFromId(1001).MapName);
            Assert.Equal(5, DataManager.GetStageCourseInfo(DataManager.GetStageInfoFromId(1002)).Count);
            Assert.Equal(5, DataManager.GetShopItemInfoFromTourID(2).ItemType);
            Assert.Equal("グランプリ", DataManager.CurrentGrandPrixInfo.Title);
            // This is the cache that the second boot must read.
            Assert.NotEmpty(Directory.GetFiles(DataPath, "charidx2_database*"));
            // The engine is reset and the log cleared, so "Read from cache" can only come from the
            // second boot. DataPath is not cleared, so the cache file is still there.
            Engine.Reset(); Log.Clear();
            BootToTitle();
            Assert.True(Logged("Read from cache"));
            Assert.True(DataManager.IsReadyDatabase);
        }

        [Fact] // A locked tour, from the common menu or the tour map's own switches (DX2, DX1 extra: tour 5), opens
               // TourLockDialog, whose unlock button goes to the shop; coin label.
        public void LockedTour_FromTheMenuOrTheMapLeadsToTheShop()
        {
            BootToTourMap();
            // A fresh save has no coins.
            Assert.Equal("0", Helper.FindChildComponent<UILabel>(GameObject.Find("CommonMenu"), "CoinLabel", true).text);
            Send("TourSelectButton", "OnDX2Click_FromNGUI");
            // A tap on a locked tour does not switch the series.
            Assert.Equal(1, MainGame.series);
            Send("SceneTourMap", "OnParallelClick_FromNGUI");
            Send("CommonMenu", "OnTourDx2Click_FromNGUI");
            // Still 1, because opening a lock dialog does not select the tour.
            Assert.Equal(1, DataManager.SaveData.LastSelectTour);
            // No frames run between the three taps and none of the dialogs is closed, so each tap
            // leaves its own dialog open.
            Assert.Equal(3, Object.FindObjectsOfType<TourLockDialog>().Length);
            Assert.DoesNotContain(Log, l => l.StartsWith("Exception"));
            Send("TourLockDialog(Clone)", "OnUnlockButton_FromNGUI");
            Engine.RunSeconds(2);
            Assert.Equal("SceneShop", AppManager.CurrentSceneName);
        }

        /// <summary>
        /// If either private field is renamed, GetField returns null and GetValue throws
        /// NullReferenceException, so these tests fail at run time, not at build time.
        /// </summary>
        static bool Locked(CollaboPane p) { return (bool)typeof(CollaboPane).GetField("_locked", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(p); }
        static StageInfo PaneStage(CollaboPane p) { return (StageInfo)typeof(CollaboPane).GetField("_stageInfo", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(p); }

        [Fact] // Collabo: a pane is locked while its shop item is unpaid; the free ones are open.
        public void Collabo_PanesLockedWhileTheirItemIsUnpaid()
        {
            BootToTourMap();
            Send("CommonMenu", "OnCollaboClick_FromNGUI");
            Engine.RunSeconds(2);
            Assert.Equal("SceneCollabo", AppManager.CurrentSceneName);
            var panes = Object.FindObjectsOfType<CollaboPane>();
            // Single also fails if no pane, or more than one pane, shows the stage.
            Assert.True(Locked(panes.Single(p => PaneStage(p).Id == 3020)));   // the moon, sold as the other collabo stages
            Assert.False(Locked(panes.Single(p => PaneStage(p).Id == 3017))); // the Q flag opens the Q collabo
            // The Q collabo's link dialog: the other app isn't installed, so its link goes to the store.
            Send("CommonMenu", "OnBtnCollaboDetailClick_FromNGUI");
            Send("CollaboLinkDialog(Clone)", "OnUnlock1Click_FromNGUI");
            // OpenedURLs is not cleared in this test, so Single also proves nothing else was
            // opened since the boot.
            Assert.Equal("https://play.google.com/store/apps/details?id=jp.co.lanvivia.physics&hl=ja", Application.OpenedURLs.Single());
        }

        [Fact] // Collabo Q: its bundles come from the bundle server (stubs/BundleServer), its map opens, its first course rides to the goal.
        public void Collabo_TheQStageDownloadsAndItsFirstCourseRidesToTheGoal()
        {
            BootToTourMap();
            Send("CommonMenu", "OnCollaboClick_FromNGUI");
            Engine.RunSeconds(2);
            // The pane is sent to by object, not by name, so the message reaches the stage 3017
            // pane.
            Send(Object.FindObjectsOfType<CollaboPane>().Single(p => PaneStage(p).Id == 3017).gameObject, "OnClick_FromNGUI");
            Assert.True(RunUntil(() => GameObject.Find("Course01") != null, 5), "no collabo map");   // its course panes
            // After the map opens, the stage's bundles must be in the cache.
            Assert.True(CourseBundleLoader.IsCached(DataManager.GetStageInfoFromId(3017)));
            Send("Course01", "OnClick_FromNGUI");
            Engine.RunSeconds(3);
            Send("PlayConfirmDialog(Clone)", "OnStartClick_FromNGUI");
            Engine.RunSeconds(2);
            // OK on the help screen; the ride does not run until it is pressed.
            Send("TransactionManager", "OnOkClick_FromNGUI");
            // The 25 seconds cover the whole course ride plus the way back to the map.
            Assert.True(RunUntil(() => AppManager.CurrentSceneName == "SceneCollaboMap", 25), "no way back to the map");
            Assert.True(Logged("MainGame: course 3-17-1 loaded") && Logged("MainGame: goal"));
            Assert.True(DataManager.SaveData.GetTitle(3).IsClear(17, 1));
        }

        [Fact] // Config: BGM and SE switches saved (kept at the next start); landscape reloads the scene in landscape; back to the title.
        public void Config_SwitchesOrientationAndBack()
        {
            BootToTourMap();
            Send("CommonMenu", "OnConfigClick_FromNGUI");
            Engine.RunSeconds(2);
            Assert.Equal("SceneConfig", AppManager.CurrentSceneName);
            Send("ConfigWindow(Clone)", "OnBgmOnOffClick_FromNGUI");
            Assert.False(AudioManager.EnableBgm);
            // The switch changes both the live audio setting and the saved setting.
            Assert.False(DataManager.SaveData.SetBgmButtonEnable);
            Send("ConfigWindow(Clone)", "OnSeOnOffClick_FromNGUI");
            Assert.False(AudioManager.EnableSe);
            Send("ConfigWindow(Clone)", "OnLandscapeClick_FromNGUI");
            Engine.RunSeconds(2);
            Assert.True(AppManager.IsLandscape());
            Assert.Equal((int)AppManager.AppOrientation.Landscape, DataManager.SaveData.Orientation);
            // The landscape reload lands on the config scene again, not on the title.
            Assert.Equal("SceneConfig", AppManager.CurrentSceneName);
            Send("ConfigWindow(Clone)", "OnTitleBackClick_FromNGUI");
            Engine.RunSeconds(2);
            Assert.Equal("SceneTitle", AppManager.CurrentSceneName);
            // Nothing here calls Save. The values after the reset come from what the config's
            // switches stored.
            Engine.Reset();
            Boot(); Engine.RunSeconds(1);
            Assert.False(AudioManager.EnableBgm);
            Assert.False(AudioManager.EnableSe);
        }

        [Fact] // Config: the name input refuses an empty or NG name and saves a good one.
        public void Config_NameInputChecksNgWords()
        {
            BootToTourMap();
            Send("CommonMenu", "OnConfigClick_FromNGUI");
            Engine.RunSeconds(2);
            Send("ConfigWindow(Clone)", "OnUserSettingClick_FromNGUI");
            // The field's value is set directly, skipping the keyboard.
            void Confirm(string name)   // the keyboard's text into the name field, then OK (as the Player's type and send)
            {
                GameObject.Find("_nameInput").GetComponent<UIInput>().value = name;
                Send("UserConfigDialog(Clone)", "OnConfirmClick_FromNGUI");
            }
            Confirm("");
            Confirm("ＳＥＸ");
            // Neither name was saved, so the name is still empty after both tries.
            Assert.Equal("", DataManager.SaveData.UserName);
            Confirm("たろう");
            Assert.Equal("たろう", DataManager.SaveData.UserName);
        }

        [Fact] // Config: the help list lists the help that the ride's help screen showed.
        public void Config_HelpListsTheHelpShownBeforeARide()
        {
            BootToTourMap();
            OpenFirstStage();
            Send("Course01", "OnClick_FromNGUI");
            Engine.RunSeconds(2);
            Send("PlayConfirmDialog(Clone)", "OnStartClick_FromNGUI");
            Assert.True(RunUntil(() => GameObject.Find("_okButton") != null, 3), "no help screen");
            // The path is taken while the help screen is still up, before OK closes it.
            string path = HelpScreen.GetPath(TransactionManager.HelpID);
            Send("TransactionManager", "OnOkClick_FromNGUI");
            Send("MainGame", "OnBackClick_FromNGUI");
            Engine.RunSeconds(3);
            Send("CommonMenu", "OnConfigClick_FromNGUI");
            Engine.RunSeconds(2);
            Send("ConfigWindow(Clone)", "OnHelpClick_FromNGUI");
            // One ride showed one help, so the list has one entry.
            Assert.Equal(1, GameObject.Find("_listRoot").transform.childCount);
            Assert.True(Logged("Load -> " + path));
        }

        [Fact] // Config → Information: the database's notices (Playgie: never logged in, no friend news); the credits notice's
                // link (newcharidx://changeto?scene=SceneCredit) shows the credits, whose scroll's end (its animation's event
                // to CreditControl) shows the menu's back button, which goes back to the config.
        public void Config_InformationShowsTheNoticesAndTheCreditsLink()
        {
            BootToTourMap();
            Send("CommonMenu", "OnConfigClick_FromNGUI");
            Engine.RunSeconds(2);
            Send("ConfigWindow(Clone)", "OnInformationClick_FromNGUI");
            var notices = DataManager.InformationInfoList;
            // The notices come from the master database. The objects are named from 1 (InfoNews1
            // to InfoNews3), while the list counts from 0.
            Assert.Equal(3, notices.Count);
            for (int i = 0; i < notices.Count; i++)
                Assert.Equal(notices[i].Headline, GameObject.Find("InfoNews" + (i + 1) + "/_infoItemPrefab(Clone)/_messageLabel").GetComponent<UILabel>().text);
            // The third notice is the one with the credits link.
            Send("InfoNews3/_infoItemPrefab(Clone)", "OnClick_FromNGUI");
            Engine.RunSeconds(2);
            Assert.Equal("SceneCredit", AppManager.CurrentSceneName);
            // The back button stays hidden until the scroll ends; the wait below allows up to 30
            // seconds.
            Assert.Null(GameObject.Find("BackButton"));
            Assert.True(RunUntil(() => GameObject.Find("BackButton") != null, 30), "the scroll's end shows no back button");
            Send("BackButton", "OnClick");
            Engine.RunSeconds(1);
            Assert.Equal("SceneConfig", AppManager.CurrentSceneName);
            Assert.Null(GameObject.Find("BackButton"));    // hidden as the credits close
        }

        [Fact] // Config → succession: Playgie answers a player who never logged in that no DX2 data is saved; the game says so.
        public void Config_SuccessionWithoutSavedDataSaysSo()
        {
            BootToTourMap();
            Send("CommonMenu", "OnConfigClick_FromNGUI");
            Engine.RunSeconds(2);
            Send("ConfigWindow(Clone)", "OnSuccessionClick_FromNGUI");
            // One frame is enough for the dialog to show its message.
            Engine.RunFrames(1);
            Assert.StartsWith("保存されているデータがありません", GameObject.Find("CommonDialogLarge(Clone)/MessageLabel").GetComponent<UILabel>().text);
            Assert.False(DataManager.SaveData.DX2.IsSuccessionCompleted);
        }

        [Fact] // Tour map: a course pane opens the play confirm; closed, it goes (at its close tween's end) and the next one
               // opens alone; start consumes the selected item and loads the ride.
        public void TourMap_CourseConfirmClosesOrStartsTheRide()
        {
            BootToTourMap();
            // This gives two of item 104, so one left after the start means exactly one was used.
            DataManager.SaveData.AddItem(104, 2, 30);
            OpenFirstStage();
            Send("Course01", "OnClick_FromNGUI");
            Engine.RunSeconds(2);
            Send("PlayConfirmDialog(Clone)", "OnCloseClick_FromNGUI");
            Engine.RunSeconds(2);
            Send("Course01", "OnClick_FromNGUI");
            Engine.RunSeconds(2);
            // The first dialog was removed at the end of its close tween, so only the second one
            // is left.
            Assert.Single(Object.FindObjectsOfType<PlayConfirmDialog>());
            // This is a static, so the finally below resets it and later tests don't start with it
            // on.
            MainGame.IsHoppingSeltabex = true; // the item as the confirm's selection leaves it
            try
            {
                Send("PlayConfirmDialog(Clone)", "OnStartClick_FromNGUI");
                Engine.RunSeconds(3);
            }
            finally { MainGame.IsHoppingSeltabex = false; }
            Assert.Equal("SceneMainGame", AppManager.CurrentSceneName);
            Assert.Equal(1, DataManager.SaveData.GetItemCount(104));
            // Slot 0 of the tour's LastSelectCourse now holds course 1.
            Assert.Equal(1, DataManager.SaveData.GetTitle(1).LastSelectCourse[0]);
        }
    }
}
