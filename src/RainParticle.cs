/*
 * Makes rain follow a Police-tagged object between two triggers: entering followTrigger starts the
 * rain and arms stopFollowTrigger, and entering that reverses both. Only one trigger is active at
 * a time, so the pair toggles back and forth.
 */
using UnityEngine;

public class RainParticle : MonoBehaviour
{
    public Transform rainTransform;
    public Transform m_Boat;
    public bool isFollow;
    public GameObject followTrigger;
    public GameObject stopFollowTrigger;

    private ParticleSystem rainPS;
    private ParticleSystem.EmissionModule rainPSEM;
    // Use this for initialization
    void Start ()
    {
        rainPS = rainTransform.GetComponent<ParticleSystem>();
        rainPSEM = rainPS.emission;
        Collider2DEvent.Get(followTrigger).Event_TriggerEnter2D += (go, other) =>
        {
            if (other.tag == "Police")
            {
                followTrigger.SetActive(false);
                stopFollowTrigger.SetActive(true);
                isFollow = true;
                rainPS.Play();
            }
        };
        Collider2DEvent.Get(stopFollowTrigger).Event_TriggerEnter2D += (go, other) =>
        {
            if (other.tag == "Police")
            {
                followTrigger.SetActive(true);
                stopFollowTrigger.SetActive(false);
                isFollow = false;
                rainPS.Stop();
            }
        };
    }
	void FixedUpdate ()
    {
        if (isFollow)
        {
            // Only x follows the boat; height stays at 13 and z at 0.
            rainTransform.transform.position = new Vector3(m_Boat.position.x, 13f, 0f);
        }
	}
}
