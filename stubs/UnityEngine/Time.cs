// Stand-in for the Unity engine (UnityEngine.Time): plain headless version, one frame = 0.02 s.
namespace UnityEngine
{
    /// <summary>Frame k runs at time k * 0.02 (time 0 before the first frame, where scenes are
    /// first built). One fixed step per frame.</summary>
    public static class Time
    {
        internal static double timeValue, fixedTimeValue;
        internal static bool inFixedStep;

        public static float time => (float)(inFixedStep ? fixedTimeValue : timeValue);
        public static float fixedTime => (float)fixedTimeValue;
        public static float deltaTime => inFixedStep ? fixedDeltaTime : Engine.StepTime;
        public static float fixedDeltaTime => Engine.StepTime;
        public static float unscaledDeltaTime => Engine.StepTime;
        public static int frameCount { get; private set; }

        internal static void BeginFrame()
        {
            frameCount++;
            timeValue += Engine.StepTime;
        }

        internal static void Reset()
        {
            timeValue = fixedTimeValue = 0;
            frameCount = 0;
            inFixedStep = false;
        }
    }
}
