/*
 * On a Police trigger entry, fades the sky sprite to m_Color over 1.2 seconds. It then fades the
 * two other skies in or out and starts or stops the particle system, each according to its flag.
 * If the sky already shows m_Color, nothing happens, so entering again after the change has no
 * effect.
 */
using UnityEngine;  

public class SkyColorEvent : MonoBehaviour 
{
	public GameObject m_Sky;
	public Color m_Color;

	public bool haveOtherSky;
	public GameObject otherSky_1;
	public GameObject otherSky_2;

	public bool particlePlay;
	public ParticleSystem m_Particle;

	private void Start() 
	{
		Collider2DEvent.Get (gameObject).Event_TriggerEnter2D += (go, other) => 
		{
			if(other.tag == "Police")
			{
				if(m_Sky.GetComponent<SpriteRenderer>().color == m_Color)
				{
					return;
				
				}else 
				{
					TweenColor.Begin(m_Sky, 1.2f, m_Color);

					OtherSkyChange();
					ParticleChange();
				}
			}
		};
	}

	private void OtherSkyChange() 
	{
		if(otherSky_1 == null)
		{
			return;
		}

		if(haveOtherSky)
		{
			TweenAlpha.Begin(otherSky_1, 1.2f, 1);
			TweenAlpha.Begin(otherSky_2, 1.2f, 1);
		
		}else 
		{
			TweenAlpha.Begin(otherSky_1, 1.2f, 0);
			TweenAlpha.Begin(otherSky_2, 1.2f, 0);
		}
	}

	private void ParticleChange() 
	{
		if(m_Particle == null)
		{
			return;
		}

		if(particlePlay)
		{
			m_Particle.Play();
		
		}else 
		{
			m_Particle.Stop();
		}
	}
}
