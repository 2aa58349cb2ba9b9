// Stand-in for the Unity engine (UnityEngine.Time): plain headless version, one frame = 0.02 s.
namespace UnityEngine
{
    /// <summary>Frame k runs at time k * 0.02 * timeScale (time 0 before the first frame, where scenes are
    /// first built). One fixed step per frame at timeScale 1.</summary>
    public static class Time
    {
        internal static double timeValue, fixedTimeValue, unscaledValue;
        internal static bool inFixedStep;
        static float scale = 1;

        public static float time => (float)(inFixedStep ? fixedTimeValue : timeValue);
        public static float fixedTime => (float)fixedTimeValue;
        public static float deltaTime => inFixedStep ? fixedDeltaTime : Engine.StepTime * scale;
        public static float fixedDeltaTime => Engine.StepTime;
        public static float unscaledDeltaTime => Engine.StepTime;
        public static int frameCount { get; private set; }
        /// <summary>Scales time, deltaTime and how many fixed steps run (0 pauses them).</summary>
        public static float timeScale { get => scale; set => scale = value < 0 ? 0 : value; }

        internal static void BeginFrame()
        {
            frameCount++;
            unscaledValue += Engine.StepTime;
            timeValue += (double)Engine.StepTime * scale;
        }

        internal static void Reset()
        {
            timeValue = fixedTimeValue = unscaledValue = 0;
            frameCount = 0;
            scale = 1;
            inFixedStep = false;
        }
    }
}
