/*
 * Wanders the object endlessly around its starting local position. Each FishMove picks a target,
 * tweens there at a random speed, waits for the tween time, then starts itself again. While m_View
 * is off screen, the target is anywhere within moveLimit of the start. While it is visible, the
 * target keeps the current heading, 2 to 4 units further along x, with y drawn from the range. The
 * scale is flipped to face the direction of travel.
 */
using UnityEngine;
using System.Collections;

public class Tortoise : MonoBehaviour
{
    public Vector2 moveLimit = new Vector2(5, 1);

	public Vector2 speedLimit = new Vector2(1.2f, 1.9f);

    private Vector3 initialPosition;
    private float initialScaleX;
    private Vector3 targetPosition;

    public GameObject m_View;
    private bool isShow;
    private float moveSpeed;

    private float toTargetDistance;
    private float moveTime;

    // Use this for initialization
    void Start()
    {
        initialPosition = transform.localPosition;
        initialScaleX = transform.localScale.x;

        VisibleEvent.Get(m_View).Event_BecameVisible += () => {
            isShow = true;
        };

        VisibleEvent.Get(m_View).Event_BecameInvisible += () => {
            isShow = false;
        };

        StartCoroutine(FishMove());
    }

    IEnumerator FishMove()
    {
        // With a start at (0, 0) and the default limits, x falls in -5 to 5 and y in -1 to 1.
        Vector3 tempPos = initialPosition + new Vector3(Random.Range(-moveLimit.x, moveLimit.x), Random.Range(-moveLimit.y, moveLimit.y), 0);

        if (isShow) {
            // A positive x scale is paired with leftward moves, matching the flip below.
            if (transform.localScale.x > 0) {
                targetPosition = new Vector3(transform.localPosition.x - Random.Range(2f, 4f), tempPos.y, tempPos.z);
            }else{
                targetPosition = new Vector3(transform.localPosition.x + Random.Range(2f, 4f), tempPos.y, tempPos.z);
            }
        }else{
            targetPosition = tempPos;
        }

        moveSpeed = Random.Range(speedLimit.x, speedLimit.y);

        toTargetDistance = Vector2.Distance(transform.localPosition, targetPosition);
        // Duration is distance over speed: 3 units at 1.5 units per second gives 2 s. A zero
        // distance gives a zero-length tween.
        moveTime = toTargetDistance / moveSpeed;

        if (targetPosition.x >= transform.localPosition.x)
        {
            // Both axes take initialScaleX, so the original y scale is replaced by that value.
            transform.localScale = new Vector2(-initialScaleX, initialScaleX);
        }
        else
        {
            transform.localScale = new Vector2(initialScaleX, initialScaleX);
        }

        TweenPosition.Begin(gameObject, moveTime, targetPosition);

        yield return new WaitForSeconds(moveTime);

        // Each move starts a fresh coroutine after the wait, which equals the tween's duration.
        StartCoroutine(FishMove());
    }
}
