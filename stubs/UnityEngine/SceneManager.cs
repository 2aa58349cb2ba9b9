// Stand-in for the Unity engine (SceneManager, AsyncOperation): plain headless version; scenes are host builders.
namespace UnityEngine
{
    /// <summary>A scene load in progress; done once the scene's builder has run.</summary>
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Loading destroys every root object not kept by DontDestroyOnLoad and runs the builder the
    /// host registered (Engine.RegisterScene): at the end of the current frame, or right away outside one.</summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.RequestLoad(sceneName, null);
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            Engine.RequestLoad(sceneName, op);
            return op;
        }
    }
}
