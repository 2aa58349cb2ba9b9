/*
 * Parts a pair of clouds while a Police-tagged collider is inside this object's trigger: this
 * object is the front cloud and its first child is the back cloud. Rest positions are cached once
 * in Start. Both the enter and exit tweens run for 1.5 s toward points taken from those cached
 * values, so repeated passes do not drift.
 */
using UnityEngine;

public class CloudRoadEvent : MonoBehaviour
{
    Transform cloudBack;
    Vector2 frontCloudPos;
    Vector2 backCloudPos;

    void Start()
    {
        // Child 0 is taken as the back cloud.
        cloudBack = transform.GetChild(0);
        frontCloudPos = transform.localPosition;
        backCloudPos = cloudBack.localPosition;

        Collider2DEvent.Get(gameObject).Event_TriggerEnter2D += delegate (GameObject go, Collider2D other)
        {
            if (other.tag == "Police")
            {
                // On enter the front cloud sinks 0.6 and the back cloud rises 0.2; exit takes both
                // back to the cached rest points.
                MyTween.PositionPlay(gameObject,1.5f, frontCloudPos - new Vector2(0,0.6f), UITweener.Method.EaseInOut,UITweener.Style.Once,0);
                MyTween.PositionPlay(cloudBack.gameObject, 1.5f, backCloudPos + new Vector2(0, 0.2f), UITweener.Method.EaseInOut, UITweener.Style.Once, 0);
            }
        };
        Collider2DEvent.Get(gameObject).Event_TriggerExit2D += delegate (GameObject go, Collider2D other) {
            if (other.tag == "Police")
            {
                MyTween.PositionPlay(gameObject, 1.5f, frontCloudPos, UITweener.Method.EaseInOut, UITweener.Style.Once, 0);
                MyTween.PositionPlay(cloudBack.gameObject, 1.5f, backCloudPos, UITweener.Method.EaseInOut, UITweener.Style.Once, 0);
            }
        };
    }
}
