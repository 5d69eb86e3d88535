// Stand-in for the Unity engine's UI and scene modules (UnityEngine.UI, UnityEngine.SceneManagement),
// as far as this game's scripts call them. A scene is built by the builder that the host registered
// in Host.Scenes for its build index.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) { Host.Load(sceneBuildIndex); }

        /// <summary>The same load, done on the next frame; isDone is true after it.</summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return Host.LoadLater(sceneBuildIndex); }
    }
}
