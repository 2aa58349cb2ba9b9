// Stand-in for the Unity engine (SceneManager, Scene, AsyncOperation): plain headless version; scenes are host builders.
using System;

namespace UnityEngine
{
    /// <summary>A scene load in progress; done once the scene's builder has run.</summary>
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        /// <summary>While false the load waits (progress 0.9); it happens at the end of a frame once true.</summary>
        public bool allowSceneActivation { get; set; } = true;
        public event Action<AsyncOperation> completed;
        internal void RaiseCompleted() => completed?.Invoke(this);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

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
        public static Scene GetActiveScene() => new Scene { name = Engine.SceneName };
    }
}
