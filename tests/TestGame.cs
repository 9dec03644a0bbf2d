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

        protected static string ActiveScene { get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; } }

        public void Dispose()
        {
            Engine.Reset();
            try { Directory.Delete(DataPath, true); } catch (IOException) { }
        }
    }
}
