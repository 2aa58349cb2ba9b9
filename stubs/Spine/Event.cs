// Stand-in for the Spine runtime (Spine.Event, Spine.EventData: an animation's named event): plain stand-in.

namespace Spine
{
    public class EventData
    {
        public string Name { get; private set; }

        internal EventData(string name) { Name = name; }
    }

    public class Event
    {
        public EventData Data { get; private set; }

        internal Event(EventData data) { Data = data; }
    }
}
