/*
 * Stage 19 controller: a pinch gesture resizes an object, and a button clears the stage. Every
 * frame StageUpdate reads the Pinch component's zoom_value and clamps the object's current scale
 * between min and max using x only. It then adds a tenth of the zoom to each axis. OnBtnPush plays
 * the button's slide tween and passes 19 to OnClear half a second later, whatever the object's
 * size.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
//==============================================
/// <summary>
/// マネージャー19.
/// </summary>
public class Manager19 : GameManager {
    //****************ピンチ操作用
    float scalecnt;
    public GameObject obj;
    public GameObject btn;
    public Pinch pinch;
    float zoom;
    public float min;
    public float max;
    float scalenum = 80;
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
            // When clamping, y and z are set from the bound, making the scale uniform again.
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
            // The bound applies to the scale read this frame, before the zoom is added. E.g. min
            // 1, x 0.9 and zoom -0.5 give x 0.95, which the next frame clamps again first.
            obj.transform.localScale = new Vector3(scale.x + zoom / 10, scale.y + zoom / 10, scale.z + zoom / 10);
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
    // ボタンを押したときに
    //---------------------------------
    public void OnBtnPush() {
        btn.GetComponent<TweenPosition>().PlayForward();
        StartCoroutine(IClearEvent());
    }
    //---------------------------------
    // クリア処理
    //---------------------------------
    IEnumerator IClearEvent() {
        yield return new WaitForSeconds(0.5f);
        OnClear(19);
    }
}
