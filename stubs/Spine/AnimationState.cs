// Stand-in for the Spine runtime (Spine.AnimationState): plain headless version. Tracks of animations
// timed by the skeleton data of SkeletonDataHost; SkeletonAnimation advances it each Update. A
// loop starts over at its end and fires its events again; a queued entry starts when the current
// one reaches it; no mixing.
using System.Collections.Generic;

namespace Spine
{
    public class AnimationState
    {
        public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Spine.Event e);

        /// <summary>Raised for each event key the current animations pass.</summary>
        public event TrackEntryEventDelegate Event;

        readonly List<TrackEntry> tracks = new List<TrackEntry>();

        /// <summary>Plays the animation on the track now, dropping what was playing or queued there.</summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            TrackEntry entry = new TrackEntry(animationName, loop);
            while (tracks.Count <= trackIndex) tracks.Add(null);
            tracks[trackIndex] = entry;
            return entry;
        }

        /// <summary>
        /// Queues the animation behind the last one of the track. delay &gt; 0: it starts that long after
        /// the one before it started; delay &lt;= 0: at the end of the one before it (of its cycle in
        /// progress for a loop) plus delay. On an empty track it starts after delay.
        /// </summary>
        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            TrackEntry entry = new TrackEntry(animationName, loop);
            while (tracks.Count <= trackIndex) tracks.Add(null);
            TrackEntry last = tracks[trackIndex];
            if (last == null)
            {
                entry.wait = delay;
                tracks[trackIndex] = entry;
                return entry;
            }
            while (last.next != null) last = last.next;
            if (delay <= 0f)
            {
                float d = SkeletonDataHost.Duration(last.name);
                float end = d <= 0f ? last.time : last.loop ? d * (1 + (int)(last.time / d)) : System.Math.Max(d, last.time);
                delay += end;
            }
            entry.startAt = delay;
            last.next = entry;
            return entry;
        }

        internal TrackEntry GetCurrent(int trackIndex) { return trackIndex < tracks.Count ? tracks[trackIndex] : null; }

        internal void Update(float delta)
        {
            for (int i = 0; i < tracks.Count; i++)
            {
                float left = delta;
                TrackEntry current = tracks[i];
                while (current != null)
                {
                    if (current.wait > 0f)
                    {
                        current.wait -= left;
                        if (current.wait > 0f) break;
                        left = -current.wait;
                        current.wait = 0f;
                    }
                    float from = current.time, to = from + left;
                    TrackEntry next = current.next;
                    bool switching = next != null && to >= next.startAt;
                    if (switching) to = System.Math.Max(from, next.startAt);
                    current.time = to;
                    Fire(current, from, to);
                    if (!switching || tracks[i] != current) break;   // a handler may have set another animation
                    left -= to - from;
                    tracks[i] = current = next;
                }
            }
        }

        // Raises the events the entry's animation has in [from, to) of its played time.
        void Fire(TrackEntry entry, float from, float to)
        {
            if (Event == null || to <= from) return;
            float d = SkeletonDataHost.Duration(entry.name);
            foreach (KeyValuePair<float, EventData> key in SkeletonDataHost.Events(entry.name).ToArray())
            {
                if (entry.loop && d > 0f)
                {
                    for (int cycle = (int)(from / d); cycle * d <= to; cycle++)
                    {
                        float t = cycle * d + key.Key;
                        if (t >= from && t < to) Event(entry, new Spine.Event(key.Value));
                    }
                }
                else if (key.Key <= d && key.Key >= from && key.Key < to) Event(entry, new Spine.Event(key.Value));
            }
        }
    }
}
