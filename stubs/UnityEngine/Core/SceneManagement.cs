// Unity engine stand-in: UnityEngine.SceneManagement (scenes load at the end of the frame, single or additive).
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    /// <summary>
    /// Only name is given here; Unity's Scene also has buildIndex, path, isLoaded, IsValid and ==.
    /// </summary>
    public struct Scene
    {
        readonly int handle;
        internal Scene(int handle) { this.handle = handle; }
        public string name { get { return Engine.sceneNames.TryGetValue(handle, out var n) ? n : (handle == Engine.DontDestroyOnLoadHandle ? "DontDestroyOnLoad" : null); } }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene(Engine.activeScene); }
        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { Engine.RequestLoad(sceneName, mode, null); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            Engine.RequestLoad(sceneName, mode, op);
            return op;
        }
    }
}
