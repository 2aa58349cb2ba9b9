/*
 * Passes scene lock and unlock on to selectManage after the base behaviour.
 */
using UnityEngine;

public class MS_Select : MgrScene {

	public SelectManage selectManage;

	public override void Lock () {
		base.Lock ();
		selectManage.Lock (true);

	}

	public override void Unlock () {
		base.Unlock ();
		selectManage.Lock (false);
	}

}
