/*
 * While a Police object is in the trigger, replays the Spine animation every 1.3 seconds. On entry
 * it also calls the dinosaur's anger reaction.
 */
using UnityEngine;  
using Spine.Unity;

public class Snowman : MonoBehaviour 
{
	public SkeletonAnimation _SA;
	private int jumpNum;

	private void Start() 
	{
		Collider2DEvent.Get (gameObject).Event_TriggerEnter2D += (go, other) => 
		{
			if(other.tag == "Police")
			{
				_SA.enabled = true;
				InvokeRepeating("AnimationPlay", 0, 1.3f);

				DinosaurPolice._instance.DinosaurAnger();
			}
		};

		Collider2DEvent.Get (gameObject).Event_TriggerExit2D += (go, other) => 
		{
			if(other.tag == "Police")
			{
				CancelInvoke("AnimationPlay");
			}
		};

		_SA.state.Event += (trackEntry, e) =>
		{
			if (e.Data.Name == "jump")
			{
				jumpNum += 1;
				// Jump events alternate sounds: jumpNum 1 gives snowman_2 and jumpNum 2 gives
				// snowman_1.
				App.MgrAudio.MultPlay("snowman_" + (jumpNum % 2 + 1), 1, 1);
			}
		};
	}

	private void AnimationPlay() 
	{
		_SA.state.SetAnimation(0, "animation", false);
	}
}
