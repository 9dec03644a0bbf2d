// The boss ride: DX1 1-1 course 5 is the series' first boss course (its row marked special in the master database),
// so MainGame brings in boss 1 (Bajo). The shipped course is flat, with Bajo's attack triggers, a dragon item 360 up
// every 4000 (a jump takes it) and no goal; after each attack Bajo opens his weak point, which a dragon's flames hit.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class BossTests : TestGame
    {

        /// <summary>
        /// Reads mechanics from index 0 up to the first null; 1000 only bounds the search.
        /// </summary>
        static int[] MechanicIds(StageData stage)
        {
            return Enumerable.Range(0, 1000).Select(stage.GetCourceMechanics).TakeWhile(m => m != null).Select(m => m.mechanicsId).ToArray();
        }

        static MainGame Ride { get { return UnityEngine.Object.FindObjectOfType<MainGame>(); } }

        [Fact]
        public void AsADragonTheBikeHitsTheBossThriceAndItsDefeatEndsTheRideInAClear()
        {
            try
            {
                StartRide(() => { for (int c = 1; c <= 4; c++) DataManager.SaveData.GetTitle(1).ClearCourse(1, c); }, 5);    // 1-4 cleared: course 5 open
                var boss = UnityEngine.Object.FindObjectOfType<Boss>();
                Assert.True(boss != null, "no boss");
                var bike = Ride.GetMySeltabex();
                Assert.Equal((int)Boss.BOSS_ID.BAJO, boss.GetBOSS_TYPEID());
                // Three hits: the boss's life is expected to fall to 2, then 1, then 0.
                for (int life = 2; life >= 0; life--)
                {
                    Assert.True(RunUntil(() => boss.mEnableDamageFlg, 30), "the weak point never opens");    // after an attack
                    Assert.False(boss.mBossTarget.activeSelf);    // the target shows to a dragon only
                    // The next item at least 400 ahead. At x 3700, ceil(4100 / 4000) * 4000 =
                    // 8000, because the item at 4000 is only 300 ahead.
                    float item = Mathf.Ceil((bike.GetPosX() + 400) / 4000) * 4000;
                    // Waits until the bike is 300 short of the item, then jumps.
                    Assert.True(RunUntil(() => bike.GetPosX() >= item - 300, 5));
                    Input.Press(KeyCode.Space);    // the jump takes the dragon item
                    // Space is held for one frame only, so it counts as a single press.
                    Engine.Step();
                    Input.Release(KeyCode.Space);
                    Assert.True(RunUntil(() => bike.GetDragonTimer() > 0, 1), "no dragon");
                    Assert.True(RunUntil(() => boss.GetLife() == life, 4), "the flames never hit");
                }
                Assert.Contains(9, MechanicIds(Ride.GetComponentInChildren<StageData>()));    // the running turtles of Bajo's attacks
                Assert.True(RunUntil(() => bike.IsGoal(), 10), "the boss's defeat does not end the ride");
                Assert.True(RunUntil(() => DataManager.SaveData.GetTitle(1).IsClear(1, 5), 5));
            }
            finally { MainGame.IsBoss = false; }    // a static of the game: the next test rides without a boss
        }
    }
}
