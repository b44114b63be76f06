/*
 * Runs a three-goal ball challenge. EventStart shows the ball after 1.2 seconds and OnBall hands
 * it over to physics. OnGoal counts at most one goal per shot, and the third goal sets goalflg and
 * passes 12 to OnClear. OnFloor resets the ball to its recorded start unless goalflg is already
 * set.
 */
using UnityEngine;
using System.Collections;

public class Manager12 : GameManager {
	public GameObject ball;
	public GameObject maru;

	private bool goalflg;
	private bool colflg;
	private int goalcnt;

	private Vector3 ballpos;

	protected override IEnumerator Start ()
	{
		// Recorded before waiting on base.Start, so Reset always has the launch point.
		ballpos = ball.transform.localPosition;
		yield return StartCoroutine (base.Start ());
	}

    protected override void EventStart ()
    {
        StartCoroutine (IEventStart ());
    }
    IEnumerator IEventStart(){
        yield return new WaitForSeconds (1.2f);
        ball.SetActive (true);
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
    public void OnEvent(){
        EventStart ();
    }
    public void OnBall(){
		Debug.Log ("ちーの");
		ball.GetComponent<Ball> ().OnBall ();
		ball.GetComponent<Rigidbody> ().isKinematic = false;
		ball.GetComponent<Rigidbody> ().freezeRotation = false;
    }
	public void OnFloor(){
		if (!goalflg) {
			Reset ();
		}
	}
	void Reset(){
		// Disabling and then re-enabling Ball runs its OnEnable again, which relaunches the ball
		// with (0, power, power) from the restored position.
		ball.GetComponent<Ball> ().enabled = false;
		ball.transform.localPosition = ballpos;
		ball.GetComponent<Ball> ().enabled = true;

		colflg = false;
		maru.SetActive (false);
	}
    public void OnGoal(){
		// colflg allows one goal per launch. It is cleared only by Reset, so one shot
		// counts at most once.
		if (!colflg) {
			maru.SetActive (true);
			colflg = true;
			goalcnt++;
			if (goalcnt >= 3) {
				goalflg = true;
				StartCoroutine (IClearEvent ());
			}
		}
	}
	IEnumerator IClearEvent ()
	{
			yield return new WaitForSeconds (1.5f);
			OnClear (12);
	}
}
