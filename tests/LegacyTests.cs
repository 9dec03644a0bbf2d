// The legacy page framework (SceneManager, Status, ConnectionManager, ResourceManager) and its 3D race, which no DX
// scene switches into: booted as its own build did (ResourceManager's scene, then "Init") against the stand-in of
// its game server (stubs/LegacyServer), and a course reduced to what the race's scripts find.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading;
using LegacyServer;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    public class LegacyTests : TestGame, IDisposable
    {
        readonly List<LegacyGameServer> servers = new List<LegacyGameServer>();
        LegacyGameServer server;

        /// <summary>The page roots that the "Init" scene set in SceneManager.prefabs, in its order as far as the code
        /// shows it: 10-13 are the course objects (ResidentObjects, CourseDefinition, StageCommon, Theme) that
        /// GameStart makes; Awake puts the menu's theme into 13.</summary>
        static readonly string[] Pages =
        {
            "SceneTitle", "SceneModeSelect", "SceneWorldTour", "SceneWorldTourStageSelect", "SceneGrandPrix",
            "SceneFriendBattle", "SceneRanking", "SceneSpecial", "SceneSetting", "SceneCredit",
            null, null, null, null,
            "ScenePlaygieRegister", "Debug", "MenuBG", "StageSelectBG", "GameUI",
        };

        /// <summary>Starts the server stand-in and sends the scripts' hosts to it.</summary>
        LegacyGameServer StartServer()
        {
            var s = new LegacyGameServer();
            servers.Add(s);
            string url = s.Start();
            foreach (var h in LegacyGameServer.Hosts) Engine.HostRedirects[h] = url;
            return s;
        }

        /// <summary>No server: the hosts go to a port where nothing listens.</summary>
        void NoServer()
        {
            using (var s = new LegacyGameServer())
            {
                string url = s.Start();
                foreach (var h in LegacyGameServer.Hosts) Engine.HostRedirects[h] = url;
            }
        }

        /// <summary>Starts the legacy build on DataPath: its first scene (ResourceManager and its progress bar
        /// "Loading", which ResourceManager.Awake finds), which loads "Init" with the objects that the code finds there
        /// by name.</summary>
        void BootLegacy()
        {
            Assembly.Load("Assembly-CSharp");
            Engine.Reset();
            Application.persistentDataPath = DataPath;
            // statics as a fresh process has them
            typeof(Record).GetField("userID", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, string.Empty);
            ConnectionManager.remainConnection = 0;
            Engine.ClearSceneObjects();
            Engine.RegisterSceneObject("Loader", "Loading", typeof(ProgressBar));
            Engine.RegisterSceneObject("Loader", "ResourceManager", typeof(ResourceManager));
            Engine.RegisterSceneObject("Init", "Connection", typeof(ConnectionManager));
            Engine.RegisterSceneObject("Init", "BGM", typeof(BGMPlayer));
            Engine.RegisterSceneObject("Init", "SceneCamera", typeof(GOButtonManager));
            Engine.RegisterSceneObject("Init", "Initialize", typeof(Initialize));
            // SceneManager wakes after Initialize (which reads the data it needs) with the prefabs the scene set.
            Engine.SceneLoaded = scene => { if (scene == "Init") AddSceneManager(); };
            Engine.LoadNow("Loader", LoadSceneMode.Single);
        }

        static void AddSceneManager()
        {
            var go = new GameObject("SceneManager");
            go.SetActive(false);
            go.AddComponent<SceneManager>().prefabs = Pages.Select(name =>
            {
                if (name == null) return null;
                var prefab = new GameObject(name);
                prefab.SetActive(false);
                return prefab;
            }).ToArray();
            go.SetActive(true);
        }

        /// <summary>Runs frames until the condition holds, giving the server stand-in real time to answer.</summary>
        static void RunUntil(Func<bool> done, int maxFrames = 600)
        {
            for (int i = 0; i < maxFrames && !done(); i++) { Engine.Step(); Thread.Sleep(1); }
            Assert.True(done());
        }

        static SceneManager Manager { get { var go = GameObject.Find("SceneManager"); return go == null ? null : go.GetComponent<SceneManager>(); } }

        static bool OnTitle() { return Manager != null && Manager.getCurrentSceneName() == "Title" && ConnectionManager.remainConnection == 0; }

        static string[] ActivePages() { return Pages.Where(p => p != null && GameObject.Find(p) != null).ToArray(); }

        /// <summary>Taps a page's button: it sends this to the SceneManager (SceneSwitcher, BackButton).</summary>
        static void Tap(string method, string page = null)
        {
            if (page == null) GameObject.Find("SceneManager").SendMessage(method);
            else GameObject.Find("SceneManager").SendMessage(method, page);
            Engine.RunFrames(2);
        }

        [Fact]
        public void BootReachesTitleThenPagesSwitchAndGoBack()
        {
            StartServer();
            BootLegacy();
            RunUntil(OnTitle);
            Assert.Equal("Init", ActiveScene);
            Assert.Equal(new[] { "SceneTitle" }, ActivePages());

            Tap("SwitchScene", "ModeSelect");
            Assert.Equal(new[] { "SceneModeSelect", "MenuBG" }, ActivePages());
            Tap("SwitchScene", "WorldTour");
            Assert.Equal(new[] { "SceneWorldTour", "MenuBG", "StageSelectBG" }, ActivePages());
            Tap("GoBack");
            Assert.Equal(new[] { "SceneModeSelect", "MenuBG" }, ActivePages());
            // Setting goes back to the page it was opened from
            Tap("SwitchScene", "Setting");
            Assert.Equal(new[] { "SceneSetting", "MenuBG" }, ActivePages());
            Tap("GoBack");
            Assert.Equal("ModeSelect", Manager.getCurrentSceneName());
            Tap("GoBack");
            Assert.Equal(new[] { "SceneTitle" }, ActivePages());
            // only the progress bar fails to wake: its textures were set by the scene file (art is not in the tree)
            Assert.DoesNotContain(Log, l => l.StartsWith("Exception") && !l.Contains("ProgressBar.Awake"));
        }

        /// <summary>Another player on the server: an id, then a score in a grand prix.</summary>
        void RivalScore(string grandPrixId, int score)
        {
            using var http = new HttpClient();
            string Post(string path, string body) => http.PostAsync(server.BaseUrl + path,
                new StringContent(body, Encoding.UTF8, "application/x-www-form-urlencoded")).Result.Content.ReadAsStringAsync().Result;
            string id = Post("/dx/id/", "name=Rival");
            Post("/dx/score/", "id=" + id + "&grandprix_id=" + grandPrixId + "&score=" + score
                + "&crypt_score=" + Uri.EscapeDataString(LegacyGameServer.Encrypt(score.ToString())));
        }

        /// <summary>The result screen's call (GrandPrixResultManager), on the "Connection" object, answered.</summary>
        static void SendHiScore(string grandPrixId, int score)
        {
            PlayerPrefs.SetString("CurrentGrandPrixID", grandPrixId);
            GameObject.Find("Connection").GetComponent<ConnectionManager>().ConnectionToSendHiScore(score);
            RunUntil(() => ConnectionManager.remainConnection == 0);
        }

        [Fact]
        public void HiScoreIsSentAndRankedThroughTheServer()
        {
            server = StartServer();
            BootLegacy();
            RunUntil(OnTitle);
            string id = Record.GetUserID();
            Assert.Equal(40, id.Length);
            Assert.NotNull(server.FindUser(id));
            RivalScore("2", 500);

            SendHiScore("2", 300);
            Assert.Equal(2, Status.GetRank("grandprix2"));
            SendHiScore("2", 800);
            Assert.Equal(1, Status.GetRank("grandprix2"));
            Assert.Equal(new[] { 800, 500 }, server.Ranking("2").Select(r => r.Value).ToArray());
            Assert.Equal("{\"grandprix2\":1}", PlayerPrefs.GetString("MyRank"));
        }

        [Fact]
        public void AnIdTheServerDoesNotKnowIsReplacedAndTheScoreNotRanked()
        {
            StartServer();
            BootLegacy();
            RunUntil(OnTitle);
            string oldId = Record.GetUserID();
            var fresh = StartServer();  // a server that has never seen this player
            SendHiScore("1", 300);
            Assert.Equal(0, Status.GetRank("grandprix1"));
            string newId = Record.GetUserID();
            Assert.Equal(40, newId.Length);
            Assert.NotEqual(oldId, newId);
            Assert.NotNull(fresh.FindUser(newId));
            Assert.Equal(newId, PlayerPrefs.GetString("UserID"));
        }

        [Fact]
        public void WithoutTheServerAFirstStartStopsAtTheLoaderAndALaterOneReachesTitle()
        {
            NoServer();
            BootLegacy();
            RunUntil(() => GameObject.Find("Loading").GetComponent<ProgressBar>().failed);
            Engine.RunFrames(30);
            Assert.Equal("Loader", ActiveScene);

            // once the resources were downloaded, a start without the server goes on with the data it has
            StartServer();
            BootLegacy();
            RunUntil(OnTitle);
            string id = Record.GetUserID();
            NoServer();
            BootLegacy();
            RunUntil(OnTitle);
            Assert.Equal(id, Record.GetUserID());
            Assert.Equal(new[] { "SceneTitle" }, ActivePages());
        }

        /// <summary>A course as GameStart builds it, reduced to what the race's scripts find: the GameManager (with its
        /// LiveManager), the camera, the CourseDefinition, the player's bike (body collider and rigidbody, wheels,
        /// rider ragdoll, the joint that a crash breaks, effects, sounds) and the gimmicks.</summary>
        void LoadStage()
        {
            Assembly.Load("Assembly-CSharp");
            Engine.Reset();
            Application.persistentDataPath = DataPath;
            Engine.ClearSceneObjects();
            Engine.RegisterSceneObject("Stage", "GameManager", typeof(GameManager), typeof(LiveManager));
            Engine.RegisterSceneObject("Stage", "Camera", typeof(StandardCamera));
            Engine.RegisterSceneObject("Stage", "CourseDefinition", typeof(CourseDefinition));
            Engine.RegisterSceneObject("Stage", "PlayerBikeNormal", typeof(VehiclePlayerNormalController), typeof(Rigidbody), typeof(BoxCollider));
            Engine.RegisterSceneObject("Stage", "PlayerBikeNormal/Rider", typeof(ActiveRagdoll), typeof(Rigidbody));
            Engine.RegisterSceneObject("Stage", "PlayerBikeNormal/Hinge", typeof(HingeJoint));
            Engine.RegisterSceneObject("Stage", "PlayerBikeNormal/Effects", typeof(ParticleController));
            Engine.RegisterSceneObject("Stage", "PlayerBikeNormal/Launch", typeof(ParticleEmitter), typeof(ParticleEmitterController));
            Engine.RegisterSceneObject("Stage", "PlayerBikeNormal/Super", typeof(ParticleEmitter), typeof(ParticleEmitterController));
            Engine.RegisterSceneObject("Stage", "PlayerBikeNormal/Sounds", typeof(SoundController), typeof(AudioSource));
            Engine.RegisterSceneObject("Stage", "Trampoline", typeof(GimmickTrampoline), typeof(BoxCollider), typeof(MeshFilter));
            Engine.RegisterSceneObject("Stage", "Trampoline/Sound", typeof(SoundController), typeof(AudioSource));
            Engine.RegisterSceneObject("Stage", "Needle", typeof(GimmickNeedle), typeof(MeshCollider));
            Engine.LoadNow("Stage", LoadSceneMode.Single);
            // What the prefabs set: the bike starts above the course's deadline; the sounds' clips; the bike's two
            // effects (ParticleController.Awake puts its emitters' copies beside itself: here Launch and Super).
            GameObject.Find("PlayerBikeNormal").transform.position = new Vector3(0f, 20f, 0f);
            foreach (var sc in UnityEngine.Object.FindObjectsOfType<SoundController>())
                sc.audioClips = Enumerable.Range(0, 5).Select(i => new AudioClip()).ToArray();
            GameObject.Find("Effects").GetComponent<ParticleController>().particleEmitters =
                new[] { GameObject.Find("Launch").GetComponent<ParticleEmitter>(), GameObject.Find("Super").GetComponent<ParticleEmitter>() };
            Engine.RunFrames(2);
        }

        [Fact]
        public void GimmicksActOnTheVehicleThatTouchesThem()
        {
            LoadStage();
            var bike = GameObject.Find("PlayerBikeNormal");
            var vehicle = bike.GetComponent<VehiclePlayerNormalController>();
            var body = bike.GetComponent<Collider>();
            Assert.Equal("Player", bike.tag);

            // the engine's messages: the bike enters the trampoline's trigger, then hits the needle
            GameObject.Find("Trampoline").SendMessage("OnTriggerEnter", body);
            Assert.Equal(-1, vehicle.GetJumpCount());
            Assert.Equal(new Vector3(vehicle.minimumVelocityLimit, 32f, 0f), bike.GetComponent<Rigidbody>().velocity);
            // still in the air from it: a second touch does not launch again
            bike.GetComponent<Rigidbody>().velocity = new Vector3(5f, -3f, 0f);
            GameObject.Find("Trampoline").SendMessage("OnTriggerEnter", body);
            Assert.Equal(new Vector3(5f, -3f, 0f), bike.GetComponent<Rigidbody>().velocity);
            Assert.False(vehicle.IsMiss());

            GameObject.Find("Needle").SendMessage("OnCollisionEnter", new Collision { collider = body });
            Assert.True(vehicle.IsMiss());
            Assert.True(GameObject.Find("GameManager").GetComponent<GameManager>().IsGameover());
            Assert.DoesNotContain(Log, l => l.StartsWith("Exception"));
        }

        public new void Dispose()
        {
            foreach (var s in servers) s.Dispose();
            Engine.HostRedirects.Clear();
            base.Dispose();
        }
    }
}
