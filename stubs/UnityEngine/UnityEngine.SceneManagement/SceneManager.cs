// Stand-in for UnityEngine.SceneManagement (Scene, SceneManager, LoadSceneMode). Scene files are not
// here: loading a scene makes an empty one on the next frame and raises sceneLoaded, where the host
// puts in what the scene holds; then the returned operation is done. Single mode first destroys the
// objects of the loaded scenes (not those kept by DontDestroyOnLoad) and makes the new scene active.
// At the start the active scene is EngineLoop.FirstScene.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public struct Scene
    {
        internal int handle;
        private string scenePath;

        internal Scene(int handle, string path)
        {
            this.handle = handle;
            scenePath = path;
        }

        public string path { get { return scenePath ?? string.Empty; } }
    }

    public static class SceneManager
    {
        private static Scene active;
        private static int lastHandle;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        internal static int ActiveHandle { get { return GetActiveScene().handle; } }

        public static Scene GetActiveScene()
        {
            if (active.handle == 0)
            {
                active = new Scene(++lastHandle, EngineLoop.FirstScene);
            }
            return active;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return Load(sceneName, mode); }

        /// <summary>
        /// Scenes have no build list here: the scene loaded has no path.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) { Load(string.Empty, LoadSceneMode.Single); }

        private static AsyncOperation Load(string path, LoadSceneMode mode)
        {
            var operation = new AsyncOperation();
            EngineLoop.NextFrame(() =>
            {
                GetActiveScene();
                var scene = new Scene(++lastHandle, path);
                if (mode == LoadSceneMode.Single)
                {
                    foreach (GameObject go in EngineLoop.SceneObjects())
                    {
                        if (go.transform.parent == null && !go.dontDestroyOnLoad)
                        {
                            Lifecycle.DestroyNow(go);
                        }
                    }
                    active = scene;
                }
                UnityAction<Scene, LoadSceneMode> handler = sceneLoaded;
                if (handler != null)
                {
                    handler(scene, mode);
                }
                operation.Complete();
            });
            return operation;
        }

        internal static void Clear()
        {
            active = default(Scene);
            sceneLoaded = null;
        }
    }
}
