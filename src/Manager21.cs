/*
 * Stage 21 controller: pinch-zoom grows an object, and an inside button works only while the
 * object is large. Each frame the scale is clamped between min and max, twice the zoom value is
 * added to each axis, and pushflg is on while x scale is at least 70. OnInsideButton, when
 * allowed, plays the button's slide tween and passes 21 to OnClear after half a second.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
//==============================================
/// <summary>
/// マネージャー21.
/// </summary>
public class Manager21 : GameManager {
    //****************ピンチ操作用
    public GameObject obj;
    public GameObject btn;
    public Pinch pinch;
    float zoom;
    public float min;
    public float max;
    bool pushflg = false;
    bool isclear = false;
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
        zoom = pinch.zoom_value;
        {
            Vector3 scale = obj.transform.localScale;
            if (scale.x <= min) {
                scale.x = min;
                scale.y = min;
                scale.z = min;
            }
            else if (scale.x >= max) {
                scale.x = max;
                scale.y = max;
                scale.z = max;
            }
            // E.g. scale 60 with zoom 6 gives 72, which enables the button.
            obj.transform.localScale = new Vector3(scale.x + zoom * 2, scale.y + zoom * 2, scale.z + zoom * 2);
            // Recomputed every frame, so shrinking back below 70 disables the button again.
            if (obj.transform.localScale.x >= 70.0f) {
                pushflg = true;
            }
            else {
                pushflg = false;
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
    #region クリア処理
    //---------------------------------
    // クリア処理
    //---------------------------------
    public void OnInsideButton() {
        // isclear is set at once, so a second press during the delay cannot start another clear.
        if (pushflg && !isclear) {
            isclear = true;
            btn.GetComponent<TweenPosition>().PlayForward();
            StartCoroutine(IClearEvent());
        }
    }
    IEnumerator IClearEvent() {
        yield return new WaitForSeconds(0.5f);
        OnClear(21);
    }
    #endregion
}
