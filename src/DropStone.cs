/*
 * Breaks a stretch of road the first time a Police-tagged collider enters it: the trigger disables
 * its own collider, angers the dinosaur and runs StonesDropDisappear. That coroutine waits
 * dropDelay, then for each stone sets its scale to afterSclae and waits dropDelay again. The stone
 * then becomes a dynamic body with a random spin and fades out over 2 s. The trigger object is
 * destroyed 5 s after the last stone.
 */
using UnityEngine;
using System.Collections;

public class DropStone : MonoBehaviour {
    public GameObject[] stones;
    public float dropDelay;
    public float afterSclae;

	void Start () {

        Collider2DEvent.Get(gameObject).Event_TriggerEnter2D += delegate (GameObject go, Collider2D other) {
            if (other.tag == "Police")
            {
                App.MgrAudio.Play("break_road", false, 1f, 1.0f);
                gameObject.GetComponent<Collider2D>().enabled = false;
                StartCoroutine(StonesDropDisappear());
                DinosaurPolice._instance.DinosaurAnger();
            }

        };
    }
    IEnumerator StonesDropDisappear()
    {
        yield return new WaitForSeconds(dropDelay);
        for (int i = 0; i < stones.Length; i++)
        {
            stones[i].transform.localScale = Vector3.one * afterSclae;
            yield return new WaitForSeconds(dropDelay);
            stones[i].GetComponent<Collider2D>().enabled = false;
            stones[i].GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
            // Range(2, 6) on ints gives 2 to 5, so the torque is 20 to 50.
            stones[i].GetComponent<Rigidbody2D>().AddTorque(Random.Range(2,6)*10);
            TweenAlpha.Begin(stones[i], 2f, 0);
        }
        Destroy(gameObject, 5f);
    }
}
