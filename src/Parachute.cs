/*
 * Drives a parachute crate. This object's body turns dynamic when the box first becomes visible,
 * and a click on this object drops the crate early. Once the crate trigger touches layer 8, the
 * crate opens either after a short delay or on a later click. Opening throws the cap off and sends
 * a random Collection from parachuteTop into the crate. The flags declared in Start are captured
 * and shared by the event lambdas.
 */
using UnityEngine;

public class Parachute : MonoBehaviour {
	public GameObject parachuteTop;
	Collection[] tops;
	Collection myTop;

	public GameObject box;
	public GameObject boxTrigger;
	Rigidbody2D boxRigidbody;
	public GameObject boxCap;
	Rigidbody2D boxCapRigidbody;
	public GameObject parachute;

	// Use this for initialization
	void Start () {
		boxRigidbody = box.GetComponent<Rigidbody2D> ();
		boxCapRigidbody = boxCap.GetComponent<Rigidbody2D> ();
		bool isClick = false;
		bool onTerrain = false;
		bool isShow = false;

		VisibleEvent.Get (box).Event_BecameVisible += ()=>{
			// isShow is cleared when the box goes off screen, so a later return to view repeats
			// this.
			if(isShow){return;}
			isShow = true;
			gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
		};
		VisibleEvent.Get (box).Event_BecameInvisible += ()=>{
			isShow = false;

		};
		
		UIEventListener.Get(gameObject).onClick += delegate(GameObject go) {
			if(!isClick)
			{
				App.MgrAudio.Play("break_parachute",false,1f,1f);
				isClick = true;
				BoxDrop();
			}
			
		};

		Collider2DEvent.Get (boxTrigger).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other) {
			if(other.gameObject.layer==8)
			{
				onTerrain = true;
				gameObject.GetComponent<Collider2D>().enabled = false;
				// A crate dropped by click opens by itself 0.1 s after landing. Otherwise it drops
				// now, sounds only if visible, and waits for a click on boxTrigger.
				if(isClick)
				{
					App.MgrAudio.Play("fall_box_hard",false,1f,1f);
					Invoke("BoxOpen",0.1f);
				}
				else
				{
					BoxDrop();
					if(isShow)
					{
						App.MgrAudio.Play("fall_box_soft",false,1f,1f);
					}
				}
			}
		};

		UIEventListener.Get (boxTrigger).onClick += delegate(GameObject go) {
			if(onTerrain)
			{
				App.MgrAudio.Play("break_parachute",false,1f,1f);
				BoxOpen();
			}
		};
	}

	void BoxDrop()
	{
		box.transform.SetParent (null);
		boxRigidbody.bodyType = RigidbodyType2D.Dynamic;
		TweenAlpha.Begin (parachute, 0.5f, 0);
		TweenScale.Begin (parachute, 0.5f, new Vector2 (0.6f, 0.6f));
		// Integer Random.Range gives a tilt of 0 to 29 degrees.
		TweenRotation.Begin (parachute, 0.5f, Quaternion.Euler(0,0,Random.Range(0,30)));

	}
	
	void BoxOpen()
	{
		App.MgrAudio.Play("open_box",false,1f,1f);
		// Hiding boxTrigger stops further clicks from opening the crate again.
		boxTrigger.SetActive (false);
		boxCap.transform.SetParent (null);
		boxCapRigidbody.bodyType = RigidbodyType2D.Dynamic;
		
		boxCapRigidbody.AddForce(new Vector2 (-17,20) * 10);
		boxCapRigidbody.AddTorque (100f);
		
		tops = parachuteTop.GetComponentsInChildren<Collection> ();
		// parachuteTop needs at least one Collection child, or the indexing fails.
		myTop = tops [Random.Range (0, tops.Length)];
		myTop.transform.SetParent (box.transform);
		myTop.transform.localPosition = new Vector2 (0, 0);
		
		StartCoroutine (myTop.CollectionMove ());

	}
}
