// Stand-in for Unity's scene manager (namespace UnityEngine.SceneManagement): a load asked for
// during a frame is built by the host at the end of that frame.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Runtime.request_scene(sceneName); }
    }
}
