/*
 * Stage 20 controller: pinch-zoom resizes an object, and its size sets the x range passed to the
 * object's Drug component. Each frame the scale is clamped between min and max, and half the zoom
 * value is added to each axis. At a scale of 3 or more the range widens to ±0.06. Below that it
 * narrows to -0.0247 to 0.0226, and the object is pulled back inside that range. OnIceCnt passes
 * 20 to OnClear after half a second.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
//==============================================
/// <summary>
/// マネージャー20.
/// </summary>
public class Manager20 : GameManager {
    //****************ピンチ操作用
    public GameObject obj;
    public Pinch pinch;
    float zoom;
    public float min;
    public float max;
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
            // E.g. scale 2.8 with zoom 0.6 gives 3.1, which switches to the wide range below.
            obj.transform.localScale = new Vector3(scale.x + zoom / 2, scale.y + zoom / 2, scale.z + zoom / 2);
            // Tested after the new scale is written, so the range follows this frame's size.
            if (obj.transform.localScale.x >= 3.0f) {
                obj.GetComponent<Drug>().limit_min = new Vector3(-0.06f, 0.0f, 0.0f);
                obj.GetComponent<Drug>().limit_max = new Vector3(0.06f, 0.0f, 0.0f);
            }
            else {
                // Shrinking below 3 can leave the object outside the narrow range, so it is moved
                // just inside it, e.g. x 0.05 becomes 0.0226. Local y and z are also set to zero.
                if (obj.transform.localPosition.x >= 0.0227f) {
                    obj.transform.localPosition = new Vector3(0.0226f, 0.0f, 0.0f);
                }
                else if (obj.transform.localPosition.x <= -0.0248f) {
                    obj.transform.localPosition = new Vector3(-0.0247f, 0.0f, 0.0f);
                }
                obj.GetComponent<Drug>().limit_min = new Vector3(-0.0247f, 0.0f, 0.0f);
                obj.GetComponent<Drug>().limit_max = new Vector3(0.0226f, 0.0f, 0.0f);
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
    public void OnIceCnt() {
        StartCoroutine(IClearEvent());
    }
    #region クリア処理
    //---------------------------------
    // クリア処理
    //---------------------------------
    IEnumerator IClearEvent() {
        yield return new WaitForSeconds(0.5f);
        OnClear(20);
    }
    #endregion
}
