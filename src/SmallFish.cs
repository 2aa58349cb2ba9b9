/*
 * Moves the fish around its start point. Each coroutine pass picks a random target within
 * moveLimit and a random speed within speedLimit. It then tweens to the target and waits for the
 * travel time before choosing again.
 */
using UnityEngine;  
using System.Collections;  

public class SmallFish : MonoBehaviour 
{
	public Vector2 moveLimit = new Vector2(5, 1);
	public Vector2 speedLimit = new Vector2(1.2f, 1.9f);

	private Vector3 initialPosition;
	private float initialScaleX;
	private Vector3 targetPosition;
	private float moveSpeed;
	private float toTargetDistance;
	private float moveTime;

	private void Start() 
	{
		initialPosition = transform.localPosition;
		initialScaleX = transform.localScale.x;

		StartCoroutine(FishMove());
	}

	private IEnumerator FishMove()
	{
		targetPosition = initialPosition + new Vector3 (Random.Range (-moveLimit.x ,moveLimit.x), Random.Range (-moveLimit.y ,moveLimit.y), 0);
		moveSpeed = Random.Range (speedLimit.x, speedLimit.y);
		toTargetDistance = Vector2.Distance(transform.localPosition, targetPosition);
		// Travel time is distance over speed. For example, 3 units at speed 1.5 gives 2 seconds,
		// so the wait matches the tween.
		moveTime = toTargetDistance / moveSpeed;

		if (targetPosition.x >= transform.localPosition.x)
		{
			// A negative x scale mirrors the sprite when the target lies to the right. The y scale
			// is also set to initialScaleX.
			transform.localScale = new Vector2(-initialScaleX, initialScaleX);

		}else 
		{
			transform.localScale = new Vector2(initialScaleX, initialScaleX);
		}

		TweenPosition.Begin (gameObject, moveTime, targetPosition);

		yield return new WaitForSeconds (moveTime);

		StartCoroutine(FishMove());
	}
}
