/*
 * Fires Enter_Event only when a collider named CenterRock enters, but fires Exit_Event whenever
 * any collider leaves, whatever its name.
 */
using UnityEngine;

public class RockLeft : MonoBehaviour {
    [SerializeField] UnityEngine.Events.UnityEvent Enter_Event;
    [SerializeField] UnityEngine.Events.UnityEvent Exit_Event;
    void OnTriggerEnter(Collider obj){
        if (obj.transform.name == "CenterRock") {
            Enter_Event.Invoke ();
        }
    }
    void OnTriggerExit(){
        Exit_Event.Invoke ();
    }
}
