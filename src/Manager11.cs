/*
 * Each OnIceCnt call waits 0.8 seconds and then passes 11 to OnClear, with no other condition
 * checked. Repeated calls each start their own delayed clear.
 */
using UnityEngine;
using System.Collections;

public class Manager11 : GameManager {
	private int icecnt;

	protected override IEnumerator Start(){
		yield return StartCoroutine (base.Start ());
	}
	protected override void Gimmic (Transform obj3d = null, Transform obj2d = null)
	{
		base.Gimmic (obj3d, obj2d);

		string name3d = string.Empty;
		string name2d = string.Empty;

		if (obj3d != null) {
			name3d = obj3d.name;
		}

		if (obj2d != null) {
			name2d = obj2d.name;
		}
	}
	public void OnIceCnt(){
		StartCoroutine (IClearEvent ());
    }

	IEnumerator IClearEvent(){
        yield return new WaitForSeconds(0.8f);
		OnClear (11);
	}
}
