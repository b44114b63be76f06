/*
 * Stage 17 controller: the player makes a loud enough sound into the microphone to put out a
 * campfire, then presses a button to clear. Each frame StageUpdate polls the mic loudness until it
 * exceeds 30. That stops the fire's particle system, and two seconds later the button is enabled.
 * OnIceCnt then plays the button's slide tween and passes 17 to OnClear after half a second.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
//==============================================
/// <summary>
/// マネージャー17.
/// </summary>
public class Manager17 : GameManager {
    public GameObject fire;     //焚火
    public GameObject btn;      //ボタン
    public MicInput mic;        //マイク入力
    public float micvol = 0;    //マイク値
    bool btnflg = false;        //ボタンを押したかのフラグ
    /// <summary>
    /// マイクチェックの初期フラグ
    /// </summary>
    bool micok = true;
    //---------------------------------
    // 実行前初期化
    //---------------------------------
    protected override IEnumerator Start() {
        // micok starts true, so StageUpdate skips polling until Start has run and set it false
        // here.
        micok = false;
        yield return StartCoroutine(base.Start());
    }
    /// <summary>
    /// 各ステージでの操作
    /// </summary>
    protected override void StageUpdate() {
        if (!micok) {
            micvol = mic.GetLoudness();
            // micok is set at once so later frames cannot start FireOff a second time.
            if (micvol > 30) {
                micok = true;
                StartCoroutine(FireOff());
            }
        }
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
    // 焚火を消す
    //---------------------------------
    public IEnumerator FireOff() {
        fire.GetComponent<ParticleSystem>().Stop();
        yield return new WaitForSeconds(2.0f);
        btnflg = true;
    }
    //---------------------------------
    // ボタンを押したときに
    //---------------------------------
    public void OnIceCnt() {
        // Presses before the two-second wait ends do nothing; after that, every press starts
        // another clear coroutine.
        if (btnflg) {
            btn.GetComponent<TweenPosition>().PlayForward();
            StartCoroutine(IClearEvent());
        }
    }
    //---------------------------------
    // クリア処理
    //---------------------------------
    IEnumerator IClearEvent() {
        yield return new WaitForSeconds(0.5f);
        OnClear(17);
    }
}
