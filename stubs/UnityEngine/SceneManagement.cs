// Stand-in for UnityEngine.SceneManagement: scenes load by build index or name at the end of the
// frame; the scenes are the ones the host added with Engine.AddScene.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.RequestScene(sceneBuildIndex);
        }

        public static void LoadScene(string sceneName)
        {
            int index = Engine.SceneIndex(sceneName);
            if (index < 0)
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
            else
                Engine.RequestScene(index);
        }

        public static Scene GetActiveScene()
        {
            int i = Engine.activeScene;
            return new Scene { name = i >= 0 ? Engine.scenes[i].Item1 : "", buildIndex = i };
        }
    }
}
