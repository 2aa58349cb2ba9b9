/*
 * Opens and closes a conch shell as a Police-tagged collider enters and leaves it, showing or
 * hiding a pearl kept under clonePoint. One pearl is cloned at start. When the shell opens and
 * clonePoint has no children, a new pearl may be cloned. _pear tracks the current pearl so that
 * both enter and exit act on it.
 */
using UnityEngine;
using Spine.Unity;
using System;

public class Conch : MonoBehaviour
{
    public SkeletonAnimation _sa;
    public GameObject pearl;
    public Transform clonePoint;

    Pearl _pear;

    void Start()
    {
        ClonePearl();

        Collider2DEvent.Get(gameObject).Event_TriggerEnter2D += delegate (GameObject go, Collider2D other) {
            if (other.tag == "Police")
            {
                _sa.state.SetAnimation(0, "dakai", false);
                App.MgrTool.YieldMethod(0.3f, () => {
                    App.MgrAudio.MultPlay("shell_open", 1f, 1f);
                });


                // An empty clonePoint means the earlier pearl is gone, so _pear is cleared before
                // a possible new clone.
                if (clonePoint.childCount <= 0)
                {
                    _pear = null;
                    // Range(-1, 2) on ints returns -1, 0 or 1, so a new pearl appears on two of
                    // every three such openings.
                    int random = UnityEngine.Random.Range(-1, 2);
                    if (random <= 0)
                    {
                        ClonePearl();
                    }

                }

                if (_pear != null)
                {
                    _pear.PearlShow();
                }
            }
        };

        Collider2DEvent.Get(gameObject).Event_TriggerExit2D += delegate (GameObject go, Collider2D other) {
            if (other.tag == "Police")
            {
                _sa.state.SetAnimation(0, "bihe", false);
                App.MgrAudio.MultPlay("shell_close", 1f, 1f);
                if (_pear != null)
                {
                    _pear.PearlDisapear();
                }
            }
        };
    }

    void ClonePearl()
    {
        GameObject pearlClone = Instantiate(pearl, clonePoint.position, Quaternion.identity);
        pearlClone.transform.SetParent(clonePoint);
        // The clone pulses toward 1.1 scale in a ping-pong loop.
        MyTween.ScalePlay(pearlClone, 1f, new Vector2(1.1f, 1.1f), UITweener.Method.EaseInOut, UITweener.Style.PingPong, 0);
        _pear = pearlClone.GetComponent<Pearl>();
    }
}
