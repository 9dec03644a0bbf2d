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
            // AppManager next: its Start hides the menu in the boot scene (AppSceneChangeProc lists SceneBoot), so the
            // CommonMenu starts when it is first shown, once the master database is in (its Start reads the GP title).
            ("SceneBoot", "AppManager", new[] { "AppManager" }),
            ("SceneBoot", "AppManager/AudioManager", new[] { "AudioManager" }),
            ("SceneBoot", "AppManager/TransactionManager", new[] { "TransactionManager" }),
            ("SceneBoot", "AppManager/PlaygieController", new[] { "PlaygieController", "PresentManager" }),
            ("SceneBoot", "AppManager/CommonMenuBg", new[] { "CommonMenuBg" }),
            ("SceneBoot", "AppManager/CommonMenu", new[] { "CommonMenu" }),
            ("SceneBoot", "AppManager/SeltabexStockButton", new[] { "SeltabexStockButton" }),
            // The menu's back button (AppManager finds "BackButton" among its children), hidden until a scene shows it.
            ("SceneBoot", "AppManager/BackButton", new[] { "MenuBackButton" }),
            ("SceneBoot", "PurchaseManager", new[] { "PurchaseManager" }),
            ("SceneBoot", "AdfurikunController", new[] { "AdfurikunController" }),
            // ADG's native side answers by message to this object (ADGReceiveAd, ADGInterstitialClose) and its Start
            // initialises the ads (AdXController.init), which nothing else does; AppManager finishes them on quit.
            ("SceneBoot", "AppManager/ADGController", new[] { "ADGController" }),
            // The title's background camera (BgAnimation.Awake finds "BgCamera"; SceneTitle's _bgCamera) and its collabo
            // banner (SceneTitle.Awake looks it up as a child, Start finds it by name for the Norvoria texture).
            ("SceneTitle", "SceneTitle/BgCamera", new[] { "Camera" }),
            ("SceneTitle", "SceneTitle/CollaboBanner", new[] { "UITexture", "CollaboBanner" }),
            // The tour map's lists, one per series (SceneTourMap._tourList, looked up by TourMapStageList.Series).
            ("SceneTourMap", "SceneTourMap/TourDX1", new[] { "TourMapStageList" }),
            ("SceneTourMap", "SceneTourMap/TourDX2", new[] { "TourMapStageList" }),
            ("SceneTourMap", "SceneTourMap/TourDX3", new[] { "TourMapStageList" }),
            // The routes between a stage's five course panes that the map's seltabex follows (iTweenPath by name, e.g.
            // "Route5_1"; TourMapSeltabex.GetCoursePos/MoveTo).
            ("SceneTourMap", "SceneTourMap/Route1_2", new[] { "iTweenPath" }),
            ("SceneTourMap", "SceneTourMap/Route2_3", new[] { "iTweenPath" }),
            ("SceneTourMap", "SceneTourMap/Route3_4", new[] { "iTweenPath" }),
            ("SceneTourMap", "SceneTourMap/Route4_5", new[] { "iTweenPath" }),
            ("SceneTourMap", "SceneTourMap/Route5_1", new[] { "iTweenPath" }),
            // The collabo map's list (SceneCollaboMap._stageList) of its course panes; its seltabex follows routes of the
            // same names as the tour map's (TourMapSeltabex.RoutePrefix is never set).
            ("SceneCollaboMap", "SceneCollaboMap/CollaboStageList", new[] { "TourMapStageList" }),
            ("SceneCollaboMap", "SceneCollaboMap/Route1_2", new[] { "iTweenPath" }),
            ("SceneCollaboMap", "SceneCollaboMap/Route2_3", new[] { "iTweenPath" }),
            ("SceneCollaboMap", "SceneCollaboMap/Route3_4", new[] { "iTweenPath" }),
            ("SceneCollaboMap", "SceneCollaboMap/Route4_5", new[] { "iTweenPath" }),
            ("SceneCollaboMap", "SceneCollaboMap/Route5_1", new[] { "iTweenPath" }),
            // The ride's scene: MainGame with the scripts that work with it (MainGameButtonSender forwards the dialogs'
            // buttons to its _mainGame; MainGame's _progress; GameDebug's NonDebug runs as MainGame starts).
            ("SceneMainGame", "SceneMainGame/MainGame", new[] { "MainGame", "MainGameButtonSender", "GameDebug" }),
            ("SceneMainGame", "SceneMainGame/SeltabexProgress", new[] { "SeltabexProgress" }),
            // MainGame moves the camera found by the name "Main Camera"; the result and help screens hang on it
            // (PlayDataStack finds ResultMenu there on a stage's last course; dialogs call its HelpScreen).
            ("SceneMainGame", "SceneMainGame/Main Camera", new[] { "Camera", "HelpScreen", "ResultMenu" }),
            // The gatya window's buttons: NormalGatyaButton/NorvoriaGatyaButton find "GatyaWindow" in the scene.
            ("SceneGatya", "SceneGatya/NormalGatyaButton", new[] { "NormalGatyaButton" }),
            ("SceneGatya", "SceneGatya/NorvoriaGatyaButton", new[] { "NorvoriaGatyaButton" }),
            // SceneGatya.OnEnable scales the scene's back button, found by the name "Back".
            ("SceneGatya", "SceneGatya/Back", new string[0]),
            // The credits' scroll: CreditControl (in the SceneCredit folder) holds the scene's SceneCredit (_sceneObject) and
            // hands it the end of the scroll, which the scroll animation's event calls (OnScrollFinised).
            ("SceneCredit", "SceneCredit/CreditControl", new[] { "CreditControl" }),
        };

        /// <summary>The shop's panes (SceneShop lays out a list of ShopItemPane, each with its serialized ItemID): the
        /// item sets and the tours, the items with a shop icon in ItemData (tours: TourLockDialog sends to the shop).</summary>
        static readonly int[] ShopItemIds = { 110, 111, 112, 113, 1301, 1302, 1303, 1304, 1305, 1306 };

        /// <summary>Serialized values that the scenes' files held for their scripts: scene, object, field, value.</summary>
        static readonly (string scene, string obj, string field, object value)[] SceneValues =
        {
            // SceneGatya/SceneGrandprixMenu instantiate their window from a serialized prefab path; the window's class
            // names the prefab (SceneGatya renames it "GatyaWindow"), in the folders of the other gatya/GP prefabs.
            ("SceneGatya", "SceneGatya", "_portraitPrefabPath", "Prefabs/Gatya/GatyaWindow"),
            ("SceneGatya", "SceneGatya", "_landscapePrefabPath", "Prefabs/Gatya/GatyaWindow"),
            ("SceneGrandprixMenu", "SceneGrandprixMenu", "_portraitPrefabPath", "Prefabs/Grandprix/GrandprixRanking"),
            ("SceneGrandprixMenu", "SceneGrandprixMenu", "_landscapePrefabPath", "Prefabs/Grandprix/GrandprixRanking"),
            // SceneConfig instantiates its window from a serialized prefab path; the window's class names the prefab.
            ("SceneConfig", "SceneConfig", "_portraitPrefabPath", "Prefabs/Config/ConfigWindow"),
            ("SceneConfig", "SceneConfig", "_landscapePrefabPath", "Prefabs/Config/ConfigWindow"),
            // The tour lists' series; a tour's list has no collabo list (TourMapStageList makes the normal one then).
            ("SceneTourMap", "SceneTourMap/TourDX1", "_series", 1), ("SceneTourMap", "SceneTourMap/TourDX1", "_collaboList", null),
            ("SceneTourMap", "SceneTourMap/TourDX2", "_series", 2), ("SceneTourMap", "SceneTourMap/TourDX2", "_collaboList", null),
            ("SceneTourMap", "SceneTourMap/TourDX3", "_series", 3), ("SceneTourMap", "SceneTourMap/TourDX3", "_collaboList", null),
        };

        /// <summary>The dialogs whose prefab wired the end of their scale tween (Tweener: it plays as the dialog opens,
        /// and in reverse as it closes) to their OnTweenFinish_FromNGUI, which destroys the dialog after a close.</summary>
        static readonly Type[] TweenClosedDialogs =
        {
            typeof(PlayConfirmDialog), typeof(StagePurchaseDialog), typeof(SeltabexEmptyDialog), typeof(SeltabexAnnounceDialog),
            typeof(GrandprixConfirmDialog), typeof(FacebookBindDialog), typeof(NameInputDialog), typeof(RecieveDialog), typeof(FriendPresentDialog),
        };

        /// <summary>The length of the seltabex stock's up and down animation clips (invented: the clips aren't in the tree).</summary>
        const float StockAnimationSeconds = 1.5f;

        /// <summary>The length of the credits' scroll animation (invented: the clip isn't in the tree).</summary>
        const float CreditScrollSeconds = 20f;

        /// <summary>The game's bundle server (the host of AppManager.ServerPath): a folder of files laid out as its URLs, the
        /// stand-in stubs/BundleServer by default; null leaves the host as it is (not reachable).</summary>
        public static string BundleServerFolder = Path.Combine(Engine.ProjectRoot, "stubs", "BundleServer");

        /// <summary>Starts the game: persistent data in dataPath, the bundle server's host pointed at its folder, the
        /// scenes' content registered, SceneBoot loaded.</summary>
        public static void Start(string dataPath)
        {
            Assembly.Load("Assembly-CSharp");
            Engine.Reset();
            Application.persistentDataPath = dataPath;
            if (BundleServerFolder != null) Engine.HostRedirects["app.game-server.example"] = new Uri(Path.GetFullPath(BundleServerFolder)).AbsoluteUri;
            PlaygieForCharisoDX2.Register();   // the Java classes of the Playgie SDK that the build holds (stubs/Plugins/Playgie)
            Engine.ClearSceneObjects();
            foreach (var (scene, obj, scripts) in SceneObjects)
            {
                var types = Array.ConvertAll(scripts, Engine.FindScriptType);
                if (Array.IndexOf(types, null) >= 0) { Debug.LogWarning("not in the build yet: a script of " + scene + "/" + obj); types = Array.FindAll(types, t => t != null); }
                Engine.RegisterSceneObject(scene, obj, types);
            }
            foreach (int id in ShopItemIds)
            {
                Engine.RegisterSceneObject("SceneShop", "SceneShop/ShopItemPane" + id, Engine.FindScriptType("ShopItemPane"));
                Engine.RegisterSceneValue("SceneShop", "SceneShop/ShopItemPane" + id, "ItemID", id);
            }
            foreach (var (scene, obj, field, value) in SceneValues) Engine.RegisterSceneValue(scene, obj, field, value);
            // Each route's name, and its nodes: from one course pane to the next (the map's art places them; here the
            // panes stand 120 apart across and 144 up a stage, the next stage's first course 720 up).
            foreach (var map in new[] { "SceneTourMap", "SceneCollaboMap" })
                for (int c = 1; c <= 5; c++)
                {
                    string route = map + "/Route" + c + "_" + (c % 5 + 1);
                    Engine.RegisterSceneValue(map, route, "pathName", route.Substring(map.Length + 1));
                    Engine.RegisterSceneValue(map, route, "nodes", new System.Collections.Generic.List<Vector3>
                        { new Vector3(120f * (c - 1), 144f * (c - 1), 0f), new Vector3(120f * (c % 5), c == 5 ? 720f : 144f * c, 0f) });
                }
            // The prefabs' content: each dialog's tween ends in its handler (each copy with its own list, as a prefab's is);
            // the stock animations' clip plays as the copy is made and its last event calls OnAnimationFinished_FromNGUI,
            // which destroys the copy.
            foreach (var dialog in TweenClosedDialogs)
            {
                var tweener = dialog.GetField("Tweener", BindingFlags.Instance | BindingFlags.NonPublic);
                var finish = dialog.GetMethod("OnTweenFinish_FromNGUI");
                Engine.RegisterPrefabContent(dialog, c => ((UITweener)tweener.GetValue(c)).onFinished =
                    new System.Collections.Generic.List<EventDelegate> { new EventDelegate((EventDelegate.Callback)finish.CreateDelegate(typeof(EventDelegate.Callback), c)) });
            }
            // A tour map stage pane's lock art is its button (OnLockClick_FromNGUI): the pane holds a collider.
            Engine.RegisterPrefabContent(typeof(TourMapStagePane), c => c.gameObject.AddComponent<BoxCollider>());
            Engine.RegisterPrefabContent(typeof(SeltabexStockAnimator), c => ((MonoBehaviour)c).Invoke("OnAnimationFinished_FromNGUI", StockAnimationSeconds));
            // The scenes' content likewise: the credits' scroll plays as the scene loads and its last event calls
            // OnScrollFinised; the menu's back button starts hidden.
            Engine.RegisterPrefabContent(typeof(CreditControl), c => ((MonoBehaviour)c).Invoke("OnScrollFinised", CreditScrollSeconds));
            Engine.RegisterPrefabContent(typeof(MenuBackButton), c => c.gameObject.SetActive(false));
            AudioManagerContent.Register(); // the AudioManager's clips and BGM names (AudioManagerContent.cs)
            Engine.LoadNow("SceneBoot", UnityEngine.SceneManagement.LoadSceneMode.Single);
        }

        public static string DefaultDataPath
        {
            get { return Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "SeltabexDX"); }
        }
    }
}
