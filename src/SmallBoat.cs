/*
 * Moves the boat back and forth 80 units along x with a coroutine that restarts itself each cycle.
 * It plays an engine loop only while the vr object is visible. Each cycle flips the tween
 * endpoints, the oar spin direction and the water particle angle. It then starts the oars and
 * water, then the boat, and later stops them before the next cycle.
 */
using UnityEngine;  
using System.Collections;  

public class SmallBoat : MonoBehaviour 
{
	int num;
	Vector2 nowPos;
	Vector2 targetPos;
	TweenPosition boatTween;

	public TweenRotation oarTween;
	public ParticleSystem waterPS;

	public GameObject vr;
	public Transform player;

	private void Start() 
	{
		boatTween = gameObject.GetComponent<TweenPosition>();

		nowPos = transform.position;
		targetPos = nowPos + new Vector2(80, 0);

		StartCoroutine(BoatMove());
		AudioEvent();
	}

	private IEnumerator BoatMove()
	{
		// num counts cycles. Odd cycles go from the start point to 80 units right and even cycles
		// come back; for example, cycle 1 goes out and cycle 2 returns.
		num++;
		if (num % 2 == 1) 
		{
			boatTween.from = nowPos;
			boatTween.to = targetPos;

			oarTween.from = new Vector3(0, 0, 360);
			oarTween.to = new Vector3(0, 0, 0);

			waterPS.transform.localRotation = Quaternion.Euler(0, 0, 120);

		} else 
		{
			boatTween.from = targetPos;
			boatTween.to = nowPos;

			oarTween.from = new Vector3(0, 0, 0);
			oarTween.to = new Vector3(0, 0, 360);

			waterPS.transform.localRotation = Quaternion.Euler(0, 0, 0);
		}

		boatTween.ResetToBeginning ();
		oarTween.ResetToBeginning ();

		yield return new WaitForSeconds (2);

		oarTween.enabled = true;
		waterPS.Play();

		yield return new WaitForSeconds (1);

		boatTween.enabled = true;

		yield return new WaitForSeconds (99);

		oarTween.enabled = false;
		waterPS.Stop();

		yield return new WaitForSeconds (1);

		boatTween.enabled = false;
		StartCoroutine(BoatMove());
	}

	private void AudioEvent()
	{
		VisibleEvent.Get (vr).Event_BecameVisible += () => 
		{
			InvokeRepeating("AudioPlay", 0, 1);
		};

		VisibleEvent.Get (vr).Event_BecameInvisible += () => 
		{
			CancelInvoke("AudioPlay");

			App.MgrAudio.Stop ("small_boat");
			App.MgrAudio.Stop ("underwater_small_boat");
		};
	}

	private void AudioPlay()
	{
		// Runs once a second while visible. A player at y of 9 or above gets the surface loop, and
		// below that the underwater loop; the other loop is stopped.
		if(player.transform.position.y >= 9)
		{
			App.MgrAudio.Play("small_boat", true, 1, 1);
			App.MgrAudio.Stop ("underwater_small_boat");

		}else 
		{
			App.MgrAudio.Play("underwater_small_boat", true, 1, 1);
			App.MgrAudio.Stop ("small_boat");
		}
	}
}
