// Stand-in for Unity's scene manager, written from what src/ calls: the build list and the builder
// of each scene are the host's (Host.Boot); a load takes effect at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public readonly string name;
        public readonly int buildIndex;

        internal Scene(string name, int buildIndex)
        {
            this.name = name;
            this.buildIndex = buildIndex;
        }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Host.loading = sceneName;
        public static void LoadScene(int sceneBuildIndex) => Host.loading = Host.buildList[sceneBuildIndex];
        public static Scene GetActiveScene() => Host.active;
    }
}
