using UnityEngine;

/// <summary>
/// Passes an object's OnBecameVisible / OnBecameInvisible on to scripts elsewhere. The object needs
/// a renderer, since only renderers become visible to the camera.
/// </summary>
public class VisibleEvent : MonoBehaviour
{
    public delegate void VisibleDelegate();

    public event VisibleDelegate Event_BecameVisible;
    public event VisibleDelegate Event_BecameInvisible;

    /// <summary>
    /// The object's one VisibleEvent, added the first time it is asked for.
    /// </summary>
    public static VisibleEvent Get(GameObject go)
    {
        VisibleEvent listener = go.GetComponent<VisibleEvent>();
        if (listener == null)
            listener = go.AddComponent<VisibleEvent>();
        return listener;
    }

    void OnBecameVisible()
    {
        if (Event_BecameVisible != null)
            Event_BecameVisible();
    }

    void OnBecameInvisible()
    {
        if (Event_BecameInvisible != null)
            Event_BecameInvisible();
    }
}
