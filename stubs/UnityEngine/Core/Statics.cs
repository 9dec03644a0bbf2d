// Unity engine stand-in: Time (simulated), Debug, Application, Screen and Input (only what the Player sends).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Time
    {
        static float levelLoadTime;
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; private set; }

        internal static void Advance()
        {
            frameCount++;
            // Each frame is a fixed step of one over the target frame rate, 60 when none is set,
            // so game time follows frames rather than the real clock as in Unity.
            unscaledDeltaTime = 1f / Application.targetFrameRateOrDefault;
            unscaledTime += unscaledDeltaTime;
            deltaTime = unscaledDeltaTime * timeScale;
            time += deltaTime;
        }
        internal static void OnLevelLoaded() { levelLoadTime = time; }
        internal static void Reset() { time = deltaTime = unscaledTime = unscaledDeltaTime = levelLoadTime = 0f; frameCount = 0; timeScale = 1f; }
    }

    public static class Debug
    {
        static string Text(object m) { return m == null ? "Null" : m.ToString(); }
        public static void Log(object message) { Engine.LogHandler(LogType.Log, Text(message)); }
        public static void LogWarning(object message) { Engine.LogHandler(LogType.Warning, Text(message)); }
        public static void LogError(object message) { Engine.LogHandler(LogType.Error, Text(message)); }
        public static void LogException(Exception exception) { Engine.LogException(exception); }
    }

    public static class Application
    {
        static string persistent;
        /// <summary>The folder of persistent data; the Player and the tests set it.</summary>
        public static string persistentDataPath
        {
            get { if (persistent == null) persistentDataPath = Path.Combine(Path.GetTempPath(), "unity-standin", "persistent"); return persistent; }
            set { Directory.CreateDirectory(value); persistent = value; PlayerPrefs.Reload(); }
        }
        public static string dataPath { get { return Path.Combine(Engine.ProjectRoot, "002_Assets", "src", "Assets").Replace('\\', '/'); } }
        public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }
        /// <summary>The game's version (its player settings); the Player may set it.</summary>
        public static string version { get; set; } = "1.0.0";
        /// <summary>
        /// Always reports the Linux editor, whatever machine runs this, while Unity reports the
        /// platform it actually runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxEditor; } }
        public static int targetFrameRate { get; set; } = -1;
        internal static int targetFrameRateOrDefault { get { return targetFrameRate > 0 ? targetFrameRate : 60; } }
        public static SystemLanguage systemLanguage
        {
            get
            {
                switch (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "ja": return SystemLanguage.Japanese;
                    case "zh": return SystemLanguage.Chinese;
                    case "ko": return SystemLanguage.Korean;
                    // Any language other than these three gives English, unlike Unity, which names
                    // many more languages.
                    default: return SystemLanguage.English;
                }
            }
        }
        public static NetworkReachability internetReachability
        {
            get { return System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
        }
        public static string loadedLevelName { get { return SceneManagement.SceneManager.GetActiveScene().name; } }
        /// <summary>Every URL the game opens, in order (a browser or store is not here).</summary>
        public static readonly List<string> OpenedURLs = new List<string>();
        /// <summary>
        /// The URL is recorded and logged instead of opened; Unity hands it to the system's browser
        /// or app.
        /// </summary>
        public static void OpenURL(string url) { OpenedURLs.Add(url); Debug.Log("[Application.OpenURL] " + url); }
        public static void Quit() { Debug.Log("[Application.Quit]"); Engine.Quit(); }
        public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
    }

    public struct Resolution
    {
        public int width, height, refreshRate;
        public override string ToString() { return width + " x " + height + " @ " + refreshRate + "Hz"; }
    }

    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = LandscapeLeft }

    public static class Screen
    {
        static ScreenOrientation orient = ScreenOrientation.Portrait;
        public static int width { get; private set; } = 720;
        public static int height { get; private set; } = 1280;
        /// <summary>
        /// A fixed value; Unity reports the display's real density, or 0 if it is unknown.
        /// </summary>
        public static float dpi { get { return 320f; } }
        public static bool fullScreen { get; set; } = true;
        public static ScreenOrientation orientation
        {
            get { return orient; }
            set
            {
                orient = value;
                bool landscape = value == ScreenOrientation.LandscapeLeft || value == ScreenOrientation.LandscapeRight;
                bool portrait = value == ScreenOrientation.Portrait || value == ScreenOrientation.PortraitUpsideDown;
                if ((landscape && width < height) || (portrait && width > height)) { int w = width; width = height; height = w; }
            }
        }
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }
        public static Resolution[] resolutions { get { return new[] { currentResolution }; } }
        /// <summary>
        /// The refresh rate argument is ignored, and currentResolution always reports 60 Hz.
        /// </summary>
        public static void SetResolution(int w, int h, bool full, int preferredRefreshRate) { width = w; height = h; fullScreen = full; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> pressQueue = new HashSet<KeyCode>(), releaseQueue = new HashSet<KeyCode>();
        static readonly List<Touch> touchList = new List<Touch>();
        static readonly List<Touch> touchQueue = new List<Touch>();

        /// <summary>The Player's input: a key goes down at the next frame (and up with Release).</summary>
        public static void Press(KeyCode key) { pressQueue.Add(key); }
        public static void Release(KeyCode key) { releaseQueue.Add(key); }
        /// <summary>The Player's input: a touch seen during the next frame.</summary>
        public static void Touch(Vector2 position, TouchPhase phase) { touchQueue.Add(new Touch { position = position, phase = phase, fingerId = 0, tapCount = 1 }); }

        internal static void BeginFrame()
        {
            down.Clear(); up.Clear();
            foreach (var k in pressQueue) if (held.Add(k)) down.Add(k);
            foreach (var k in releaseQueue) if (held.Remove(k)) up.Add(k);
            pressQueue.Clear(); releaseQueue.Clear();
            touchList.Clear(); touchList.AddRange(touchQueue); touchQueue.Clear();
            if (touchList.Count > 0) mousePosition = touchList[0].position;
        }
        internal static void Reset() { held.Clear(); down.Clear(); up.Clear(); pressQueue.Clear(); releaseQueue.Clear(); touchList.Clear(); touchQueue.Clear(); }

        static KeyCode Parse(string name)
        {
            name = name.Trim();
            if (name.Length == 1 && char.IsLetter(name[0])) name = name.ToUpperInvariant();
            if (name == "space") name = "Space";
            if (name == "return" || name == "enter") name = "Return";
            if (name == "escape") name = "Escape";
            return Enum.TryParse(name, true, out KeyCode k) ? k : KeyCode.None;
        }
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        /// <summary>
        /// Button names map through this fixed table, or else are read as key names, unlike Unity,
        /// which reads them from the Input Manager and throws for a name not set up there.
        /// </summary>
        static KeyCode Button(string name) { return name == "Jump" ? KeyCode.Space : name == "Fire1" ? KeyCode.Mouse0 : name == "Cancel" ? KeyCode.Escape : name == "Submit" ? KeyCode.Return : Parse(name); }
        public static bool GetButton(string name) { return held.Contains(Button(name)); }
        public static bool GetButtonDown(string name) { return down.Contains(Button(name)); }
        public static bool GetButtonUp(string name) { return up.Contains(Button(name)); }
        public static bool GetMouseButtonDown(int b) { return down.Contains(KeyCode.Mouse0 + b) || (b == 0 && touchList.Any(t => t.phase == TouchPhase.Began)); }
        public static bool GetMouseButtonUp(int b) { return up.Contains(KeyCode.Mouse0 + b) || (b == 0 && touchList.Any(t => t.phase == TouchPhase.Ended)); }
        /// <summary>
        /// Settable in this stub, so the Player and touches can move it; Unity's is read-only and
        /// follows the real pointer.
        /// </summary>
        public static Vector3 mousePosition { get; set; }
        public static int touchCount { get { return touchList.Count; } }
        public static Touch[] touches { get { return touchList.ToArray(); } }
        public static Touch GetTouch(int index) { return touchList[index]; }
    }
}
