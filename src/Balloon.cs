/*
 * A balloon hangs on a hinge and is nudged sideways on a timer while it is on screen. It leaves in
 * one of two ways: if a collider tagged Police enters its trigger, it is cut loose and removed
 * after 5 s; if it is pressed, it pops and is removed after 0.4 s.
 */
using UnityEngine;

public class Balloon : MonoBehaviour {
    public GameObject m_Trigger;
    public GameObject balloon;
    public SpriteRenderer balloonSprite;
    Animator balloonAnim;
    public Color balloonColor;
    bool isbreak;

	// Use this for initialization
	void Start () {
        balloonAnim = balloonSprite.GetComponent<Animator>();
        // The random first delay of 0.5–4.5 s keeps balloons from swinging together; after that
        // they swing every 5 s.
        InvokeRepeating("BalloonSwing", Random.Range(0.5f, 4.5f), 5f);
        Collider2DEvent.Get(m_Trigger).Event_TriggerEnter2D += (GameObject go, Collider2D other) =>
        {
            if(other.tag == "Police")
            {
                App.MgrAudio.Play("break_balloon_line",false);
                m_Trigger.SetActive(false);
                // Turning off the hinge lets physics carry the balloon away freely.
                balloon.GetComponent<HingeJoint2D>().enabled = false;
                CancelInvoke("BalloonSwing");
                Destroy(gameObject, 5);
            }
        };
        UIEventListener.Get(balloon).onPress += (GameObject go, bool isDown) =>
        {
            if(isDown)
            {
                // The integer Random.Range excludes its upper bound, so this picks clip 1 to 4.
                App.MgrAudio.MultPlay("burst_balloon_" + Random.Range(1, 5));
                balloon.GetComponent<CircleCollider2D>().enabled = false;
                balloonSprite.GetComponent<CircleCollider2D>().enabled = false;
                isbreak = true;
                BalloonBroken();
                m_Trigger.SetActive(false);
            }
        };
	}
	void BalloonSwing()
    {
        if (balloonSprite.isVisible)
        {
            // Integer range -8..9 times 10 gives a force from -80 to 90, slightly favouring
            // rightward pushes.
            balloon.GetComponent<Rigidbody2D>().AddForce(Vector2.right * Random.Range(-8, 10) * 10);
        }
    }
    void BalloonBroken()
    {
        CancelInvoke("BalloonSwing");
        // Making the body kinematic stops gravity and forces from moving it while the pop
        // animation plays.
        balloon.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        balloonSprite.color = balloonColor;
        balloonAnim.enabled = true;
        Destroy(gameObject, 0.4f);
    }
}
