// Stand-in for FingerGestures (FingerEvent, the argument of OnFingerDown / OnFingerUp): plain stand-in.

public class FingerEvent
{
    /// <summary>Where the finger is, in screen pixels.</summary>
    public UnityEngine.Vector2 Position { get; private set; }

    internal FingerEvent(UnityEngine.Vector2 position) { Position = position; }
}
