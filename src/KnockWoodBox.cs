/*
 * Breaks a large and a small wooden box in two stages. A collision with a "Police" object turns
 * both box colliders into triggers and both bodies dynamic, and launches the small box. Only then
 * does it register the layer 8 trigger handlers in BoxEvent. When either box next overlaps layer
 * 8, its collider and rigidbody go, its pieces turn dynamic, get a small random push and fade, and
 * the box is destroyed 2 s later.
 */
using UnityEngine;

public class KnockWoodBox : MonoBehaviour {

	public GameObject box;
	public GameObject boxSmall;

	Rigidbody2D boxRigidbody;
	Rigidbody2D boxSmallRigidbody;
	Rigidbody2D[] boxChildrenRigidbody;
	Rigidbody2D[] boxSmallChildrenRigidbody;

	BoxCollider2D boxCollider;
	BoxCollider2D boxSmallCollider;
	
	// Use this for initialization
	void Start () {
		boxRigidbody = box.GetComponent<Rigidbody2D> ();
		boxSmallRigidbody = boxSmall.GetComponent<Rigidbody2D> ();
		// GetComponentsInChildren also returns a matching component on box itself, not only on its
		// children.
		boxChildrenRigidbody = box.GetComponentsInChildren<Rigidbody2D> ();
		boxSmallChildrenRigidbody = boxSmall.GetComponentsInChildren<Rigidbody2D> ();
		boxCollider = box.GetComponent<BoxCollider2D> ();
		boxSmallCollider = boxSmall.GetComponent<BoxCollider2D> ();

		Collider2DEvent.Get (box).Event_ColliderEnter2D += delegate(GameObject go, Collision2D other) {
			if (other.gameObject.tag=="Police")
			{
				App.MgrAudio.Play("crush_wood",false,1f,1f);
				DinosaurPolice._instance.DinosaurBeHit();
				// As triggers the boxes stop blocking the vehicle and can overlap layer 8 objects,
				// which the handlers added in BoxEvent detect.
				boxCollider.isTrigger = true;
				boxSmallCollider.isTrigger = true;
				boxRigidbody.bodyType = RigidbodyType2D.Dynamic;
				boxSmallRigidbody.bodyType= RigidbodyType2D.Dynamic;

				boxSmallRigidbody.AddTorque(180f);
				boxSmallRigidbody.AddForce(new Vector2(200,100));

				BoxEvent();
			}
		};
	}

	void BoxEvent()
	{

		Collider2DEvent.Get (box).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other) {
			if (other.gameObject.layer==8){
				boxCollider.enabled = false;
				Destroy(boxRigidbody);
				for(int i =0 ; i<boxChildrenRigidbody.Length;i++)
				{
					boxChildrenRigidbody[i].bodyType = RigidbodyType2D.Dynamic;
					// The x force is 40 to 70 and the y force 0 to 30; the small box below uses 20
					// to 30 in x.
					boxChildrenRigidbody[i].AddForce(new Vector2(Random.Range(4,8)*10,Random.Range(0,4)*10));
					boxChildrenRigidbody[i].AddTorque(Random.Range(-4f,5f));
					MyTween.AlphaPlay(boxChildrenRigidbody[i].gameObject, 1, 0, 1f);
				}
				Destroy(box,2f);
				
			}
			
		};

		Collider2DEvent.Get (boxSmall).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other) {
			if (other.gameObject.layer==8){
				boxSmallCollider.enabled = false;
				Destroy(boxSmallRigidbody);
				for(int i =0 ; i<boxSmallChildrenRigidbody.Length;i++)
				{
					boxSmallChildrenRigidbody[i].bodyType = RigidbodyType2D.Dynamic;
					boxSmallChildrenRigidbody[i].AddForce(new Vector2(Random.Range(2,4)*10,Random.Range(0,4)*10));
					boxSmallChildrenRigidbody[i].AddTorque(Random.Range(-4f,5f));
					MyTween.AlphaPlay(boxSmallChildrenRigidbody[i].gameObject, 1, 0, 1f);
				}
				Destroy(boxSmall,2f);
				
			}
			
		};	
	}

	
}
