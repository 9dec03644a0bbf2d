// Helpers of the tests: a fresh start of the game in a temporary data folder, and the log it writes.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public abstract class TestGame : IDisposable
    {
        protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "dx-tests", Guid.NewGuid().ToString("N"));
        protected readonly List<string> Log = new List<string>();

        protected TestGame()
        {
            Engine.LogHandler = (type, text) => { lock (Log) Log.Add(type + ": " + text); };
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
            Assert.True(RunUntil(() => ActiveScene == "SceneTitle" && DataManager.IsReadyDatabase, 10), "no title");
            Engine.RunSeconds(2);    // the title's theme and music loaded
            while (CommonDialog.GetForefront() is CommonDialog left) left.Close();
        }

        /// <summary>A tap: the handler called by message on the named active object, as NGUI and the Player's send do;
        /// then a frame.</summary>
        protected static void Send(string obj, string method)
        {
            var go = GameObject.Find(obj);
            Assert.True(go != null, "no active object named " + obj);
            go.SendMessage(method);
            Engine.RunFrames(1);
        }

        /// <summary>The GP menu's play button, once a name is given (the first time it asks for one).</summary>
        protected static void OpenGrandPrixConfirm()
        {
            UnityEngine.Random.InitState(1);    // not the one in five plays that goes to the Norvoria GP
            Send("GrandprixRanking(Clone)", "OnPlayClick_FromNGUI");
            if (GameObject.Find("_nameInput") != null)
            {
                GameObject.Find("_nameInput").GetComponent<UIInput>().value = "Rider";
                UnityEngine.Random.InitState(1);
                Send("UserConfigDialog(Clone)", "OnConfirmClick_FromNGUI");
            }
            Engine.RunSeconds(1);
            Assert.True(GameObject.Find("GPWindow(Clone)") != null, "no Grand Prix confirm");
        }

        /// <summary>Runs frames until done, at most that many seconds; whether it is done.</summary>
        protected static bool RunUntil(Func<bool> done, float seconds)
        {
            for (int i = 0; i < seconds * 60; i++) { if (done()) return true; Engine.Step(); }
            return done();
        }

        protected static string ActiveScene { get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; } }

        public void Dispose()
        {
            Engine.Reset();
            try { Directory.Delete(DataPath, true); } catch (IOException) { }
        }
    }
}
