// Helpers of the tests: a fresh start of the game in a temporary data folder, and the log it writes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Each test gets its own temporary DataPath and a Log of the engine's output, and Dispose
    /// resets the engine and deletes the folder. Tests run one at a time because the engine, the
    /// static managers and Console.Out are shared.
    /// </summary>
    public abstract class TestGame : IDisposable
    {
        /// <summary>
        /// A new Guid per test instance, so each test starts from an empty save folder.
        /// </summary>
        protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "dx-tests", Guid.NewGuid().ToString("N"));
        protected readonly List<string> Log = new List<string>();

        protected TestGame()
        {
            // Locked, so lines written from more than one thread don't corrupt the list.
            Engine.LogHandler = (type, text) => { lock (Log) Log.Add(type + ": " + text); };
            // Drops a scene handler an earlier test may have left.
            Engine.SceneLoaded = null;
        }

        /// <summary>Starts the game as the Player does: SceneBoot loaded, boot scene content registered.</summary>
        protected void Boot() { Player.Game.Start(DataPath); }

        /// <summary>Starts the game and runs it until the title shows, the master database read. CommonDialog keeps its open
        /// dialogs in a static list, which a fresh start of the program begins empty: the dialogs an earlier test left
        /// there (destroyed with its game) are taken out.</summary>
        protected void BootToTitle()
        {
            Boot();
            // 10 seconds is at most 600 frames in RunUntil.
            Assert.True(RunUntil(() => ActiveScene == "SceneTitle" && DataManager.IsReadyDatabase, 10), "no title");
            Engine.RunSeconds(2);    // the title's theme and music loaded
            while (CommonDialog.GetForefront() is CommonDialog left) left.Close();
        }

        /// <summary>One of the Player's typed commands (Player.Program.Command); what it prints back.</summary>
        protected static string Command(string line)
        {
            // Command prints its reply to Console.Out. It is captured here, and Console.Out is
            // restored even if the command throws.
            var reply = new StringWriter();
            var console = Console.Out;
            Console.SetOut(reply);
            try { Player.Program.Command(line); }
            finally { Console.SetOut(console); }
            return reply.ToString();
        }

        /// <summary>A tap, as the player types it: the Player's send on the named active object (NAME#N: the N-th of
        /// that name), which runs a frame. A refusal fails the test.</summary>
        protected static void Send(string obj, string method)
        {
            string reply = Command("send " + obj + " " + method);
            // An empty reply means the send was accepted. Any other reply, such as a refusal,
            // fails the test with that text.
            Assert.True(reply.Length == 0, reply);
        }

        /// <summary>A tap on that object: the Player's send with its NAME#N.</summary>
        protected static void Send(GameObject go, string method)
        {
            var named = UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.name == go.name).ToList();
            // N counts from 1 among the objects of that name.
            Send(go.name + "#" + (named.IndexOf(go.transform) + 1), method);
        }

        /// <summary>The tour map's first stage pane tapped: its local bundles are read and its course flags open (on a
        /// map just loaded from a fresh save they are closed).</summary>
        protected static void OpenFirstStage()
        {
            Send("_panePrefab(Clone)", "OnLockClick_FromNGUI");
            Engine.RunSeconds(2);
        }

        /// <summary>Boots to the title, lets the save be set up as earlier play left it, then taps start: the tour map.</summary>
        protected void BootToTourMap(Action savedPlay = null)
        {
            BootToTitle();
            savedPlay?.Invoke();
            Send("SceneTitle", "OnStartClick_FromNGUI");
            Engine.RunSeconds(3);
            Assert.Equal("SceneTourMap", AppManager.CurrentSceneName);
        }

        /// <summary>From the tour map (the save set as BootToTourMap's), starts that course of DX1 1-1 (its stage pane,
        /// its flag, the play confirm's start) and presses OK on the help screen.</summary>
        protected void StartRide(Action savedPlay = null, int course = 1)
        {
            BootToTourMap(savedPlay);
            OpenFirstStage();
            Send("Course0" + course, "OnClick_FromNGUI");
            Engine.RunSeconds(2);
            Send("PlayConfirmDialog(Clone)", "OnStartClick_FromNGUI");
            Assert.True(RunUntil(() => UnityEngine.Object.FindObjectOfType<MainGame>() != null && TransactionManager.IsHelp, 3), "no ride");
            Send("TransactionManager", "OnOkClick_FromNGUI");
        }

        /// <summary>The GP menu's play button, once a name is given (the first time it asks for one).</summary>
        protected static void OpenGrandPrixConfirm()
        {
            UnityEngine.Random.InitState(1);    // not the one in five plays that goes to the Norvoria GP
            Send("GrandprixRanking(Clone)", "OnPlayClick_FromNGUI");
            if (GameObject.Find("_nameInput") != null)
            {
                GameObject.Find("_nameInput").GetComponent<UIInput>().value = "Rider";
                // Seeded again, so the confirm's draw is the same as the one the play button would
                // have made.
                UnityEngine.Random.InitState(1);
                Send("UserConfigDialog(Clone)", "OnConfirmClick_FromNGUI");
            }
            Engine.RunSeconds(1);
            Assert.True(GameObject.Find("GPWindow(Clone)") != null, "no Grand Prix confirm");
        }

        /// <summary>Runs frames until done, at most that many seconds; whether it is done.</summary>
        protected static bool RunUntil(Func<bool> done, float seconds)
        {
            // 60 steps per second, e.g. 3 seconds is 180 steps. done is checked before every step
            // and once more after the last.
            for (int i = 0; i < seconds * 60; i++) { if (done()) return true; Engine.Step(); }
            return done();
        }

        protected static string ActiveScene { get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; } }

        public void Dispose()
        {
            Engine.Reset();
            // An IOException only leaves the folder behind. It doesn't fail the test.
            try { Directory.Delete(DataPath, true); } catch (IOException) { }
        }
    }
}
