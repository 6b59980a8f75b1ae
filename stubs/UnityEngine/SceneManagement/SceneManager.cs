// Stands in for UnityEngine.SceneManagement.SceneManager: loading a scene the host registered.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return Host.LoadSceneAsync(sceneName);
        }
    }
}
