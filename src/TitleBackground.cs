/*
 * Scrolls the object left at speed units per second and jumps it to +distance once its local x
 * reaches -distance. With the defaults, one cycle covers 67.4 units, about 225 seconds.
 */
using UnityEngine;

public class TitleBackground : MonoBehaviour
{
    public float speed = 0.3f;
    public float distance = 33.7f;

    void FixedUpdate()
    {
        if (transform.localPosition.x <= -distance)
        {
            transform.localPosition = new Vector3(distance, transform.localPosition.y, transform.localPosition.z);
        }
        else
        {
            transform.localPosition -= new Vector3(Time.fixedDeltaTime * speed, 0, 0);
        }
    }
}
