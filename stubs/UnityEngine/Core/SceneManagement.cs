// Unity engine stand-in: UnityEngine.SceneManagement (scenes load at the end of the frame, single or additive).
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        readonly int handle;
        internal Scene(int handle) { this.handle = handle; }
        public string name { get { return Engine.sceneNames.TryGetValue(handle, out var n) ? n : (handle == Engine.DontDestroyOnLoadHandle ? "DontDestroyOnLoad" : null); } }
        public bool isLoaded { get { return Engine.sceneNames.ContainsKey(handle); } }
        public bool IsValid() { return isLoaded; }
        public int buildIndex { get { return -1; } }
        public int handleValue { get { return handle; } }
        public GameObject[] GetRootGameObjects()
        {
            int h = handle;
            return Engine.LiveObjects().Where(g => g.transform.parent == null && g.sceneHandle == h).ToArray();
        }
    }

    public static class SceneManager
    {
        public static int sceneCount { get { return Engine.sceneNames.Keys.Count(k => k != Engine.DontDestroyOnLoadHandle); } }
        public static Scene GetActiveScene() { return new Scene(Engine.activeScene); }
        public static Scene GetSceneByName(string name) { return new Scene(Engine.sceneNames.FirstOrDefault(p => p.Value == name).Key); }
        public static bool SetActiveScene(Scene scene) { if (!scene.isLoaded) return false; Engine.activeScene = scene.handleValue; return true; }
        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { Engine.RequestLoad(sceneName, mode, null); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            Engine.RequestLoad(sceneName, mode, op);
            return op;
        }
        public static AsyncOperation UnloadSceneAsync(string sceneName) { var op = new AsyncOperation(); Engine.UnloadScene(sceneName); op.Complete(); return op; }
        public static bool UnloadScene(string sceneName) { Engine.UnloadScene(sceneName); return true; }
    }
}
