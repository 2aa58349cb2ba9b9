/*
 * Collects a coin when a "Police" object enters its trigger: the coin pops up and drops into the
 * object named "Package". An effect is then spawned there, and both are destroyed.
 */
using UnityEngine;
using System.Collections;

public class MoneyPOP : MonoBehaviour {
	public GameObject money;
	SpriteRenderer moneySprite;

	public GameObject otherRay;
	Animator popAnim;

	public int afterOrde = 100;

	Transform carPackage;

	public GameObject effect;

	public string audioName = "coin_money";
	
	// Use this for initialization
	void Start () {
		popAnim = GetComponent<Animator> ();
		moneySprite = money.GetComponent<SpriteRenderer> ();
		Collider2DEvent.Get (gameObject).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other) {

			if(other.tag=="Police")
			{
				App.MgrAudio.MultPlay(audioName,1f,1f);
				// Disabling the collider keeps a second entry from restarting the collection.
				gameObject.GetComponent<Collider2D>().enabled = false;
				StartCoroutine(CollectionMove());
			}
		};
	}

	IEnumerator CollectionMove()
	{
		// GameObject.Find returns null when no active object is named "Package", so one must exist
		// by now.
		carPackage = GameObject.Find ("Package").transform;
		otherRay.SetActive (false);
		popAnim.enabled = true;
		yield return new WaitForSeconds (0.3f);
		
		transform.SetParent (carPackage);
		
		iTween.MoveBy (money, iTween.Hash ("y", 5f, "time", 0.5f, "easeType", iTween.EaseType.easeOutQuad));
		MyTween.PositionPlay (gameObject, 1f, Vector3.zero, UITweener.Method.EaseIn, UITweener.Style.Once, 0);
		yield return new WaitForSeconds (0.5f);
		moneySprite.sortingOrder = afterOrde;
		// After rising 5 and falling 4.5, the coin ends 0.5 above its start and is now drawn at
		// afterOrde.
		iTween.MoveBy (money, iTween.Hash ("y", -4.5, "time", 0.5f, "easeType", iTween.EaseType.easeInCubic));
		yield return new WaitForSeconds (0.5f);
		App.MgrAudio.MultPlay ("indextouch");
		money.SetActive(false);
		GameObject go = Instantiate (effect, carPackage.transform.position, Quaternion.identity);
		go.transform.SetParent (carPackage);

		// The whole sequence lasts 0.3 + 0.5 + 0.5 + 3 = 4.3 s.
		yield return new WaitForSeconds (3f);
		Destroy (go);
		Destroy (gameObject);
		
	}
}
