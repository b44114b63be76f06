/*
 * Runs a timed round: after a countdown a bear tween plays while scene events toggle two rock
 * flags and set or clear a hide flag. When the move tween finishes, the round clears only if all
 * three flags are true at that moment. Otherwise Wipe restores the positions that Start recorded
 * and IReStart replays the countdown and tweens. Start must finish before any reset, because Wipe
 * relies on the positions it captures.
 */
using UnityEngine;
using System.Collections;

public class Manager08 : GameManager {
	public TweenPosition bearmove;
    public TweenRotation bearrota;
    public JoyStick stick;
    public GameObject counter;
    public GameObject hatena;
    public GameObject bikkuri;

    public GameObject leftrock;
    public GameObject rightrock;

    /// <summary>
    /// These are captured after base.Start completes, and Wipe writes them back to undo movement
    /// from a failed round.
    /// </summary>
    private Vector3 bearpos;
    private Vector3 leftpos;
    private Vector3 rightpos;

    /// <summary>
    /// The left and right flags are toggled rather than set, so a paired enter and exit for the
    /// same rock leaves a flag false again. hideflg is set and cleared directly.
    /// </summary>
    public bool flgleft;
    public bool flgright;
    public bool hideflg;

    protected override IEnumerator Start(){
        yield return StartCoroutine (base.Start ());

        bearpos = bearmove.transform.position;
        leftpos = leftrock.transform.position;
        rightpos = rightrock.transform.position;
    }
    protected override void EventStart ()
    {
        StartCoroutine (IEventStart ());
    }
    IEnumerator IEventStart(){
        yield return new WaitForSeconds (0.5f);
        counter.SetActive (true);

        yield return new WaitForSeconds (3.0f);
        counter.SetActive (false);

        // The stick collider is enabled only after the 3-second counter, so it cannot be hit
        // during the countdown.
        stick.GetComponent<Collider2D> ().enabled = true;
        bearmove.PlayForward ();

        bearrota.PlayForward ();
        // BearFinished is registered only here. IReStart replays the same tween without
        // registering it again.
        bearmove.SetOnFinished (BearFinished);

        bikkuri.SetActive (true);
    }

    protected override void Gimmic(Transform obj3d = null, Transform obj2d = null){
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
    public void OnEventStart(){
        EventStart ();
    }

    /// <summary>
    /// Puts the bear and rocks back where Start found them, zeroes the bear's x rotation and clears
    /// all three flags. The next round then starts from the same state as the first.
    /// </summary>
    void Wipe(){
        bearmove.transform.position = bearpos;
        leftrock.transform.position = leftpos;
        rightrock.transform.position = rightpos;

        Vector3 ve0 = bearrota.transform.localEulerAngles;
        bearrota.transform.localEulerAngles = new Vector3 (0, ve0.y, ve0.z);

        flgleft = false;
        flgright = false;
        hideflg = false;

        bikkuri.SetActive (false);

        StartCoroutine (IReStart ());
    }
    IEnumerator IReStart(){
        yield return new WaitForSeconds (0.5f);
        counter.SetActive (true);

        yield return new WaitForSeconds (3.0f);
        counter.SetActive (false);

        stick.GetComponent<Collider2D> ().enabled = true;

        // BearFinished disabled the rotation tween, so both tweens are re-enabled here.
        // ResetToBeginning makes the move tween play from its start again.
        bearmove.enabled = true;
        bearmove.ResetToBeginning ();
        bearmove.PlayForward ();

        bearrota.enabled = true;
        bearrota.PlayForward ();

        bikkuri.SetActive (true);
    }
    /// <summary>
    /// Runs when the move tween ends. Rotation stops and x is zeroed while y and z are kept.
    /// Success is judged on the flags at this instant, so a flag toggled back off just before the
    /// end fails the round.
    /// </summary>
    void BearFinished(){
        bearrota.enabled = false;
        Vector3 ve0 = bearrota.transform.localEulerAngles;
        bearrota.transform.localEulerAngles = new Vector3 (0, ve0.y, ve0.z);

        if (flgleft && flgright && hideflg) {
            StartCoroutine (IClearEvent ());
        } else {
            bikkuri.SetActive (true);
            // Stick input stays off until IReStart re-enables it after the next countdown.
            stick.GetComponent<Collider2D> ().enabled = false;
            Wipe ();
        }
    }

    //--------------------- OnTrigger ---------------

    public void LeftFlgChange(){
        // A second trigger event from the same rock flips this back to false. hatena appears only
        // once all three flags hold together.
        flgleft = !flgleft;
        if (flgleft && flgright && hideflg) {
            bikkuri.SetActive (false);
            hatena.SetActive (true);
        }
    }

    public void RightFlgChange(){
        flgright = !flgright;
        if (flgleft && flgright && hideflg) {
            bikkuri.SetActive (false);
            hatena.SetActive (true);
        }
    }

    public void RabbitHide(){
        hideflg = true;
        // Hiding can complete the set last, so the same three-flag check runs here as well.
        if (flgleft && flgright && hideflg) {
            bikkuri.SetActive (false);
            hatena.SetActive (true);
        }
    }

    public void RabbitAppear(){
        hideflg = false;
    }

    /// <summary>
    /// OnClear receives 8 after a 0.5-second pause.
    /// </summary>
    IEnumerator IClearEvent(){
        yield return new WaitForSeconds (0.5f);
        OnClear (8);
    }
}
