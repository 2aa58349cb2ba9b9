/*
 * Bobs the road each frame between its starting height and 0.3 below it, at 0.6 cycles per second.
 */
using UnityEngine;

public class CloudRoad : MonoBehaviour
{
    public GameObject m_Road;

    float roadY;
    float speed = 0.6f;
    float rang = 0.3f;

    void Start()
    {
        roadY = m_Road.transform.localPosition.y;
    }

    void Update()
    {
        m_Road.transform.localPosition = new Vector3(0, roadY - rang * 0.5f * (Mathf.Sin(2 * Mathf.PI * speed * Time.fixedTime) + 1), 0);
    }
}
