/*
 * When a Police-tagged collider enters, it disables its own collider so it fires once, shows the
 * star and destroys itself four seconds later.
 */
using UnityEngine;  

public class ShootingStar : MonoBehaviour 
{
	public GameObject star;
	public TrailRenderer starTrailRenderer;

	private void Start() 
	{
		starTrailRenderer.sortingOrder = 13;

		Collider2DEvent.Get (gameObject).Event_TriggerEnter2D += (go, other) => 
		{
			if(other.tag == "Police")
			{
				GetComponent<Collider2D>().enabled = false;
				star.SetActive(true);

				Destroy(gameObject, 4);
			}
		};
	}
}
