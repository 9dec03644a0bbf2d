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
        /// scene, objects by name ("Parent/Child") and the scripts on them, from what the code shows lived there.
        /// The boot scene holds the persistent managers: AppManager keeps itself (and so its children) across scene
        /// loads; PurchaseManager and AdfurikunController keep themselves. DataManager wakes first, since AppManager
        /// reads its save data when it wakes.</summary>
        static readonly (string scene, string obj, string[] scripts)[] SceneObjects =
        {
            ("SceneBoot", "AppManager/DataManager", new[] { "DataManager" }),
            ("SceneBoot", "AppManager/AudioManager", new[] { "AudioManager" }),
            ("SceneBoot", "AppManager/TransactionManager", new[] { "TransactionManager" }),
            ("SceneBoot", "AppManager/PlaygieController", new[] { "PlaygieController", "PresentManager" }),
            ("SceneBoot", "AppManager/CommonMenuBg", new[] { "CommonMenuBg" }),
            ("SceneBoot", "AppManager/CommonMenu", new[] { "CommonMenu" }),
            ("SceneBoot", "AppManager/SeltabexStockButton", new[] { "SeltabexStockButton" }),
            ("SceneBoot", "AppManager", new[] { "AppManager" }),
            ("SceneBoot", "PurchaseManager", new[] { "PurchaseManager" }),
            ("SceneBoot", "AdfurikunController", new[] { "AdfurikunController" }),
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
            get { return Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "SeltabexDX"); }
        }
    }
}
