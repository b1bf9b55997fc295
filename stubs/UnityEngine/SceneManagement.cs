// Stand-in for Unity (UnityEngine.SceneManagement): a scene load takes effect at the
// next Engine.Step, which builds the scene with the host's registered builder.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        private static Scene _activeScene;

        public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }

        public static Scene GetActiveScene() { return _activeScene; }

        internal static void Loaded(string sceneName)
        {
            _activeScene = new Scene { name = sceneName };
            if (sceneLoaded != null) sceneLoaded(_activeScene, LoadSceneMode.Single);
        }

        internal static void Clear()
        {
            sceneLoaded = null;
            _activeScene = new Scene();
        }
    }
}
