/*
 * Places a skip button 2.2 units left of and 2 above the screen's bottom-right corner, in the
 * plane the camera's z distance gives. Detection may then reset its local position. When a
 * collider tagged "Police" enters the separate trigger, the trigger turns off and the button fades
 * out over 0.5 s and is deactivated. GuideButtonShow fades it in and turns its collider on.
 */
using UnityEngine;

public class GuideButton : MonoBehaviour
{
    bool onPress;
    public GameObject disappearTrigger;
    void Awake()
    {
        // Detached so the trigger keeps its world position no matter where the button is moved.
        disappearTrigger.transform.SetParent(null);
        Vector3 bottomRight = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, -Camera.main.transform.position.z));
        transform.position = bottomRight + new Vector3(-2.2f, 2f, 0f);
        Detection.DetectionDeviceModel(this.gameObject, () =>
        {
            this.transform.localPosition = new Vector3(13.5f, -5.1f, 10f);
        }, true);
    }
    void Start()
    {
        Collider2DEvent.Get(disappearTrigger).Event_TriggerEnter2D += (GameObject go, Collider2D other) =>
        {
            if (other.tag == "Police")
            {
                // Turned off so later entries cannot start the fade again.
                disappearTrigger.SetActive(false);
                ButtonDisappear();
            }
        };
    }
    /// <summary>
    /// 跳转按钮初始化
    /// </summary>
    public void GuideButtonShow()
    {
        TweenAlpha.Begin(gameObject, 0.5f, 1f);
        gameObject.GetComponent<Collider2D>().enabled = true;
        onPress = true;
    }
    /// <summary>
    /// 跳转按钮消失
    /// </summary>
    void ButtonDisappear()
    {
        TweenAlpha.Begin(gameObject, 0.5f, 0f);
        // Deactivation waits the same 0.5 s as the fade so the button disappears only after it is
        // invisible.
        App.MgrTool.YieldMethod(0.5f, () =>
        {
            this.gameObject.SetActive(false);
        });
    }
}
