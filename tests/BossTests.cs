// The boss ride: DX1 1-1 course 5 is the series' first boss course (its row marked special in the master database),
// so MainGame brings in boss 1 (Bajo); the shipped course is flat, with a boss attack trigger and the goal at 22000.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class BossTests : TestGame
    {

        static int[] MechanicIds(StageData stage)
        {
            return Enumerable.Range(0, 1000).Select(stage.GetCourceMechanics).TakeWhile(m => m != null).Select(m => m.mechanicsId).ToArray();
        }

        /// <summary>Starts DX1 1-1 course 5 from its play confirm, as the tour map's course button opens it, and
        /// presses OK on the help screen; returns the boss that MainGame brought in.</summary>
        static Boss StartBossRide()
        {
            PlayConfirmDialog.Create(DataManager.GetCourseInfo(1, 1, 5));
            Engine.RunFrames(1);
            GameObject.Find("PlayConfirmDialog(Clone)").SendMessage("OnStartClick_FromNGUI");
            Assert.True(RunUntil(() => TransactionManager.IsHelp && UnityEngine.Object.FindObjectOfType<Boss>() != null, 3), "no boss");
            GameObject.Find("TransactionManager").SendMessage("OnOkClick_FromNGUI");
            return UnityEngine.Object.FindObjectOfType<Boss>();
        }

        static MainGame Ride { get { return UnityEngine.Object.FindObjectOfType<MainGame>(); } }

        [Fact]
        public void OnABossCourseTheBossAppearsAndItsAttackAddsItsCoursePatternToTheStage()
        {
            try
            {
                Boot();
                Engine.RunSeconds(8);
                var boss = StartBossRide();
                var stage = Ride.GetComponentInChildren<StageData>();
                Assert.Equal((int)Boss.BOSS_ID.BAJO, boss.GetBOSS_TYPEID());
                Assert.DoesNotContain(9, MechanicIds(stage));
                Assert.True(RunUntil(() => boss.mNowAttackFlag, 12), "the boss never attacks");
                Assert.True(RunUntil(() => MechanicIds(stage).Contains(9), 10), "no running turtle from the attack");    // Bajo's pattern
                Assert.DoesNotContain(Log, l => l.StartsWith("Exception"));
            }
            finally { MainGame.IsBoss = false; }    // a static of the game: the next test rides without a boss
        }

        [Fact]
        public void TheBossFallsOnItsThirdHitAndItsDefeatEndsTheRideInAClear()
        {
            try
            {
                Boot();
                Engine.RunSeconds(8);
                var boss = StartBossRide();
                Assert.True(RunUntil(() => Ride.IsCtrlEnable, 6));
                boss.DecreaseLife();    // the hits the bike lands
                boss.DecreaseLife();
                Engine.RunSeconds(5);
                Assert.Equal(1, boss.GetLife());
                Assert.False(Ride.GetMySeltabex().IsGoal());
                boss.DecreaseLife();
                Assert.True(RunUntil(() => Ride.GetMySeltabex().IsGoal(), 6), "the boss's defeat does not end the ride");
                Assert.True(Ride.GetMySeltabex().GetPosX() < 20000);    // before the course's own goal
                Assert.True(RunUntil(() => DataManager.SaveData.GetTitle(1).IsClear(1, 5), 5));
            }
            finally { MainGame.IsBoss = false; }
        }

        [Fact]
        public void TheStagesFirstClearOnItsLastCourseShowsItsNoticeAndTheMapWaitsForIt()
        {
            try
            {
                Boot();
                Engine.RunSeconds(8);
                for (int course = 1; course <= 4; course++) DataManager.SaveData.GetTitle(1).ClearCourse(1, course);    // a player who cleared the stage's other courses
                int lifeMax = LifeManager.LifeMax();
                Send("SceneTitle", "OnStartClick_FromNGUI");
                Engine.RunSeconds(5);
                Send("Course05", "OnClick_FromNGUI");
                Engine.RunSeconds(3);
                Send("PlayConfirmDialog(Clone)", "OnStartClick_FromNGUI");
                Assert.True(RunUntil(() => GameObject.Find("_okButton") != null, 3));
                Send("TransactionManager", "OnOkClick_FromNGUI");
                Assert.True(RunUntil(() => Ride.IsCtrlEnable, 6));
                var boss = UnityEngine.Object.FindObjectOfType<Boss>();
                for (int hit = 0; hit < 3; hit++) boss.DecreaseLife();    // the hits the bike lands

                Assert.True(RunUntil(() => CommonDialog.GetForefront() != null, 8), "no notice");
                Assert.Equal("はじめて、このステージを制覇！\u3000チャリ＋３", CommonDialog.GetForefront().MessageText);
                Assert.Equal(lifeMax + 1, LifeManager.LifeMax());
                Engine.RunSeconds(5);
                Assert.Equal("SceneMainGame", ActiveScene);    // the map waits until the notice is closed
                Send("CommonDialog(Clone)", "OnClickClose_FromNGUI");
                Assert.True(RunUntil(() => ActiveScene == "SceneTourMap", 3));
            }
            finally { MainGame.IsBoss = false; }
        }
    }
}
