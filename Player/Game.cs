// The start of the game, as the Unity player does it: the boot scene's content is registered, SceneBoot is loaded.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;

namespace Player
{
    public static class Game
    {
        /// <summary>What the scenes' files held besides their root script (the scene files aren't in the tree): per
        /// scene, root objects by name and the scripts on them, from what the code shows lived there.</summary>
        static readonly (string scene, string obj, string[] scripts)[] SceneObjects =
        {
        };

        /// <summary>Starts the game: persistent data in dataPath, the scenes' content registered, SceneBoot loaded.</summary>
        public static void Start(string dataPath)
        {
            Assembly.Load("Assembly-CSharp");
            Engine.Reset();
            Application.persistentDataPath = dataPath;
            Engine.ClearSceneObjects();
            foreach (var (scene, obj, scripts) in SceneObjects)
            {
                var types = Array.ConvertAll(scripts, Engine.FindScriptType);
                if (Array.IndexOf(types, null) >= 0) { Debug.LogWarning("not in the build yet: a script of " + scene + "/" + obj); types = Array.FindAll(types, t => t != null); }
                Engine.RegisterSceneObject(scene, obj, types);
            }
            Engine.LoadNow("SceneBoot", UnityEngine.SceneManagement.LoadSceneMode.Single);
        }

        public static string DefaultDataPath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SeltabexDX"); }
        }
    }
}
