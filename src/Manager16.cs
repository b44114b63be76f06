/*
 * Stage 16 controller built on GameManager. Pressing the button once shows the plate and replays
 * its scale tween from the start. A reset restores the button's starting rotation and hides the
 * plate, so the button works again. A separate clear button waits half a second, then passes 16 to
 * the inherited OnClear.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
//==============================================
/// <summary>
/// マネージャー16.
/// </summary>
public class Manager16 : GameManager {
    public GameObject plate;    //皿全体
    public GameObject btn;      //ボタン
    bool btnflg = false;        //ボタンを押したかのフラグ
    Vector3 btnrot;             //ボタンの初期回転軸
    //---------------------------------
    // 実行前初期化
    //---------------------------------
    protected override IEnumerator Start() {
        // Captured before the base Start runs so that OnReset can put the button back to this
        // rotation.
        btnrot = btn.transform.localEulerAngles;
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
    //---------------------------------
    // ボタンを押したときに
    //---------------------------------
    public void OnBtn() {
        // Repeat presses do nothing until OnReset clears the flag.
        if (!btnflg) {
            btnflg = true;
            plate.SetActive(true);
            // Rewinding first makes the tween replay from its start after every reset.
            plate.GetComponent<TweenScale>().ResetToBeginning();
            plate.GetComponent<TweenScale>().PlayForward();
        }
    }
    //---------------------------------
    // リセットボタンを押した時
    //---------------------------------
    public void OnReset() {
        btnflg = false;
        btn.transform.localEulerAngles = btnrot;
        plate.SetActive(false);
    }
    #region クリア処理
    //---------------------------------
    // クリア処理
    //---------------------------------
    public void OnClearBtn() {
        // Each call starts its own coroutine, so pressing twice calls OnClear twice.
        StartCoroutine(IClearEvent());
    }
    IEnumerator IClearEvent() {
        yield return new WaitForSeconds(0.5f);
        OnClear(16);
    }
    #endregion
}
