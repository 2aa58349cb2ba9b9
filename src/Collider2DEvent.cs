using UnityEngine;

/// <summary>
/// Passes an object's 2D trigger and collision messages on to scripts elsewhere, so a manager can
/// listen to a trigger it does not sit on. go is always the object this component is on.
/// </summary>
public class Collider2DEvent : MonoBehaviour
{
    public delegate void TriggerDelegate(GameObject go, Collider2D other);
    public delegate void CollisionDelegate(GameObject go, Collision2D other);

    public event TriggerDelegate Event_TriggerEnter2D;
    public event TriggerDelegate Event_TriggerExit2D;
    public event TriggerDelegate Event_TriggerStay2D;
    public event CollisionDelegate Event_ColliderEnter2D;

    /// <summary>
    /// The object's one Collider2DEvent, added the first time it is asked for.
    /// </summary>
    public static Collider2DEvent Get(GameObject go)
    {
        Collider2DEvent listener = go.GetComponent<Collider2DEvent>();
        if (listener == null)
            listener = go.AddComponent<Collider2DEvent>();
        return listener;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (Event_TriggerEnter2D != null)
            Event_TriggerEnter2D(gameObject, other);
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (Event_TriggerExit2D != null)
            Event_TriggerExit2D(gameObject, other);
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (Event_TriggerStay2D != null)
            Event_TriggerStay2D(gameObject, other);
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (Event_ColliderEnter2D != null)
            Event_ColliderEnter2D(gameObject, other);
    }
}
