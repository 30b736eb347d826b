// Stand-in for the Unity engine's SceneManager and Scene: one active scene by name; LoadScene makes
// it the active scene and destroys every scene object not kept by DontDestroyOnLoad.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static string activeName = "";

        public static Scene GetActiveScene() { return new Scene { name = activeName }; }

        public static void LoadScene(string sceneName)
        {
            foreach (GameObject go in Engine.objects.ToArray())
                if (go.transform.parent == null && !go.dontDestroyOnLoad) go.DestroyNow();
            activeName = sceneName;
        }

        internal static void Clear() { activeName = ""; }
    }
}
