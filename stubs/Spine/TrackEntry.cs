// Stand-in for the Spine runtime (Spine.TrackEntry, one animation played or queued on a track): plain stand-in.

namespace Spine
{
    public class TrackEntry
    {
        internal readonly string name;
        internal readonly bool loop;
        internal float wait;       // left of the delay of an entry that starts a track
        internal float startAt;    // time of the entry before it at which a queued entry starts
        internal float time;       // time played
        internal TrackEntry next;  // queued behind this one

        internal TrackEntry(string name, bool loop) { this.name = name; this.loop = loop; }
    }
}
