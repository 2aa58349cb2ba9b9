namespace App
{
    /// <summary>
    /// Level results: the scene managers reset them at the start of a level, the bandits count the
    /// catches, and the score scene reads them after the load.
    /// </summary>
    public static class MgrData
    {
        public static int sceneNumber;
        public static int bossNumber;
        public static int fryNumber;
    }
}
