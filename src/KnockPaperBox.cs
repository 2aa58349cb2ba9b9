/*
 * Scatters three paper boxes once an object tagged "Police" enters this object's trigger. It plays
 * a sound, turns off this collider so the knock fires only once, gives each box a fixed spin and a
 * random push, and raises each box's wave distortion. Separately, box_1 touching layer 8 plays a
 * fall sound.
 */
using UnityEngine;

public class KnockPaperBox : MonoBehaviour {
	public Rigidbody2D box_1;
	public Rigidbody2D box_2;
	public Rigidbody2D box_3;

	_2dxFX_Wave box_1Wave;
	_2dxFX_Wave box_2Wave;
	_2dxFX_Wave box_3Wave;

	// Use this for initialization
	void Start () {
		box_1Wave = box_1.GetComponent<_2dxFX_Wave> ();
		box_2Wave = box_2.GetComponent<_2dxFX_Wave> ();
		box_3Wave = box_3.GetComponent<_2dxFX_Wave> ();

		Collider2DEvent.Get (gameObject).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other) {
			if (other.tag == "Police") {
				//播放声音

				App.MgrAudio.Play("crash_paper_box",false,1f,1f);
				//关闭碰撞
				gameObject.GetComponent<Collider2D>().enabled = false;
				//盒子受力运动
				box_1.AddTorque(-180f);
				// Integer Random.Range excludes its upper bound, so the x force is 400 to 590 and
				// the y force 300 to 490.
				box_1.AddForce(new Vector2(Random.Range(40,60)*10,Random.Range(30,50)*10));

				box_2.AddTorque(-180f);
				box_2.AddForce(new Vector2(Random.Range(40,60)*10,Random.Range(30,50)*10));

				box_3.AddTorque(-180f);
				box_3.AddForce(new Vector2(Random.Range(40,60)*10,Random.Range(30,50)*10));
				box_1Wave._DistanceX = 0.05f;
				box_1Wave._DistanceY = 0.05f;
				box_2Wave._DistanceX = 0.2f;
				box_2Wave._DistanceY = 0.2f;
				box_3Wave._DistanceX = 0.7f;
				box_3Wave._DistanceY = 0.2f;
			}
		};

		Collider2DEvent.Get (box_1.gameObject).Event_ColliderEnter2D += delegate(GameObject go, Collision2D other) {
			if(other.gameObject.layer == 8)
			{
				// Random.Range(1,4) yields 1, 2 or 3, picking one of three fall sounds.
				App.MgrAudio.Play("fall_paper_box_"+Random.Range(1,4),false,1f,1f);
			}
				
		};
	}
}
