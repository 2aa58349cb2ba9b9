// Stand-in for the Unity engine (SceneManager): plain headless version; scenes are host builders.
namespace UnityEngine.SceneManagement
{
    /// <summary>Loading destroys every root object not kept by DontDestroyOnLoad and runs the builder the
    /// host registered (Engine.RegisterScene): at the end of the current frame, or right away outside one.</summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.RequestLoad(sceneName);
    }
}
