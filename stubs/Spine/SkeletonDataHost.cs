// Stand-in for the Spine runtime's skeleton data (the art): plain stand-in, a blank placeholder.
// Every animation lasts 0 s and fires no events unless the host says otherwise here:
//   Spine.SkeletonDataHost.SetDuration("kaiche", 1.5f);       // "kaiche" lasts 1.5 s
//   Spine.SkeletonDataHost.AddEvent("huxi", 0.4f, "step");    // "huxi" fires event "step" at 0.4 s
//   Spine.SkeletonDataHost.Clear();                           // back to blank
// Names are animation names, the same for every skeleton. Engine.Reset does not clear them.
using System.Collections.Generic;

namespace Spine
{
    public static class SkeletonDataHost
    {
        static readonly Dictionary<string, float> durations = new Dictionary<string, float>();
        static readonly Dictionary<string, List<KeyValuePair<float, EventData>>> events =
            new Dictionary<string, List<KeyValuePair<float, EventData>>>();
        static readonly List<KeyValuePair<float, EventData>> none = new List<KeyValuePair<float, EventData>>();

        public static void SetDuration(string animation, float seconds) { durations[animation] = seconds; }

        public static void AddEvent(string animation, float time, string eventName)
        {
            List<KeyValuePair<float, EventData>> list;
            if (!events.TryGetValue(animation, out list)) events[animation] = list = new List<KeyValuePair<float, EventData>>();
            list.Add(new KeyValuePair<float, EventData>(time, new EventData(eventName)));
        }

        public static void Clear() { durations.Clear(); events.Clear(); }

        internal static float Duration(string animation)
        {
            float d;
            return durations.TryGetValue(animation, out d) ? d : 0f;
        }

        internal static List<KeyValuePair<float, EventData>> Events(string animation)
        {
            List<KeyValuePair<float, EventData>> list;
            return events.TryGetValue(animation, out list) ? list : none;
        }
    }
}
