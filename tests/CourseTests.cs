// The course as the ride sees it: StageData.AddStage builds it from course data (the ints of a course file) and answers
// the vehicle's queries of ground height and layer, walls and ceilings.
using UnityEngine;
using Xunit;

namespace Tests
{
    public class CourseTests : TestGame
    {
        /// <summary>
        /// The course data's height for no ground; heights over the gap read below -50000.
        /// </summary>
        const int GAP = -100000;

        /// <summary>A course piece 4000 wide: layer 1 flat, a slope up to 500, a gap from 2500 to 2800 ending in a
        /// wall up to 800; layer 2 a floor at 300 over 500..1500; no layer 3; a ceiling (TREE_MAKIGAMI, 3) over
        /// 100..400 at 400 and a block (SIMPLE_BLOCK, 0) over 3300..3500 at 1000.
        /// Heights are taken where the ground's small bumps (every 140, a sixteenth of 8) are zero: x = 1120 k.</summary>
        static readonly int[] Course =
        {
            4000, 0,
            0, 0, 1000, 0, 2000, 500, 2500, 500, 2500, GAP, 2800, GAP, 2800, 800, 4000, 800, -1,
            500, 300, 1500, 300, -1,
            -1,
            3, 100, 400, 400, 400,
            0, 3300, 1000, 3500, 1000, 0,
            -1,
        };

        /// <summary>Builds the course as MainGame does: a StageData beside the ride, then AddStage(data, 0, not a Grand Prix).</summary>
        static StageData Build()
        {
            var ride = new GameObject("MainGame").AddComponent<MainGame>();
            var stage = new GameObject("StageData").AddComponent<StageData>();
            stage.mMainGame = ride;
            stage.AddStage(Course, 0, 0);
            return stage;
        }

        static float Height(StageData stage, float x, float y, out int layer)
        {
            // Every query here follows PtrUpdate at the same x.
            stage.PtrUpdate(x);
            float h = stage.GetHeight(x, y, true);
            layer = stage.GetUseLayer();
            return h;
        }

        [Fact]
        public void TheGroundUnderAPointIsTheNearestFloorOfAnyLayerOrNoneOverAGap()
        {
            var stage = Build();
            int layer;
            // The slope climbs 500 over 1000..2000, so at 1120 the height is 500 * 120 / 1000 =
            // 60.
            Assert.Equal(60f, Height(stage, 1120, 200, out layer));     // under layer 2's floor: layer 1's slope
            // Layers count from 0: layer 1 is 0, layer 2 is 1, the mechanics are 4, and -1 means
            // no ground.
            Assert.Equal(0, layer);
            Assert.Equal(300f, Height(stage, 1120, 1000, out layer));   // above it: layer 2
            Assert.Equal(1, layer);
            // Layer 2 ends at 1500, and at 2240 layer 1 is flat at 500.
            Assert.Equal(500f, Height(stage, 2240, 1000, out layer));   // past layer 2's end
            Assert.Equal(0, layer);
            Assert.True(Height(stage, 2600, 1000, out layer) < -50000); // the gap: no ground
            Assert.Equal(-1, layer);
            // 3360 lies within the block's span, 3300..3500.
            Assert.Equal(1000f, Height(stage, 3360, 1500, out layer));  // the block is ground, of the mechanics' layer
            Assert.Equal(4, layer);
            // Below the block, layer 1 past the gap stands at 800.
            Assert.Equal(800f, Height(stage, 3360, 900, out layer));    // under the block
            Assert.Equal(0, layer);
        }

        [Fact]
        public void AWallStopsWhatMovesIntoItBelowItsTopAndACeilingCoversOnlyItsSpan()
        {
            var stage = Build();
            stage.PtrUpdate(0);
            // The ceiling is at 400, so the result is 400 - 60 = 340.
            Assert.Equal(340f, stage.GetCeiling(200, 0));               // 60 under the ceiling mechanic
            Assert.Equal(100000f, stage.GetCeiling(600, 0));            // none: y + 100000
            stage.PtrUpdate(2700);
            // The gap's far side rises at 2800 up to 800, so a move at height 600 stops there.
            Assert.Equal(2800f, stage.GetWall(2700, 2900, 600, 600));   // into the gap's far side below its top
            // With no wall the result is the end plus 100: 2900 + 100 = 3000.
            Assert.Equal(3000f, stage.GetWall(2700, 2900, 900, 900));   // above it: no wall (endX + 100)
            // Likewise 2790 + 100 = 2890, short of the wall at 2800.
            Assert.Equal(2890f, stage.GetWall(2500, 2790, 600, 600));   // short of it: none
        }
    }
}
