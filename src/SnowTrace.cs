/*
 * Shows a snow trace when an object named SnowTraceTrigger enters. The three parts activate, and
 * the back and front parts scale up over 0.2 seconds. isVisible blocks repeat entries until
 * traceFace goes off-screen. That resets both scales to zero height and hides all three parts,
 * ready for the next entry.
 */
using UnityEngine;  

public class SnowTrace : MonoBehaviour 
{
	public GameObject traceBack;
	public GameObject traceFront;
	public GameObject traceFace;

	bool isVisible;

	private void Start() 
	{
		Collider2DEvent.Get (gameObject).Event_TriggerEnter2D += (go, other) => 
		{
			if(other.name == "SnowTraceTrigger" && !isVisible)
			{
				isVisible = true;

				traceBack.SetActive(true);
				traceFront.SetActive(true);
				traceFace.SetActive(true);

				TweenScale.Begin(traceBack, 0.2f, Vector2.one);
				TweenScale.Begin(traceFront, 0.2f, Vector2.one);
			}
		};

		VisibleEvent.Get (traceFace).Event_BecameInvisible += () => 
		{
			if(isVisible)
			{
				isVisible = false;

				traceBack.transform.localScale = new Vector2(1, 0);
				traceFront.transform.localScale = new Vector2(1, 0);

				traceBack.SetActive(false);
				traceFront.SetActive(false);
				traceFace.SetActive(false);
			}
		};
	}

}
