/*
 * Moves this terrain piece 134.8 units forward whenever a Police-tagged collider enters its
 * trigger.
 */
using UnityEngine;

public class TitleTerrain : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Police")
        {
            transform.position += new Vector3(134.8f, 0, 0);
        }
    }
}
