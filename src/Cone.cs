/*
 * Invokes an Inspector-assigned event whenever this object's collider begins a physical collision
 * with an object named pCylinder2.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// コーンスクリプト
/// </summary>
public class Cone : MonoBehaviour {
    //-------------------------------------------
    // 触れたら呼ぶメソッド
    //-------------------------------------------
    [SerializeField]
    UnityEvent Enter_Event;
    //-------------------------------------------
    // Colliderに触れたら呼ばれるイベント
    //-------------------------------------------
    void OnCollisionEnter(Collision obj) {
        // Exact, case-sensitive name test; each new contact fires the event again.
        if (obj.transform.name == "pCylinder2") {
            Enter_Event.Invoke();
        }
    }
}
