/*
 * While a Police object stays inside fallTrigger, releases one pooled snowball every 0.4 seconds,
 * cycling through the array.
 */
using UnityEngine;  

public class SmallSnowBall : MonoBehaviour 
{
	public GameObject[] snowBalls;
	public GameObject fallTrigger;

	private int ballNum;

	private void Start() 
	{
		Collider2DEvent.Get (fallTrigger).Event_TriggerEnter2D += (go, other) => 
		{
			if(other.tag == "Police")
			{
				InvokeRepeating("SnowBallsFall",0, 0.4f);
			}
		};

		Collider2DEvent.Get (fallTrigger).Event_TriggerExit2D += (go, other) => 
		{
			if(other.tag == "Police")
			{
				CancelInvoke("SnowBallsFall");
			}
		};
	}

	private void SnowBallsFall()
	{
		snowBalls[ballNum].SetActive(true);

		snowBalls[ballNum].transform.localPosition = new Vector2(Random.Range(10, -10), 0);
		snowBalls [ballNum].GetComponent<Rigidbody2D> ().simulated = true;

		// The index wraps to 0 after the last ball; with four balls the order is 0, 1, 2, 3, 0. A
		// ball still falling can be picked again.
		if(ballNum < snowBalls.Length - 1)
		{
			ballNum += 1;
		
		}else 
		{
			ballNum = 0;
		}
	}
}
