using UnityEngine;

/// <summary>
/// Keeps the camera on the police vehicle. The scene managers tween the camera into place first and
/// only then set isFollow, so following starts without a jump.
/// </summary>
public class Camera2DFollow : MonoBehaviour
{
    public Transform target;
    public Vector3 offset;
    public bool isFollow;

    // LateUpdate runs after the vehicle has moved and after any tween on the camera, so while
    // following the camera sits on the vehicle's position of this frame.
    void LateUpdate()
    {
        if (!isFollow || target == null)
            return;

        // Only x and y follow; z stays where the scene put the camera.
        Vector3 followPos = target.position + offset;
        transform.position = new Vector3(followPos.x, followPos.y, transform.position.z);
    }
}
