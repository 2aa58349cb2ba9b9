/*
 * Lets the player grab a pearl by pressing it while it is shown. The pearl then flies into the
 * object named "Package", spawns an effect there and is destroyed. PearlShow and PearlDisapear
 * toggle its visibility and clickability until it is taken; after that, both do nothing.
 */
using UnityEngine;
using System.Collections;

public class Pearl : MonoBehaviour {
	
	public GameObject childObject;
	Transform carPackage;
	public GameObject effect;

	bool canClick = false;
	bool isEnd = false;

	public ParticleSystem _PS;

	void Start () {
		
		UIEventListener.Get (gameObject).onPress += delegate(GameObject go, bool isDown) {
			// A press counts only on the down event while clickable; the collider is turned off as
			// well.
			if(isDown && canClick && !isEnd)
			{
				isEnd = true;
				gameObject.GetComponent<Collider2D>().enabled = false;
				carPackage = GameObject.Find ("Package").transform;
				StartCoroutine(CollectionMove());
				App.MgrAudio.Play("perle",false,1f,1f);
			}

			
		};

	}

	public void PearlShow()
	{
		if (isEnd) {
			return;
		}
		// canClick becomes true at once, while the fade-in starts 0.5 s later.
		Invoke ("DelayShow", 0.5f);
		canClick = true;
		
	}
	
	public void PearlDisapear()
	{
		if (isEnd) {
			return;
		}
		// Cancelling the pending DelayShow keeps a quick show-then-hide from fading the pearl back
		// in.
		CancelInvoke ("DelayShow");
		TweenAlpha.Begin (childObject, 0.15f, 0);
		canClick = false;
	}
	
	void DelayShow()
	{
		TweenAlpha.Begin (childObject, 0.15f, 1);
	}
	
	IEnumerator CollectionMove()
	{
		yield return new WaitForSeconds (0.1f);
		_PS.Play ();
		transform.SetParent (carPackage);

		iTween.MoveBy (childObject, iTween.Hash ("y", 5f, "time", 0.5f, "easeType", iTween.EaseType.easeOutQuad));
		MyTween.PositionPlay (gameObject, 1f, Vector3.zero, UITweener.Method.EaseIn, UITweener.Style.Once, 0);
		yield return new WaitForSeconds (0.5f);
		
		iTween.MoveBy (childObject, iTween.Hash ("y", -4.5, "time", 0.5f, "easeType", iTween.EaseType.easeInCubic));
		childObject.GetComponent<SpriteRenderer> ().sortingOrder = 100;
		yield return new WaitForSeconds (0.5f);
		App.MgrAudio.MultPlay ("get_award");
		GameObject go = Instantiate (effect, carPackage.transform.position, Quaternion.identity);
		go.transform.SetParent (carPackage);
		
		yield return new WaitForSeconds (3f);
		Destroy (go);
		Destroy (gameObject);
		
	}
}
