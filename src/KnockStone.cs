/*
 * Shatters stone barriers when a "Police" object enters the barrier trigger fast enough; slower
 * entries only play a different sound.
 */
using UnityEngine;

[System.Serializable]
public class Stone
{
	public Rigidbody2D[] rubble;

	/// <summary>
	/// Turns each rubble piece dynamic, pushes it by 0 to 240 in x and 0 to 190 in y, and fades it
	/// to alpha 0 over 1 s after a 1 s delay.
	/// </summary>
	public void StoneBreak()
	{
		for (int i = 0; i < rubble.Length; i++) {
			rubble[i].bodyType = RigidbodyType2D.Dynamic;
			rubble[i].AddForce(new Vector2(Random.Range(0,25)*10,Random.Range(0,20)*10));
			rubble[i].AddTorque(Random.Range(-4f,5f));

			MyTween.AlphaPlay(rubble[i].gameObject, 1, 0, 1f);
		}
	}
}


public class KnockStone : MonoBehaviour {
	public GameObject barrier;
	public Stone[] stone;

	// Use this for initialization
	void Start () {
		Collider2DEvent.Get (barrier).Event_TriggerEnter2D +=  delegate(GameObject go, Collider2D other) {
			if (other.gameObject.tag == "Police") {
				// Only an x velocity of at least 6 breaks the stone; at 5.9 only the other sound
				// plays.
				if(other.gameObject.GetComponent<Rigidbody2D>().velocity.x>=6f)
				{
					App.MgrAudio.Play("crush_stone",false,1f,1f);
					DinosaurPolice._instance.DinosaurBeHit();
					App.MgrTool.YieldMethod(0.02f,()=>{
						
						barrier.SetActive(false);
						for(int i =0;i<stone.Length;i++)
						{
							stone[i].StoneBreak();
						}
					});
				

					Destroy(gameObject,3f);
				}
				else
				{
					App.MgrAudio.Play("squeezing_wood",false,1f,1f);
				}

			}
									
		};

	}
}
