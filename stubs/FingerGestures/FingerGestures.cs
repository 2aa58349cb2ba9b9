// Stand-in for FingerGestures (its finger messages): plain headless version. UICamera hands it the
// finger after it has seen it; it sends OnFingerDown / OnFingerUp(FingerEvent) to every active,
// enabled MonoBehaviour that has such a method (public or not).
using UnityEngine;

public static class FingerGestures
{
    internal static void FingerDown(Vector2 screen) { Send("OnFingerDown", screen); }

    internal static void FingerUp(Vector2 screen) { Send("OnFingerUp", screen); }

    static void Send(string message, Vector2 screen)
    {
        FingerEvent e = new FingerEvent(screen);
        foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>())
        {
            if (b != null && b.isActiveAndEnabled)   // an earlier receiver may have changed it
                Engine.Call(b, message, e);
        }
    }
}
