/*
 * Holds a buoyancy box set in the inspector: m_Pos turns _Center into world space, and when
 * selected the editor draws a wire box of _Size there, axis-aligned and unscaled by the transform.
 */
using UnityEngine;

public class FloatingObject : MonoBehaviour
{
    [Tooltip("浮体中心")]
    public Vector2 _Center;
    [Tooltip("浮体边框")]
    public Vector2 _Size;
    [Tooltip("下沉深度补偿")]
    public float _SinikDepth;
    [Tooltip("浮体密度")]
    public float _Density = 1;
    [Tooltip("校正旋转")]
    public bool _FixRotation;

    public Vector3 m_Pos
    {
        get { return transform.TransformPoint(_Center); }
    }
    void OnDrawGizmosSelected()
    {
        Vector3 pos = transform.TransformPoint(_Center);
        Gizmos.DrawWireCube(pos, _Size);
    }
}
