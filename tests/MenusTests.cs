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

        void BootToTitle() { Boot(); Engine.RunSeconds(6); Assert.Equal("SceneTitle", AppManager.CurrentSceneName); }

        void BootToTourMap()
        {
            BootToTitle();
            Send("SceneTitle", "OnStartClick_FromNGUI");
            Engine.RunSeconds(3);
            Assert.Equal("SceneTourMap", AppManager.CurrentSceneName);
        }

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
            Assert.Equal(1, MainGame.series);
            Assert.Equal(DataManager.SaveData.PlayStageWithTour[0], MainGame.stageNo);
            Assert.True(Logged("Tour Init As -> DX1 1-1"));
            Assert.DoesNotContain(Log, l => l.StartsWith("Exception"));
        }

        [Fact] // Title: the banner goes to the gatya; a Q-collabo deep-link file unlocks DX3 stage 17.
        public void Title_BannerAndQCollaboFile()
        {
            BootToTitle();
            Assert.False(DataManager.SaveData.Q1_Unlocked);
            File.WriteAllText(Path.Combine(DataPath, DeepLinkManager.Q_COLLABO_UNLOCK_1), "");
            SceneTitle.checkQCollabo();
            Assert.True(DataManager.SaveData.Q1_Unlocked);
            Assert.True(DataManager.SaveData.DX3.IsUnlockStage(17));
            Assert.False(DataManager.SaveData.Q2_Unlocked);
            Send("SceneTitle", "OnBannerClick_FromNGUI");
            Engine.RunSeconds(2);
            Assert.Equal("SceneGatya", AppManager.CurrentSceneName);
        }

        [Fact] // Database: no server → Resources file, which is cached; the next start reads the cache.
        public void Database_FallsBackToTheShippedFileThenToItsCache()
        {
            BootToTitle();
            Assert.True(Logged("ERROR - WebTextLoader.LoadText"));
            Assert.Equal("dx1_01", DataManager.GetStageInfoFromId(1001).MapName);
            Assert.Equal(5, DataManager.GetStageCourseInfo(DataManager.GetStageInfoFromId(1002)).Count);
            Assert.Equal(5, DataManager.GetShopItemInfoFromTourID(2).ItemType);
            Assert.Equal("グランプリ", DataManager.CurrentGrandPrixInfo.Title);
            Assert.NotEmpty(Directory.GetFiles(DataPath, "charidx2_database*"));
            Engine.Reset(); Log.Clear();
            BootToTitle();
            Assert.True(Logged("Read from cache"));
            Assert.True(DataManager.IsReadyDatabase);
        }

        [Fact] // Common menu: a locked tour opens TourLockDialog, whose unlock button goes to the shop; coin label.
        public void CommonMenu_LockedTourLeadsToTheShop()
        {
            BootToTourMap();
            Assert.Equal("0", Helper.FindChildComponent<UILabel>(GameObject.Find("CommonMenu"), "CoinLabel", true).text);
            Send("CommonMenu", "OnTourDx2Click_FromNGUI");
            Assert.Equal(1, DataManager.SaveData.LastSelectTour);
            Send("TourLockDialog(Clone)", "OnUnlockButton_FromNGUI");
            Engine.RunSeconds(2);
            Assert.Equal("SceneShop", AppManager.CurrentSceneName);
        }

        [Fact] // Tour locks follow the tour item's purchase flag (TutorialDialog.Enable* → DataManager.isPurcharsedTour).
        public void CommonMenu_TourOpensOncePurchased()
        {
            BootToTourMap();
            Assert.False(TutorialDialog.EnableDX2Tour());
            DataManager.SaveData.TourPurchasedFlagMap[DataManager.GetShopItemInfoFromTourID(2).ProductID] = true;
            Assert.True(TutorialDialog.EnableDX2Tour());
            Assert.False(TutorialDialog.EnableDX3Tour());
        }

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
            Assert.True(Locked(panes.Single(p => PaneStage(p).Id == 2021)));
            Assert.False(Locked(panes.Single(p => PaneStage(p).Id == 3020)));
            Assert.False(Locked(panes.Single(p => PaneStage(p).Id == 3017))); // the Q flag opens the Q collabo
            // The Q collabo's link dialog: the other app isn't installed, so its link goes to the store.
            Send("CommonMenu", "OnBtnCollaboDetailClick_FromNGUI");
            Send("CollaboLinkDialog(Clone)", "OnUnlock1Click_FromNGUI");
            Assert.Equal("https://play.google.com/store/apps/details?id=jp.co.lanvivia.physics&hl=ja", Application.OpenedURLs.Single());
        }

        [Fact] // Collabo Q: its bundles come from the bundle server (stubs/BundleServer), its map opens, its first course rides to the goal.
        public void Collabo_TheQStageDownloadsAndItsFirstCourseRidesToTheGoal()
        {
            BootToTourMap();
            Send("CommonMenu", "OnCollaboClick_FromNGUI");
            Engine.RunSeconds(2);
            Object.FindObjectsOfType<CollaboPane>().Single(p => PaneStage(p).Id == 3017).SendMessage("OnClick_FromNGUI");
            Assert.True(RunUntil(() => GameObject.Find("Course01") != null, 5), "no collabo map");   // its course panes
            Assert.True(CourseBundleLoader.IsCached(DataManager.GetStageInfoFromId(3017)));
            Send("Course01", "OnClick_FromNGUI");
            Engine.RunSeconds(3);
            Send("PlayConfirmDialog(Clone)", "OnStartClick_FromNGUI");
            Engine.RunSeconds(2);
            Send("TransactionManager", "OnOkClick_FromNGUI");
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
            Assert.False(DataManager.SaveData.SetBgmButtonEnable);
            Send("ConfigWindow(Clone)", "OnSeOnOffClick_FromNGUI");
            Assert.False(AudioManager.EnableSe);
            Send("ConfigWindow(Clone)", "OnLandscapeClick_FromNGUI");
            Engine.RunSeconds(2);
            Assert.True(AppManager.IsLandscape());
            Assert.Equal((int)AppManager.AppOrientation.Landscape, DataManager.SaveData.Orientation);
            Assert.Equal("SceneConfig", AppManager.CurrentSceneName);
            Send("ConfigWindow(Clone)", "OnTitleBackClick_FromNGUI");
            Engine.RunSeconds(2);
            Assert.Equal("SceneTitle", AppManager.CurrentSceneName);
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
            var dialog = Object.FindObjectOfType<UserConfigDialog>();
            var input = (UIInput)typeof(UserConfigDialog).GetField("_nameInput", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
            input.value = "";
            dialog.OnConfirmClick_FromNGUI();
            input.value = "ＳＥＸ";
            dialog.OnConfirmClick_FromNGUI();
            Assert.Equal("", DataManager.SaveData.UserName);
            input.value = "たろう";
            dialog.OnConfirmClick_FromNGUI();
            Assert.Equal("たろう", DataManager.SaveData.UserName);
        }

        [Fact] // Credits: shown by the deep link newcharidx://changeto?scene=SceneCredit (a news item's link); the end of the
                // scroll (its animation's event to CreditControl) reaches SceneCredit, which ends the ending mode.
        public void Credits_DeepLinkShowsThemAndTheScrollsEndEndsTheEnding()
        {
            BootToTourMap();
            SceneCredit.IsEndingMode = true;    // the credits' ending mode, as an ending would set it
            try
            {
                AppScheme.Open("newcharidx://changeto?scene=SceneCredit");
                Engine.RunSeconds(2);
                Assert.Equal("SceneCredit", AppManager.CurrentSceneName);
                Send("CreditControl", "OnScrollFinised");
                Assert.False(SceneCredit.IsEndingMode);
            }
            finally { SceneCredit.IsEndingMode = false; }
        }

        [Fact] // Tour map: a course pane opens the play confirm; start consumes the selected item and loads the ride.
        public void TourMap_CourseConfirmStartsTheRide()
        {
            BootToTourMap();
            DataManager.SaveData.AddItem(104, 2, 30);
            Send("Course01", "OnClick_FromNGUI");
            Engine.RunSeconds(2);
            MainGame.IsHoppingSeltabex = true; // the item as the confirm's selection leaves it
            try
            {
                Send("PlayConfirmDialog(Clone)", "OnStartClick_FromNGUI");
                Engine.RunSeconds(3);
            }
            finally { MainGame.IsHoppingSeltabex = false; }
            Assert.Equal("SceneMainGame", AppManager.CurrentSceneName);
            Assert.Equal(1, DataManager.SaveData.GetItemCount(104));
            Assert.Equal(1, DataManager.SaveData.GetTitle(1).LastSelectCourse[0]);
        }
    }
}
