// Stand-in for Unity (UnityEngine): not the engine. Only the members the game calls.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName) => PlayerLoop.RequestLoad(sceneName, -1);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => PlayerLoop.RequestLoad(null, sceneBuildIndex);
        public static Scene GetActiveScene() => new Scene { name = PlayerLoop.SceneName(PlayerLoop.sceneIndex) };
    }
}
