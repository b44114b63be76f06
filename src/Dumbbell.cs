/*
 * Invokes an Inspector-assigned event whenever a trigger collider enters whose object name
 * contains Clear, so it needs trigger colliders rather than physical contact.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Linq;
using System;

/// <summary>
/// 触れたときにイベントを呼ぶ
/// </summary>
public class Dumbbell : MonoBehaviour {
    //-------------------------------------------
    // 触れたら呼ぶメソッド
    //-------------------------------------------
    [SerializeField]
    UnityEvent Enter_Event;
    //-------------------------------------------
    // 触れたら呼ばれるイベント
    //-------------------------------------------
    void OnTriggerEnter(Collider obj) {
        // Substring match, case-sensitive, so Clear anywhere in the name counts.
        if (obj.name.Contains("Clear")) {
            Enter_Event.Invoke();
        }
    }
}
