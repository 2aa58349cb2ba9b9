/*
 * When it collides with a Police object or anything on layer 8, the snowball bursts. It stops its
 * physics, hides its sprite and collider, plays the snow particles and plays a metal or floor
 * crash sound.
 */
using UnityEngine;  

public class SmallSnowBallItem : MonoBehaviour 
{
	public ParticleSystem snowPS;

	private Rigidbody2D thisBody;
	private SpriteRenderer thisSprite;
	private Collider2D thisCollider;

	private void Start() 
	{
		thisBody = GetComponent<Rigidbody2D> ();
		thisSprite = GetComponent<SpriteRenderer> ();
		thisCollider = GetComponent<Collider2D>();

		Collider2DEvent.Get (gameObject).Event_ColliderEnter2D += (go, other) => 
		{
			if(other.gameObject.tag == "Police" || other.gameObject.layer == 8)
			{
				thisBody.simulated = false;
				thisSprite.enabled = false;
				thisCollider.enabled = false;

				snowPS.Play();

				// After 0.5 seconds the object is deactivated and its parts are re-enabled, so a
				// later SetActive(true) finds it ready to fall.
				App.MgrTool.YieldMethod(0.5f, ()=> 
				{
					gameObject.SetActive(false);

					thisBody.simulated = true;
					thisSprite.enabled = true;
					thisCollider.enabled = true;
				});

				if(other.gameObject.tag == "Police")
				{
					// The integer Random.Range(1,3) gives 1 or 2.
					App.MgrAudio.MultPlay("crash_snowball_metal_" + Random.Range(1,3), 1, 1);

				}else 
				{
					App.MgrAudio.MultPlay("crash_snowball_floor_" + Random.Range(1,3), 1, 1);
				}
			}
		};
	}
}
