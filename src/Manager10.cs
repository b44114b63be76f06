/*
 * Four pieces turn 30 degrees per OnCase call; each handler advances that piece's counter modulo
 * 12 and locks all four colliders. After 0.7 seconds IBallFinished unlocks the colliders and
 * compares the counters against twelve winning combinations. A match plays the ball tween and
 * passes 10 to OnClear two seconds later. The counters are the only puzzle state.
 */
using UnityEngine;
using System.Collections;

public class Manager10 : GameManager {
	/// <summary>
	/// Each counter counts 30-degree steps for one piece and wraps at 12, a full turn. The twelfth
	/// press on a piece returns its counter to 0.
	/// </summary>
	private int cnt00,cnt01,cnt02,cnt03;	

	public TweenRotation rota00;
	public TweenRotation rota01;
	public TweenRotation rota02;
	public TweenRotation rota03;

	public TweenPosition ball;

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
	//----------------- 00 -------------
	public void OnCase01(){
		// Locking every piece prevents a second press until IBallFinished unlocks them, which
		// keeps each counter in step with its tween.
		rota00.GetComponent<Collider> ().enabled = false;
		rota01.GetComponent<Collider> ().enabled = false;
		rota02.GetComponent<Collider> ().enabled = false;
		rota03.GetComponent<Collider> ().enabled = false;
		// The tween starts from the current angle, so each press adds to earlier turns. Pieces 00
		// and 02 step by -30 degrees, and 01 and 03 by +30.
		Vector3 rotaAngle = rota00.transform.localEulerAngles;
		rota00.from = rotaAngle;
		// The target keeps only the y rotation: x and z are set to 0.
		rota00.to = new Vector3 (0, rotaAngle.y - 30, 0);
		rota00.ResetToBeginning ();
        rota00.PlayForward();

        cnt00++;
        if (cnt00 >= 12) {
            cnt00 = 0;
        }

		StartCoroutine (IBallFinished ());
    }

	//----------------- 01 -------------

	public void OnCase02(){
		rota00.GetComponent<Collider> ().enabled = false;
		rota01.GetComponent<Collider> ().enabled = false;
		rota02.GetComponent<Collider> ().enabled = false;
		rota03.GetComponent<Collider> ().enabled = false;
		Vector3 rotaAngle = rota01.transform.localEulerAngles;
		rota01.from = rotaAngle;
		rota01.to = new Vector3 (0, rotaAngle.y + 30, 0);
		rota01.ResetToBeginning ();
		rota01.PlayForward();

		cnt01++;
		if (cnt01 >= 12) {
			cnt01 = 0;
		}

		StartCoroutine (IBallFinished ());
	}
	//----------------- 02 -------------

	public void OnCase03(){
		rota00.GetComponent<Collider> ().enabled = false;
		rota01.GetComponent<Collider> ().enabled = false;
		rota02.GetComponent<Collider> ().enabled = false;
		rota03.GetComponent<Collider> ().enabled = false;
		Vector3 rotaAngle = rota02.transform.localEulerAngles;
		rota02.from = rotaAngle;
		rota02.to = new Vector3 (0, rotaAngle.y - 30, 0);
		rota02.ResetToBeginning ();
		rota02.PlayForward();

		cnt02++;
		if (cnt02 >= 12) {
			cnt02 = 0;
		}

		StartCoroutine (IBallFinished ());
	}
	//----------------- 03 -------------
	public void OnCase04(){
		rota00.GetComponent<Collider> ().enabled = false;
		rota01.GetComponent<Collider> ().enabled = false;
		rota02.GetComponent<Collider> ().enabled = false;
		rota03.GetComponent<Collider> ().enabled = false;
		Vector3 rotaAngle = rota03.transform.localEulerAngles;
		rota03.from = rotaAngle;
		rota03.to = new Vector3 (0, rotaAngle.y + 30, 0);
		rota03.ResetToBeginning ();
		rota03.PlayForward();

		cnt03++;
		if (cnt03 >= 12) {
			cnt03 = 0;
		}

		StartCoroutine (IBallFinished ());
    }
	/// <summary>
	/// Presses are ignored for these 0.7 seconds because every collider stays disabled until the
	/// wait ends.
	/// </summary>
	IEnumerator IBallFinished(){
        yield return new WaitForSeconds(0.7f);

		rota00.GetComponent<Collider> ().enabled = true;
		rota01.GetComponent<Collider> ().enabled = true;
		rota02.GetComponent<Collider> ().enabled = true;
		rota03.GetComponent<Collider> ().enabled = true;

		// The winning rows follow one rule: cnt02 equals cnt00, cnt01 is (6 - cnt00) mod 12 and
		// cnt03 is (9 - cnt00) mod 12. Example: cnt00 = 7 gives cnt01 = -1 mod 12 = 11 and cnt03 =
		// 2, which matches the 7, 11, 7, 2 row.
		if (cnt00 == 0 && cnt01 == 6 && cnt02 == 0 && cnt03 == 9) {
			StartCoroutine (IClearEvent ());
		} else if (cnt00 == 1 && cnt01 == 5 && cnt02 == 1 && cnt03 == 8) {
			StartCoroutine (IClearEvent ());
		} else if (cnt00 == 2 && cnt01 == 4 && cnt02 == 2 && cnt03 == 7) {
			StartCoroutine (IClearEvent ());
		} else if (cnt00 == 3 && cnt01 == 3 && cnt02 == 3 && cnt03 == 6) {
			StartCoroutine (IClearEvent ());
		} else if (cnt00 == 4 && cnt01 == 2 && cnt02 == 4 && cnt03 == 5) {
			StartCoroutine (IClearEvent ());
		} else if (cnt00 == 5 && cnt01 == 1 && cnt02 == 5 && cnt03 == 4) {
			StartCoroutine (IClearEvent ());
		} else if (cnt00 == 6 && cnt01 == 0 && cnt02 == 6 && cnt03 == 3) {
			StartCoroutine (IClearEvent ());
		} else if (cnt00 == 7 && cnt01 == 11 && cnt02 == 7 && cnt03 == 2) {
			StartCoroutine (IClearEvent ());
		} else if (cnt00 == 8 && cnt01 == 10 && cnt02 == 8 && cnt03 == 1) {
			StartCoroutine (IClearEvent ());
		} else if (cnt00 == 9 && cnt01 == 9 && cnt02 == 9 && cnt03 == 0) {
			StartCoroutine (IClearEvent ());
		} else if (cnt00 == 10 && cnt01 == 8 && cnt02 == 10 && cnt03 == 11) {
			StartCoroutine (IClearEvent ());
		} else if (cnt00 == 11 && cnt01 == 7 && cnt02 == 11 && cnt03 == 10) {
			StartCoroutine (IClearEvent ());
		}
    }
	IEnumerator IClearEvent(){
		// The ball tween starts at once, and OnClear receives 10 two seconds later.
		ball.PlayForward ();
		yield return new WaitForSeconds (2.0f);
		OnClear (10);
	}
}
