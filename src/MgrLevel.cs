using UnityEngine.SceneManagement;

namespace App
{
    public static class MgrLevel
    {
        /// <summary>
        /// Loads the named scene after delay seconds. The wait runs on the current scene's manager
        /// object, so a load still pending when another scene loads is dropped with it. Both load
        /// types load the scene the same way.
        /// </summary>
        public static void Load(string name, float delay, LoadType type)
        {
            if (delay <= 0f)
            {
                SceneManager.LoadScene(name);
                return;
            }
            MgrTool.YieldMethod(delay, () =>
            {
                SceneManager.LoadScene(name);
            });
        }
    }
}
