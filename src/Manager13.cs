/*
 * Using the extinguisher while fireflg is set shows smoke. After 0.5 seconds the fire's position
 * and scale tweens play, 2.8 seconds later the fire is hidden, and after another 0.5 seconds
 * OnClear receives 13. FireFlgChange and FireFlgOff set and clear the flag from scene-wired
 * events.
 */
using UnityEngine;
using System.Collections;

public class Manager13 : GameManager {
	public GameObject extinguisher;
	public GameObject btn;

	public ParticleSystem smoke;
	public ParticleSystem fire;

	private bool fireflg;

	protected override IEnumerator Start ()
	{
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
	public void FireFlgChange(){
		fireflg = true;
	}
	public void FireFlgOff(){
		fireflg = false;
	}
	public void OnExtingusiher(){
		// Repeated use during the overlap starts another clear coroutine, and each run reports the
		// clear.
		if (fireflg) {
			smoke.gameObject.SetActive (true);
			StartCoroutine (IClearEvent ());
		}
    }
	IEnumerator IClearEvent ()
	{
		yield return new WaitForSeconds (0.5f);
		fire.GetComponent<TweenPosition> ().PlayForward ();
		fire.GetComponent<TweenScale> ().PlayForward ();
		yield return new WaitForSeconds (2.8f);
		fire.gameObject.SetActive (false);
		yield return new WaitForSeconds (0.5f);
		OnClear (13);
	}
}
