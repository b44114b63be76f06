/*
 * Stage 18 controller with two tilting sticks, each of which must be pushed to all four limits
 * repeatedly. The main stick needs two rounds and the smaller one five; then the box lid opens and
 * the stage clears. Every frame StageUpdate reads each stick's local Euler angles and clamps x and
 * y to ±25 degrees. It marks a direction the first time that limit is reached, and the fourth new
 * direction calls that stick's check. The check counts a round and clears the marks, and
 * ClearCheck acts only once both sticks have passed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
//==============================================
/// <summary>
/// マネージャー18.
/// </summary>
public class Manager18 : GameManager {
    public GameObject stick;            //スティック
    public GameObject stick01;          //小さいスティック
    public GameObject boxlid;           //箱の蓋

    bool stickflg = false;              //スティックのOKフラグ
    bool stick01flg = false;            //小さなOKフラグ
    bool flgtop = false;                //上に倒したフラグ
    bool flgright = false;              //右に倒したフラグ
    bool flgbottom = false;             //下に倒したフラグ
    bool flgleft = false;               //左に倒したフラグ
    bool flgtop01 = false;              //もうひとつ。上
    bool flgright01 = false;            //もうひとつ。右
    bool flgbottom01 = false;           //もうひとつ。下
    bool flgleft01 = false;             //もうひとつ。左
    /// <summary>
    /// Distinct directions reached in the current round, 0 to 4; StickCheck sets it back to 0.
    /// </summary>
    int stickcnt = 0;                   //4方向倒したかチェック用カウンター
    int stick01cnt = 0;                 //もうひとつ。
    /// <summary>
    /// Completed four-direction rounds of the main stick; StickCheck passes the stick at 2.
    /// </summary>
    int rotacnt = 0;                    //回転回数
    int rotacnt01 = 0;                  //もうひとつ。
    //---------------------------------
    // 実行前初期化
    //---------------------------------
    protected override IEnumerator Start() {
        yield return StartCoroutine(base.Start());
    }
    /// <summary>
    /// 各ステージでの操作
    /// </summary>
    protected override void StageUpdate() {
        //メインの傾き
        float rota_x = stick.transform.localEulerAngles.x;
        float rota_y = stick.transform.localEulerAngles.y;

        // Unity reports Euler angles from 0 to 360, so values above 180 become negative tilts,
        // e.g. 340 becomes -20, letting one test cover each side.
        if (rota_x > 180) rota_x = stick.transform.localEulerAngles.x - 360;
        if (rota_y > 180) rota_y = stick.transform.localEulerAngles.y - 360;
        
        //左に倒した時
        if (rota_x <= -25f) {
            // Holds the tilt at the limit by rewriting only x; y and z keep their current raw
            // values.
            stick.transform.localEulerAngles = new Vector3(-25f, stick.transform.localEulerAngles.y, stick.transform.localEulerAngles.z);
            // Each direction counts once per round, so holding the stick at a limit for many
            // frames adds nothing.
            if (!flgleft) {
                flgleft = true;
                // The fourth distinct direction in any order completes a round.
                stickcnt++;
                //4方向倒した判定
                if (stickcnt >= 4) StickCheck();
            }
        }

        if (rota_x >= 25f) {
            stick.transform.localEulerAngles = new Vector3 (25f, stick.transform.localEulerAngles.y, stick.transform.localEulerAngles.z);
            if (!flgright) {
                flgright = true;
                stickcnt++;
                if (stickcnt >= 4) StickCheck();
            }
        }

        // Tilt on y drives the bottom and top flags, while tilt on x drives left and right.
        if (rota_y <= -25f) {
            stick.transform.localEulerAngles = new Vector3 (stick.transform.localEulerAngles.x, -25f, stick.transform.localEulerAngles.z);
            if (!flgbottom)  {
                flgbottom = true;
                stickcnt++;
                if (stickcnt >= 4) StickCheck();
            }
        }
        
        if (rota_y >= 25f) {
            stick.transform.localEulerAngles = new Vector3 (stick.transform.localEulerAngles.x, 25f, stick.transform.localEulerAngles.z);
            if (!flgtop) {
                flgtop = true;
                stickcnt++;
                if (stickcnt >= 4) StickCheck();
            }
        }

        //サブ
        float rota_x_01 = stick01.transform.localEulerAngles.x;
        float rota_y_01 = stick01.transform.localEulerAngles.y;

        // The smaller stick uses the same wrap and clamp, but its own flags and counter, so the
        // two sticks progress independently.
        if (rota_x_01 > 180) rota_x_01 = stick01.transform.localEulerAngles.x - 360;
        if (rota_y_01 > 180) rota_y_01 = stick01.transform.localEulerAngles.y - 360;

        if (rota_x_01 <= -25f) {
            stick01.transform.localEulerAngles = new Vector3(-25f, stick01.transform.localEulerAngles.y, stick01.transform.localEulerAngles.z);
            if (!flgleft01) {
                flgleft01 = true;
                stick01cnt++;
                if (stick01cnt >= 4) Stick01Check();
            }
        }

        if (rota_x_01 >= 25f) {
            stick01.transform.localEulerAngles = new Vector3(25f, stick01.transform.localEulerAngles.y, stick01.transform.localEulerAngles.z);
            if (!flgright01) {
                flgright01 = true;
                stick01cnt++;
                if (stick01cnt >= 4) Stick01Check();
            }
        }

        if (rota_y_01 <= -25f) {
            stick01.transform.localEulerAngles = new Vector3(stick01.transform.localEulerAngles.x, -25f, stick01.transform.localEulerAngles.z);
            if (!flgbottom01) {
                flgbottom01 = true;
                stick01cnt++;
                if (stick01cnt >= 4) Stick01Check();
            }
        }

        if (rota_y_01 >= 25f) {
            stick01.transform.localEulerAngles = new Vector3(stick01.transform.localEulerAngles.x, 25f, stick01.transform.localEulerAngles.z);
            if (!flgtop01) {
                flgtop01 = true;
                stick01cnt++;
                if (stick01cnt >= 4) Stick01Check();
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
    // スティックの4方向回転チェック
    //---------------------------------
    void StickCheck() {
        // Once the main stick has passed, further rounds are ignored and its flags stay set.
        if (!stickflg) {
            rotacnt++;
            flgleft = false;
            flgtop = false;
            flgbottom = false;
            flgright = false;
            // Clearing the marks and counter starts a new round. E.g. the second completed round
            // makes rotacnt 2, sets stickflg and calls ClearCheck.
            stickcnt = 0;
            if (rotacnt >= 2) {
                stickflg = true;
                ClearCheck();
            }
        }
    }
    //---------------------------------
    // スティックの4方向回転チェック
    //---------------------------------
    void Stick01Check() {
        if (!stick01flg) {
            rotacnt01++;
            flgleft01 = false;
            flgtop01 = false;
            flgbottom01 = false;
            flgright01 = false;
            stick01cnt = 0;
            // Five rounds means twenty distinct limit hits in total for the smaller stick.
            if (rotacnt01 >= 5) {
                stick01flg = true;
                ClearCheck();
            }
        }
    }
    //---------------------------------
    // クリアチェック
    //---------------------------------
    void ClearCheck() {
        // Called from both checks, so the lid opens when whichever stick passes second completes
        // its last round.
        if (stickflg && stick01flg) {
            OnStickOK();
        }
    }
    //---------------------------------
    // クリア時の演出
    //---------------------------------
    public void OnStickOK() {
        boxlid.GetComponent<TweenRotation>().PlayForward();
        StartCoroutine(IClearEvent());
    }
    IEnumerator IClearEvent() {
        // Waits 1.5 seconds after starting the lid rotation before passing 18 to OnClear.
        yield return new WaitForSeconds(1.5f);
        OnClear(18);
    }
}
