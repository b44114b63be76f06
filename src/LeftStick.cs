/*
 * Invokes an Inspector-assigned event whenever a trigger collider enters whose object name
 * contains RotaCol; each entry fires it again, even for the same object.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Linq;
using System;

/// <summary>
/// RotaColに触れたときの判定
/// </summary>
public class LeftStick : MonoBehaviour {
    //-------------------------------------------
    // 触れたら呼ぶメソッド
    //-------------------------------------------
    [SerializeField]
    UnityEvent Enter_Event;
    //-------------------------------------------
    // 触れたら呼ばれるイベント
    //-------------------------------------------
    void OnTriggerEnter(Collider obj) {
        // Substring match, case-sensitive, so RotaCol anywhere in the name counts.
        if (obj.name.Contains("RotaCol")) {
            Enter_Event.Invoke();
        }
    }
}
