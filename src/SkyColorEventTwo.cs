/*
 * Switches between two sky sets with a pair of triggers. A Police entry into one trigger hides it,
 * shows the other and fades the sky sets over 1.6 seconds. Trigger_1 fades sky_1 in, sky_2 out and
 * stops the particles. Trigger_2 does the reverse and plays them.
 */
using UnityEngine;  

public class SkyColorEventTwo : MonoBehaviour 
{
	public GameObject Trigger_1;
	public GameObject Trigger_2;
	private float duration = 1.6f;

	public GameObject[] sky_1;
	public GameObject[] sky_2;
	public ParticleSystem m_Particle;

	private void Start() 
	{
		Collider2DEvent.Get (Trigger_1).Event_TriggerEnter2D += (go, other) => 
		{
			if(other.tag == "Police")
			{
				Trigger_1.SetActive(false);
				Trigger_2.SetActive(true);

				for(int i = 0; i < sky_1.Length; i++)
				{
					TweenAlpha.Begin(sky_1 [i], duration, 1);
				}

				for(int i = 0; i < sky_2.Length; i++)
				{
					TweenAlpha.Begin(sky_2 [i], duration, 0);
				}

				m_Particle.Stop();
			}
		};

		Collider2DEvent.Get (Trigger_2).Event_TriggerEnter2D += (go, other) => 
		{
			if(other.tag == "Police")
			{
				Trigger_2.SetActive(false);
				Trigger_1.SetActive(true);

				for(int i = 0; i < sky_2.Length; i++)
				{
					TweenAlpha.Begin(sky_2 [i], duration, 1);
				}

				for(int i = 0; i < sky_1.Length; i++)
				{
					TweenAlpha.Begin(sky_1 [i], duration, 0);
				}

				m_Particle.Play();
			}
		};
	}
}
