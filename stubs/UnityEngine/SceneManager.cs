// Stand-in for UnityEngine.SceneManagement.SceneManager: a scene is the view file Assets/Scenes/<name>.json.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // destroys the live objects not kept by DontDestroyOnLoad, then builds and wakes the scene
        public static void LoadScene(string sceneName)
        {
            Engine.DestroyScene();
            ViewLoader.LoadScene(sceneName);
        }
    }
}
