/*
 * Moves a cuttlefish around its starting position until a Police-tagged collider touches it, then
 * makes it flee and come back. FishMove picks a random point within moveLimit of the start, tweens
 * there at moveSpeed and, while isFree holds, starts itself again. The touch clears isFree, sprays
 * ink and runs RunAway. About 6 s later, RunAway restores isFree, restarts FishMove and re-enables
 * the collider. A separate looping swim sound follows the visibility of the vr object.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;

public class Cuttlefish : MonoBehaviour
{
    public SkeletonAnimation _SA;
    public ParticleSystem inkPS;

    Vector3 initialPosition;
    float initialScaleX;
    Vector3 targetPosition;

    float toTargetDistance;
    float moveTime;
    Vector3 runPos;
    bool isFree=true;

    public Vector2 moveLimit = new Vector2(5, 1);
    float moveSpeed = 1.3f;

    public GameObject vr;
    string audioName;

    void Start()
    {
        initialPosition = transform.localPosition;
        initialScaleX = transform.localScale.x;

        Collider2DEvent.Get(gameObject).Event_TriggerEnter2D += delegate (GameObject go, Collider2D other) {
            if (other.tag == "Police")
            {
                App.MgrAudio.MultPlay("underwater_inkfish_gush", 1f, 1.0f);
                DinosaurPolice._instance.DinosaurAnger();
                gameObject.GetComponent<Collider2D>().enabled = false;
                inkPS.Play();
                isFree = false;
                StartCoroutine(RunAway());
            }
        };

        StartCoroutine(FishMove());


        AudioEvent();
    }

    IEnumerator FishMove()
    {
        targetPosition = initialPosition + new Vector3(Random.Range(-moveLimit.x, moveLimit.x), Random.Range(-moveLimit.y, moveLimit.y), 0);

        toTargetDistance = Vector2.Distance(transform.localPosition, targetPosition);
        // Time follows distance, so a target 2.6 units away at speed 1.3 takes 2 s and the speed
        // stays the same whatever the hop length.
        moveTime = toTargetDistance / moveSpeed;
        TweenPosition.Begin(gameObject, moveTime, targetPosition).method=UITweener.Method.EaseInOut;
        yield return new WaitForSeconds(moveTime);

        // The loop continues only if isFree is still set when the hop's wait ends.
        if (isFree)
        {
            StartCoroutine(FishMove());
        }
      
    }

    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.green;
        // Draws the wander area, moveLimit on either side, around the current world position.
        Gizmos.DrawWireCube(transform.position, moveLimit * 2);
    }

    IEnumerator RunAway()
    {
        runPos = transform.localPosition;
        _SA.state.SetAnimation(0, "animation", true);
        // The escape is relative to where the fish was hit: 13 right and 1 down over 2 s, then on
        // to 30 right and 20 down over 3 s.
        TweenPosition.Begin(gameObject, 2f, runPos + new Vector3(13, -1, 0)).method = UITweener.Method.EaseInOut;
        TweenRotation.Begin(gameObject, 2.5f, Quaternion.Euler(0, 0, -110)).method = UITweener.Method.EaseInOut;
        yield return new WaitForSeconds(2f);
        TweenPosition.Begin(gameObject, 3f, runPos+new Vector3(30,-20,0)).method = UITweener.Method.Linear;
        yield return new WaitForSeconds(1f);
        inkPS.Stop();
        yield return new WaitForSeconds(3f);
        isFree = true;
        StartCoroutine(FishMove());
        gameObject.GetComponent<Collider2D>().enabled = true;
        // Rotation is reset directly, because the -110 escape turn is never tweened back.
        transform.localRotation = Quaternion.Euler(0, 0, -1);
    }

    void AudioEvent()
    {
        VisibleEvent.Get(vr).Event_BecameVisible += delegate () {
            // Range(1, 6) on ints picks clip 1 to 5. The name is kept so the invisible handler
            // stops the same clip.
            audioName="underwater_inkfish_swimming_"+Random.Range(1,6);
            App.MgrAudio.Play(audioName, true, 1f, 1.0f);
        };

        VisibleEvent.Get(vr).Event_BecameInvisible += delegate () {
            App.MgrAudio.Stop(audioName);
        };
    }
}
