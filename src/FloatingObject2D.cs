/*
 * Holds inspector settings for a 2D buoyancy box and exposes its center in world space. When
 * isSway is on, FixedUpdate makes m_SinikDepth rise and fall below the depth it had at Start.
 */
using UnityEngine;

/// <summary>
/// 2D浮力物体
/// </summary>
public class FloatingObject2D : MonoBehaviour
{
    [Tooltip("浮体中心")]
    public Vector2 m_Center;
    [Tooltip("浮体边框")]
    public Vector2 m_Size;
    [Tooltip("下沉深度补偿")]
    public float m_SinikDepth;
    private float baseSinikDepth;
    [Tooltip("浮体密度")]
    public float m_Density = 0.5f;
    [Tooltip("校正旋转")]
    public bool m_FixRotation;
    [Tooltip("是否晃动")]
    public bool isSway;
    [HideInInspector]
    public float m_FloatingRange = 0.1f;//起伏范围
    [HideInInspector]
    public float m_FloatingSpeed = 0.2f;//起伏速度
    void Start()
    {
        // Saved once so the sway keeps oscillating around the inspector value instead of drifting.
        baseSinikDepth = m_SinikDepth;
    }
    public Vector3 CenterPosition
    {
        get { return transform.TransformPoint(m_Center); }
    }
    void OnDrawGizmosSelected()
    {
        Vector3 pos = transform.TransformPoint(m_Center);
        Gizmos.DrawWireCube(pos, m_Size);
    }
    void FixedUpdate()
    {
        if (isSway)
        {
            // Swings from base to base minus m_FloatingRange: with range 0.1 and speed 0.2 the
            // period is 5 s, giving base - 0.05 at t = 0, base - 0.1 at 1.25 s and base at 3.75 s.
            m_SinikDepth = baseSinikDepth - m_FloatingRange * 0.5f * (Mathf.Sin(Mathf.PI * 2 * m_FloatingSpeed * Time.fixedTime) + 1);
        }
    }
}
