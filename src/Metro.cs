/*
 * After an object tagged "Police" enters the start trigger, the metro shuttles between x -28 and
 * 120 every 15 seconds; whether vr is visible decides if the train sound plays, and its going out
 * of view stops the sound.
 */
using UnityEngine;

public class Metro : MonoBehaviour
{
    public GameObject m_Metro;
    public GameObject startTrigger;

    private int num;

    public GameObject vr;
    private bool isShow = false;
    void Start()
    {
        Collider2DEvent.Get(startTrigger).Event_TriggerEnter2D += (go, other) =>
        {
            if (other.tag == "Police")
            {
                // Disabling the trigger keeps a second entry from starting another repeating
                // timer.
                startTrigger.SetActive(false);
                InvokeRepeating("MetroMove", 0f, 15f);
            }
        };

        VisibleEvent.Get(vr).Event_BecameVisible += () =>
        {
            isShow = true;
        };
        VisibleEvent.Get(vr).Event_BecameInvisible += () =>
        {
            isShow = false;
            App.MgrAudio.Stop("train");
        };
    }

    void MetroMove()
    {
        num++;
        // The first call makes num 1, so the train heads to x -28 with sound, then the next call
        // sends it back to 120.
        if (num % 2 == 0)
        {
            MyTween.PositionPlay(m_Metro, 10f, new Vector2(120, -8.3f), UITweener.Method.EaseInOut, UITweener.Style.Once, 0);
        }
        else
        {
            MyTween.PositionPlay(m_Metro, 10f, new Vector2(-28, -8.3f), UITweener.Method.EaseInOut, UITweener.Style.Once, 0);
            if (isShow)
                App.MgrAudio.Play("train", false, 1f, 1f);
        }
    }
}
