/*
 * Runs a three-trigger cycle for a cloud barrier that reacts only to colliders tagged Police.
 * Entering the show trigger drops the barriers one after another. Entering the disappear trigger
 * lifts them all back, plays the cloud particles and arms the recover trigger. Entering the
 * recover trigger re-arms the other two. Each trigger switches itself off when hit, so each stage
 * fires once per cycle.
 */
using UnityEngine;
using System.Collections;

public class CloudBarrier : MonoBehaviour
{
    public GameObject recoverTrigger;

    public GameObject showTrigger;
    public GameObject disapperaTrigger;
    public GameObject[] barriers;
    public ParticleSystem cloudPS;

    void Start()
    {
        Collider2DEvent.Get(showTrigger).Event_TriggerEnter2D += delegate (GameObject go, Collider2D other) {
            if (other.tag == "Police")
            {
                showTrigger.SetActive(false);
                StartCoroutine(BarrierShow());
            }
        };
        Collider2DEvent.Get(disapperaTrigger).Event_TriggerEnter2D += delegate (GameObject go, Collider2D other) {
            if (other.tag == "Police")
            {

                App.MgrAudio.Play("cloud_crush_door", false, 1.0f, 1f);
                disapperaTrigger.SetActive(false);
                recoverTrigger.SetActive(true);
                for (int i = 0; i < barriers.Length; i++)
                {
                    // Every barrier returns to the same local height of 1.2, which undoes the
                    // staggered drop targets set in BarrierShow.
                    barriers[i].transform.localPosition = new Vector3(0, 1.2f, 0);
                }
                cloudPS.Play();
            }
        };
        Collider2DEvent.Get(recoverTrigger).Event_TriggerEnter2D += delegate (GameObject go, Collider2D other) {
            if (other.tag == "Police")
            {
                recoverTrigger.SetActive(false);
                showTrigger.SetActive(true);
                disapperaTrigger.SetActive(true);
            }
        };
    }

    IEnumerator BarrierShow()
    {
        for (int i = 0; i < barriers.Length; i++)
        {
            // Barrier i tweens to local (0, -i) over 0.2 s, so barrier 0 ends at 0 and barrier 2
            // at -2. The 0.2 s wait starts each barrier as the previous one finishes.
            MyTween.PositionPlay(barriers[i], 0.2f, new Vector2(0, -i), UITweener.Method.Linear, UITweener.Style.Once, 0);
            yield return new WaitForSeconds(0.2f);
        }
    }
}
