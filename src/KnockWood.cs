/*
 * Breaks a wooden barrier when a "Police" object enters Trigger with an x velocity of 4 or more,
 * then flings and fades the wood pieces after a 0.02 s deferral.
 */
using UnityEngine;

public class KnockWood : MonoBehaviour {
	public GameObject Trigger;
	public Rigidbody2D[] woods;

	// Use this for initialization
	void Start () {
		Collider2DEvent.Get (Trigger).Event_TriggerEnter2D +=  delegate(GameObject go, Collider2D other) {
			if (other.gameObject.tag == "Police") {
				if(other.gameObject.GetComponent<Rigidbody2D>().velocity.x<4f)
				{
					return;
				}
				DinosaurPolice._instance.DinosaurBeHit();
				App.MgrAudio.MultPlay("crash_wood_rod_"+Random.Range(1,4),1f,1f);
				App.MgrTool.YieldMethod(0.02f,()=>{

					Trigger.SetActive(false);
					for(int i =0;i<woods.Length;i++)
					{
						woods[i].bodyType = RigidbodyType2D.Dynamic;
						// The x force is 100 to 190 and the y force 40 to 70; the fade to alpha 0
						// takes 1.5 s after a 1 s delay.
						woods[i].AddForce(new Vector2(Random.Range(10,20)*10,Random.Range(4,8)*10));
						woods[i].AddTorque(Random.Range(-4f,5f));

						MyTween.AlphaPlay(woods[i].gameObject, 1.5f, 0, 1f);
					}

					Destroy(gameObject,3f);
				});
				
			}
			
		};
		
	}
}
