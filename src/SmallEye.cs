/*
 * Sets the Animator's isOpen flag true while a Police-tagged collider is inside the trigger and
 * false when it leaves.
 */
using UnityEngine;  

public class SmallEye : MonoBehaviour 
{
	Animator eyeAnim;

	private void Start() 
	{
		eyeAnim = GetComponent<Animator>();

		Collider2DEvent.Get (gameObject).Event_TriggerEnter2D += (go, other) => 
		{
			if(other.tag == "Police")
			{
				eyeAnim.SetBool("isOpen", true);
			}
		};

		Collider2DEvent.Get (gameObject).Event_TriggerExit2D += (go, other) => 
		{
			if(other.tag == "Police")
			{
				eyeAnim.SetBool("isOpen", false);
			}
		};
	}
	
}
