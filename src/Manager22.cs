/*
 * Stage 22 controller: three wheels each turn 30 degrees per press, and a lid opens when their
 * positions match. Each press disables that wheel's collider and tweens its z rotation on from the
 * current angle. After 0.6 seconds it counts one step modulo 12, re-enables the collider and runs
 * WheelCheck. The lid opens and the stage clears when the three step counts are any ordering of 3,
 * 2 and 0.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
//==============================================
/// <summary>
/// マネージャー22.
/// </summary>
public class Manager22 : GameManager {
    public TweenRotation wheel00;
    public TweenRotation wheel01;
    public TweenRotation wheel02;
    public TweenRotation lid;
    /// <summary>
    /// Steps taken by each wheel, 0 to 11; twelve steps of 30 degrees make a full turn.
    /// </summary>
    int cnt00, cnt01, cnt02;
    //---------------------------------
    // 実行前初期化
    //---------------------------------
    protected override IEnumerator Start() {
        yield return StartCoroutine(base.Start());
    }
    /// <summary>
    /// ギミック
    /// </summary>
    /// <param name="obj3d"></param>
    protected override void Gimmic(Transform obj3d = null, Transform obj2d = null) {
        base.Gimmic(obj3d, obj2d);
        string name3d = string.Empty;
        string name2d = string.Empty;
        if (obj3d != null) name3d = obj3d.name;
        if (obj2d != null) name2d = obj2d.name;
    }
    public void OnWheel00() {
        //非アクティブ化
        wheel00.GetComponent<Collider>().enabled = false;
        // Starting from the current angle makes each press add 30 degrees to wherever the wheel
        // stopped.
        var rot = wheel00.transform.localEulerAngles;
        wheel00.from = rot;
        wheel00.to = new Vector3(rot.x, rot.y, rot.z + 30.0f);
        // Rewinding makes the reused tween play the new from and to range from its start.
        wheel00.ResetToBeginning();
        wheel00.PlayForward();
        StartCoroutine(IWheel00Finished());
    }
    IEnumerator IWheel00Finished() {
        // The collider stays off during this wait, so further presses on this wheel are not
        // received until the step is counted.
        yield return new WaitForSeconds(0.6f);
        cnt00++;
        // E.g. the twelfth press returns the count to 0, matching a full turn.
        if (cnt00 >= 12) cnt00 = 0;
        wheel00.GetComponent<Collider>().enabled = true;
        WheelCheck();
    }
    public void OnWheel01() {
        //非アクティブ化
        wheel01.GetComponent<Collider>().enabled = false;
        var rot = wheel01.transform.localEulerAngles;
        wheel01.from = rot;
        wheel01.to = new Vector3(rot.x, rot.y, rot.z + 30.0f);
        wheel01.ResetToBeginning();
        wheel01.PlayForward();
        StartCoroutine(IWheel01Finished());
    }
    IEnumerator IWheel01Finished() {
        yield return new WaitForSeconds(0.6f);
        cnt01++;
        if (cnt01 >= 12) cnt01 = 0;
        wheel01.GetComponent<Collider>().enabled = true;
        WheelCheck();
    }
    public void OnWheel02() {
        //非アクティブ化
        wheel02.GetComponent<Collider>().enabled = false;
        var rot = wheel02.transform.localEulerAngles;
        wheel02.from = rot;
        wheel02.to = new Vector3(rot.x, rot.y, rot.z + 30.0f);
        wheel02.ResetToBeginning();
        wheel02.PlayForward();
        StartCoroutine(IWheel02Finished());
    }
    IEnumerator IWheel02Finished() {
        yield return new WaitForSeconds(0.6f);
        cnt02++;
        if (cnt02 >= 12) cnt02 = 0;
        wheel02.GetComponent<Collider>().enabled = true;
        WheelCheck();
    }
    void WheelCheck() {
        // All six orderings of 3, 2 and 0 are accepted, so it does not matter which wheel holds
        // which value.
        if (cnt00 == 3 && cnt01 == 2 && cnt02 == 0 ||
            cnt00 == 3 && cnt01 == 0 && cnt02 == 2 ||
            cnt00 == 2 && cnt01 == 3 && cnt02 == 0 ||
            cnt00 == 2 && cnt01 == 0 && cnt02 == 3 ||
            cnt00 == 0 && cnt01 == 3 && cnt02 == 2 ||
            cnt00 == 0 && cnt01 == 2 && cnt02 == 3) {
            // Runs whenever a check matches, so turning a wheel away and back into a matching set
            // starts the lid tween and the clear again.
            lid.PlayForward();
            OnLidOpen();
        }

    }
    public void OnLidOpen() {
        StartCoroutine(IClearEvent());
    }
    IEnumerator IClearEvent() {
        // Waits 1.5 seconds after the lid tween starts before passing 22 to OnClear.
        yield return new WaitForSeconds(1.5f);
        OnClear(22);
    }
}
