// Stand-in for NGUI (UICamera, on the main camera): plain headless version. A finger (mouse
// button 0) going down finds the collider under it (Physics2D.OverlapPoint at the main camera's
// world point), makes it currentObject (the camera's own object when there is none) and sends it
// OnPress(true); going up sends OnPress(false) to that object and OnClick when the collider under
// the finger is still the same object. After each, FingerGestures gets the finger.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    /// <summary>The object the last finger went down on; it stays until the next press.</summary>
    public static GameObject currentObject;

    GameObject pressed;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            pressed = ObjectUnderFinger();
            currentObject = pressed;
            pressed.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
            FingerGestures.FingerDown(Input.mousePosition);
        }
        if (Input.GetMouseButtonUp(0))
        {
            GameObject under = ObjectUnderFinger();
            if (pressed != null)
            {
                pressed.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
                if (pressed != null && under == pressed)
                    pressed.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            }
            pressed = null;
            FingerGestures.FingerUp(Input.mousePosition);
        }
    }

    GameObject ObjectUnderFinger()
    {
        Camera cam = Camera.main != null ? Camera.main : GetComponent<Camera>();
        Collider2D hit = Physics2D.OverlapPoint(cam.ScreenToWorldPoint(Input.mousePosition));
        return hit != null ? hit.gameObject : gameObject;
    }
}
