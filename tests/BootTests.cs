/*
 * Checks the boot timing: SceneBoot stays active through 0.2 seconds, and by 0.3 seconds
 * SceneSplash has replaced it, with no SceneBoot object left.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class BootTests : TestGame
    {
        [Fact]
        public void BootLoadsTheSplashAfterAQuarterSecond()
        {
            Boot();
            Assert.Equal("SceneBoot", ActiveScene);
            Engine.RunSeconds(0.2f);
            Assert.Equal("SceneBoot", ActiveScene);
            // Brings the total to 0.3 seconds, past the quarter second.
            Engine.RunSeconds(0.1f);
            Assert.Equal("SceneSplash", ActiveScene);
            Assert.NotNull(GameObject.Find("SceneSplash"));
            Assert.Null(GameObject.Find("SceneBoot"));
        }
    }
}
