// The DX tour map, driven as the player's taps would: the course flags that a finger can tap, a stage unlocked by medals.
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class TourMapTests : TestGame
    {

        /// <summary>
        /// Single throws unless exactly one pane has that id.
        /// </summary>
        static TourMapStagePane Pane(int stageId) { return Object.FindObjectsOfType<TourMapStagePane>().Single(p => p.Info.Id == stageId); }

        /// <summary>DX1 1-1 cleared with that many coins, then the locked 1-2 (3 medals) tapped and its dialog's button.</summary>
        StageUnlockDialog TapLockedStage2(int medals)
        {
            BootToTourMap(() =>
            {
                var dx1 = DataManager.SaveData.GetTitle(1);
                // All five courses of stage 1 are cleared, so only the medal count decides the
                // unlock.
                for (int c = 1; c <= 5; c++) dx1.ClearCourse(1, c);
                // Sets the first `medals` flags of NormalCoinFlag[0].
                for (int i = 0; i < medals; i++) dx1.NormalCoinFlag[0][i] = 1;
            });
            Send(Pane(1002).gameObject, "OnLockClick_FromNGUI");
            Engine.RunFrames(1);
            var dialog = Object.FindObjectOfType<StageUnlockDialog>();
            // _coinLabel is private and read by reflection. It shows the price of 3 in both runs.
            Assert.Equal("3", ((UILabel)typeof(StageUnlockDialog).GetField("_coinLabel", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(dialog)).text);
            Send(dialog.gameObject, "OnUnlockClick_FromNGUI");
            Engine.RunSeconds(5);
            return dialog;
        }

        [Fact] // A course's flag opens once its stage is unlocked and its bundles read (its pane tapped), and the course
               // before it cleared; a closed flag can't be tapped.
        public void TourMap_AClosedCourseFlagCantBeTapped()
        {
            BootToTourMap();
            Assert.StartsWith("refused", Command("send Course01 OnClick_FromNGUI"));     // the bundles not read yet
            OpenFirstStage();
            Assert.StartsWith("refused", Command("send Course05 OnClick_FromNGUI"));     // 1-4 not cleared
            Assert.StartsWith("refused", Command("send Course01#2 OnClick_FromNGUI"));   // stage 2 locked
            Engine.RunSeconds(2);
            Assert.Null(GameObject.Find("PlayConfirmDialog(Clone)"));
        }

        [Fact] // A stage opens when the medals reach its price (saved, its local map bundle shown); short of it, it stays locked.
        public void TourMap_StageUnlocksByMedals()
        {
            var dialog = TapLockedStage2(2);
            Assert.True(dialog != null);    // the not-enough dialog stays
            Assert.False(DataManager.SaveData.GetTitle(1).IsUnlockStage(2));

            // Reset and a cleared Log, so the second boot starts with fresh state and fresh lines.
            Engine.Reset(); Log.Clear();
            dialog = TapLockedStage2(3);
            // The closed dialog is destroyed, and Unity's == treats a destroyed object as null.
            Assert.True(dialog == null);    // closed
            Assert.True(DataManager.SaveData.GetTitle(1).IsUnlockStage(2));
            Assert.False(Helper.FindChild(Pane(1002).gameObject, "Lock", true).activeSelf);
            Assert.Null(Object.FindObjectOfType<CommonDialog>());   // no retry dialog: the local bundle ui/dx1_02 read
            Engine.Reset();
            // A plain boot reads the save back, proving the unlock was written to DataPath.
            Boot(); Engine.RunSeconds(1);
            Assert.True(DataManager.SaveData.GetTitle(1).IsUnlockStage(2));
        }
    }
}
