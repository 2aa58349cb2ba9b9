/*
 * Draws a rope as a line through this object's direct children and refreshes it every frame. The
 * rope can also be cut loose or faded out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MyRope : MonoBehaviour {

	LineRenderer lineRend;

	public List<Transform> chains;

	public float width = 0.3f;

	public int order = 40;

	// Use this for initialization
	void Start () {
		lineRend = GetComponent<LineRenderer> ();
		RopeCreat ();
	}

	void RopeCreat()
	{
		chains = new List<Transform>();

		// Hierarchy order sets the point order; RopeDisappear and RopeBreak need at least one
		// child.
		foreach(Transform chain in transform)
		{
			chains.Add(chain);
		}
		lineRend.sortingOrder = order;
		lineRend.startWidth = width;
		lineRend.endWidth = width;
		
		lineRend.positionCount = chains.Count;
	}

	void Update()
	{
		for (int i=0; i<chains.Count; i++) {
			lineRend.SetPosition(i, chains[i].position);
		}
	}

	public IEnumerator RopeDisappear()
	{
		HingeJoint2D hj = chains [0].GetComponent<HingeJoint2D> ();
		hj.connectedBody = null;
		hj.enabled = false; 
		Color color = lineRend.startColor;
		float alpha = 1f;
		// Alpha drops by 0.1 every 0.1 s, so the fade takes about 1 s before the object is
		// destroyed.
		while (alpha>0f) {
			alpha -= 0.1f;
			lineRend.startColor = new Color (color.r, color.g , color.b , alpha);
			lineRend.endColor = new Color (color.r, color.g , color.b , alpha);
			yield return new WaitForSeconds(0.1f);
		}
		Destroy (lineRend.gameObject);
	}

	public void RopeBreak()
	{
		chains [chains.Count - 1].GetComponent<Rigidbody2D> ().bodyType = RigidbodyType2D.Dynamic;
	}

}
