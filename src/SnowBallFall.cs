/*
 * When a Police object enters m_Trigger, it disables the trigger so it fires once. After delay
 * seconds it spawns a snowball child, pushes it right and attaches two collision handlers. One
 * handler scales the ball up on layer 8 contacts. The other, on hitting a Police object,
 * IceTerrain or WoodTrigger, freezes and hides the ball, plays its first child's particles and a
 * sound, and destroys this object one second later.
 */
using UnityEngine;  

public class SnowBallFall : MonoBehaviour 
{
	public GameObject m_Trigger;
	public GameObject cloneBall;
	public float delay;

	private GameObject snowBall;
	private ParticleSystem snowPS;

	private void Start() 
	{
		Collider2DEvent.Get (m_Trigger).Event_TriggerEnter2D += (go, other) =>
		{
			if(other.tag == "Police")
			{
				m_Trigger.SetActive(false);

				App.MgrTool.YieldMethod(delay, ()=> 
				{
					snowBall = Instantiate(cloneBall, transform.position, Quaternion.identity, transform);
					// The force is a random integer from 4 to 8 times 1000, so 4000 to 8000 along
					// x.
					snowBall.GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(4,9) * 1000, 0));
					BallEvent();
				});
			}
		};
	}

	private void BallEvent() 
	{
		Collider2DEvent.Get (snowBall).Event_ColliderEnter2D += (go, other) =>
		{
			if(other.gameObject.layer == 8)
			{
				TweenScale.Begin(snowBall, 5, new Vector2(1.5f, 1.5f));
			}
		};

		Collider2DEvent.Get (snowBall).Event_ColliderEnter2D += (go, other) =>
		{
			if(other.gameObject.tag == "Police" || other.gameObject.tag == "IceTerrain" || other.gameObject.name == "WoodTrigger")
			{
				App.MgrAudio.Play("snow_slide", false, 1, 1);

				snowBall.GetComponent<Collider2D>().enabled = false;

				snowBall.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
				snowBall.GetComponent<SpriteRenderer>().enabled = false;
				snowPS = snowBall.transform.GetChild(0).GetComponent<ParticleSystem>();
				snowPS.Play();

				Destroy(gameObject, 1);

				if(other.gameObject.tag == "Police")
				{
					App.MgrAudio.MultPlay("crash_snowball_metal_" + Random.Range(1,3), 1, 1);

				}else 
				{
					App.MgrAudio.MultPlay("crash_snowball_floor_" + Random.Range(1,3), 1, 1);
				}
			}
		};
	}
}
