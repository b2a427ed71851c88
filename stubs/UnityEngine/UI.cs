// Stand-in for Unity's UI, scene management and Unity Ads.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Slider : Behaviour
    {
        public float minValue;
        public float maxValue = 1f;
        float current;

        // Clamped to [minValue, maxValue].
        public float value
        {
            get => current;
            set => current = value < minValue ? minValue : value > maxValue ? maxValue : value;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    // Scenes are not written: the scene asked for is recorded, and the start builds it.
    public static class SceneManager
    {
        public static string requestedScene;

        public static void LoadScene(string sceneName) => requestedScene = sceneName;
        public static void LoadScene(int sceneBuildIndex) => requestedScene = sceneBuildIndex.ToString();
    }
}

namespace UnityEngine.Advertisements
{
    // An ad-service stand-in: no ad is ever ready here.
    public static class Advertisement
    {
        public static bool isInitialized;

        public static void Initialize(string gameId, bool testMode = false) => isInitialized = true;
        public static bool IsReady() => false;
        public static void Show() { }
    }
}
