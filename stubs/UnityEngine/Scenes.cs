// Stand-in for the Unity engine: scene loading (not Unity's code). The host builds each scene in
// code through Host.buildScene, then sceneLoaded is raised.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active;
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() => active;

        /// <summary>Loads at the end of the frame: every object not kept is destroyed, then sceneLoaded is raised.</summary>
        public static void LoadScene(int sceneBuildIndex) => LoadScene(sceneBuildIndex, LoadSceneMode.Single);
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) => Host.sceneToLoad = sceneBuildIndex;

        /// <summary>As in Unity: the scene's objects are made (by the host) and woken, then sceneLoaded is raised.</summary>
        internal static void Activate(int index)
        {
            active = new Scene { buildIndex = index };
            Debug.Log("Scene " + index + " loaded");
            Host.buildScene?.Invoke(index);
            Host.Wake();
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        /// <summary>Starts the given scene at once, for the host's first scene.</summary>
        public static void Start(int index) => Activate(index);

        internal static void Reset() { active = new Scene(); sceneLoaded = null; }
    }
}
