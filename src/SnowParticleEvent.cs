/*
 * Plays the particle system while a Police-tagged collider is inside this trigger and stops it
 * when that collider leaves.
 */
using UnityEngine;  

public class SnowParticleEvent : MonoBehaviour 
{
	public ParticleSystem myPS;

	private void Start() 
	{
		Collider2DEvent.Get (gameObject).Event_TriggerEnter2D += (go, other) => 
		{
			if(other.tag == "Police")
			{
				myPS.Play();
			}
		};

		Collider2DEvent.Get (gameObject).Event_TriggerExit2D += (go, other) => 
		{
			if(other.tag == "Police")
			{
				myPS.Stop();
			}
		};
	}
}
