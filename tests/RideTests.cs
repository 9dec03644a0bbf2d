// The DX ride (SceneMainGame's MainGame): started from the tour map's play confirm, run on the shipped course DX1 1-1
// course 1 (coins at x 1000, 2000, 4500, a gap from 3000 to 3400, the goal at 6000; the other courses of stages 1-2
// are listed in their bundles' README.txt).
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class RideTests : TestGame
    {

        /// <summary>
        /// The ride is looked up again on every use, so after a retry it is the new MainGame.
        /// </summary>
        static MainGame Ride { get { return UnityEngine.Object.FindObjectOfType<MainGame>(); } }

        [Fact]
        public void Course1RiddenToTheGoalTakesASeltabexGivesItBackSavesItsCoinsAndTheMapThenOffersCourse2()
        {
            StartRide();
            // Starting the ride takes one seltabex.
            Assert.True(RunUntil(() => LifeManager.Life() == LifeManager.LifeMax() - 1, 3), "the ride took no seltabex");
            // Pressing at 2820 is early enough that the jump clears the gap from 3000 to 3400.
            Assert.True(RunUntil(() => Ride.GetMySeltabex().GetPosX() >= 2820, 12));
            Input.Press(KeyCode.Space);    // the jump clears the gap
            // The key is held for one step only, so it makes a single jump.
            Engine.Step();
            Input.Release(KeyCode.Space);
            Assert.True(RunUntil(() => ActiveScene == "SceneTourMap", 20), "no way back to the tour map");
            Assert.True(RunUntil(() => LifeManager.Life() == LifeManager.LifeMax(), 3), "the clear gave none back");
            Assert.True(RunUntil(() => GameObject.Find("PlayConfirmDialog(Clone)") != null, 10), "no course offered");
            Assert.Equal("# 1-2", Helper.FindChildComponent<UILabel>(GameObject.Find("PlayConfirmDialog(Clone)"), "CourseNumLabel").text);
            Assert.DoesNotContain(Log, l => l.StartsWith("Exception"));

            // What the tour map reads back after a fresh start: the course cleared with its three coins and crown.
            Boot();
            Engine.RunSeconds(1);
            var title = DataManager.SaveData.GetTitle(1);
            Assert.True(title.IsClear(1, 1));
            // The three coins are the ones at x 1000, 2000 and 4500.
            Assert.Equal(3, title.GetCourseCoinCount(1, 1));
            Assert.True(title.IsGetCrown(1, 1));
        }

        [Fact]
        public void AMissOpensTheFailedDialogAtTheMissPointAndSavesNoClear()
        {
            StartRide();
            Assert.True(RunUntil(() => GameObject.Find("TourFailed(Clone)") != null, 15), "no failed dialog");
            var v = Ride.GetMySeltabex();
            Assert.True(v.IsMiss());
            Assert.InRange(v.GetMissPosX(), 3000, 3400);    // in the gap
            var progress = GameObject.Find("_progressLabel").GetComponent<UILabel>().text;
            // Progress is the miss point over the goal at 6000, cut to a whole percent. For
            // example, 3200 gives 53%.
            Assert.Equal((int)(v.GetMissPosX() / 6000f * 100f) + "%", progress);
            Assert.Equal("SceneMainGame", ActiveScene);
            Assert.False(DataManager.SaveData.GetTitle(1).IsClear(1, 1));
            Assert.Equal(0, DataManager.SaveData.GetTitle(1).GetCourseCoinCount(1, 1));    // coins taken before the gap are not kept
        }

        [Fact]
        public void PauseStopsTheRideAndResumeGoesOn()
        {
            StartRide();
            Assert.True(RunUntil(() => Ride.IsCtrlEnable, 6));
            // The 30 frames get the bike moving before the pause.
            Engine.RunFrames(30);
            Send("MainGame", "OnPauseClick_FromNGUI");
            float x = Ride.GetMySeltabex().GetPosX();
            Input.Press(KeyCode.Space);    // no jump while paused
            Engine.RunSeconds(2);
            Input.Release(KeyCode.Space);
            Assert.Equal(x, Ride.GetMySeltabex().GetPosX());
            // The key held during the pause left no jump.
            Assert.Equal(0, Ride.GetMySeltabex().GetJumpCount());
            Send("MainGame", "OnResumeClick_FromNGUI");
            Engine.RunFrames(30);
            // In 30 frames after the resume the bike moves on by more than 100.
            Assert.True(Ride.GetMySeltabex().GetPosX() > x + 100);
            Assert.False(Ride.GetMySeltabex().IsMiss());
        }

        [Fact]
        public void ReviveSpendsAnEggAndTheRideGoesOnToTheGoal()
        {
            StartRide();
            Assert.True(RunUntil(() => GameObject.Find("TourFailed(Clone)") != null, 15));
            int eggs = DataManager.SaveData.GetItemCount(102);
            Assert.True(eggs >= 1);    // the miss tutorial hands one
            Send("TourFailed(Clone)", "OnReviveClick_FromNGUI");
            Assert.Equal(eggs - 1, DataManager.SaveData.GetItemCount(102));
            Assert.Null(GameObject.Find("TourFailed(Clone)"));
            Assert.False(Ride.GetMySeltabex().IsMiss());

            // Back where it missed, the bike waits for a tap to run on.
            Assert.False(RunUntil(() => Ride.IsCtrlEnable, 3));
            Input.Press(KeyCode.Space);
            Engine.Step();
            Input.Release(KeyCode.Space);
            Assert.True(RunUntil(() => Ride.GetMySeltabex().IsGoal(), 10), "no goal after the revive");
            Assert.True(RunUntil(() => DataManager.SaveData.GetTitle(1).IsClear(1, 1), 5));
        }

        /// <summary>The GP menu's play, the name asked the first time, the confirm's start, OK on the help screen.</summary>
        static MainGame StartGrandPrix()
        {
            OpenGrandPrixConfirm();
            Send("GPWindow(Clone)", "OnStartClick_FromNGUI");
            Assert.True(RunUntil(() => Ride != null && TransactionManager.IsHelp, 3), "no Grand Prix ride");
            Send("TransactionManager", "OnOkClick_FromNGUI");
            return Ride;
        }

        [Fact]
        public void AGrandPrixRunsOnItsThemesPiecesUntilAMissKeepsTheBestAndItsRetryAndBackWork()
        {
            try
            {
                BootToTourMap();
                Send("CommonMenu", "OnGrandprixClick_FromNGUI");
                Engine.RunSeconds(2);
                Assert.Equal("0m", GameObject.Find("_myBestLabel").GetComponent<UILabel>().text);
                DataManager.SaveData.IsSawTutorial[(int)TutorialID.Miss] = true;    // a player who has missed before: the result's buttons are on
                var ride = StartGrandPrix();

                // no jump: the start piece (40m) and then a miss in the next piece's gap (60m to 64m)
                Assert.True(RunUntil(() => GameObject.Find("GrandprixResult(Clone)") != null, 30), "no result dialog");
                // 6000 to 6400 here is 60m to 64m: 100 units a metre.
                Assert.InRange(ride.GetMySeltabex().GetMissPosX(), 6000, 6400);
                Assert.Equal(2, ride.GetComponentInChildren<StageData>().GetNowEndlessCourseTableNo1());
                string runs = ride.GetRuns() + "m";
                Assert.Equal(1, DataManager.SaveData.TryGrandPrixCount);
                Assert.Equal(runs, GameObject.Find("_runsLabel").GetComponent<UILabel>().text);
                Assert.NotNull(GameObject.Find("_highScoreRoot"));

                Send("GrandprixResult(Clone)", "OnRetryClick_FromNGUI");
                // A retry makes a new MainGame, not the same one again.
                Assert.True(RunUntil(() => Ride != null && Ride != ride && TransactionManager.IsHelp, 3), "no retry");
                Send("TransactionManager", "OnOkClick_FromNGUI");
                Assert.True(RunUntil(() => GameObject.Find("GrandprixResult(Clone)") != null, 30));
                // a revive goes on with the same ride from where it missed: one try, its distance once in the total
                DataManager.SaveData.AddItem(102, 1);
                Send("GrandprixResult(Clone)", "OnReviveClick_FromNGUI");
                Assert.False(RunUntil(() => Ride.IsCtrlEnable, 3));
                Input.Press(KeyCode.Space);
                Engine.Step();
                Input.Release(KeyCode.Space);
                Assert.True(RunUntil(() => GameObject.Find("GrandprixResult(Clone)") != null, 30), "no miss after the revive");
                // Only the retry adds a try; the revive does not.
                Assert.Equal(2, DataManager.SaveData.TryGrandPrixCount);
                // Each ride's distance counts once in the total.
                Assert.Equal(ride.GetRuns() + Ride.GetRuns(), DataManager.SaveData.Totalscore);
                runs = Ride.GetRuns() + "m";
                Send("GrandprixResult(Clone)", "OnBackClick_FromNGUI");
                Assert.True(RunUntil(() => ActiveScene == "SceneGrandprixMenu", 3));
                Engine.RunFrames(2);
                Assert.Equal(runs, GameObject.Find("_myBestLabel").GetComponent<UILabel>().text);
            }
            finally { MainGame.IsGrandPrix = false; }    // a static of the game: the next test starts in tour mode
        }

        [Fact]
        public void WithNoSeltabexLeftTheRideDoesNotStartAndTheEmptyDialogLeadsToTheShop()
        {
            // The life is set to 0 before the ride would start.
            StartRide(() => LifeManager.SetLife(0));
            Engine.RunSeconds(1);
            Assert.Equal(0, LifeManager.Life());
            Assert.Null(UnityEngine.Object.FindObjectOfType<CountDownAndBanner>());    // no count-down: the ride did not start
            Send("SeltabexEmptyDialog(Clone)", "OnShopClick_FromNGUI");    // its close tween ends in the shop
            Assert.True(RunUntil(() => ActiveScene == "SceneShop", 2));
            Send("CommonMenu", "OnTourClick_FromNGUI");    // while the shop still loads: refused
            Engine.RunSeconds(1);
            Send("CommonMenu", "OnTourClick_FromNGUI");    // then the menu's tour button goes back to the map
            Assert.True(RunUntil(() => AppManager.CurrentSceneName == "SceneTourMap", 3));
        }
}
}
