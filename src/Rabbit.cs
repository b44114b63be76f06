/*
 * Fires Stay_Event every physics step while a collider named Higher stays inside, and fires
 * Exit_Event whenever any collider leaves.
 */
using UnityEngine;

public class Rabbit : MonoBehaviour {
    [SerializeField] UnityEngine.Events.UnityEvent Stay_Event;
    [SerializeField] UnityEngine.Events.UnityEvent Exit_Event;
    void OnTriggerStay(Collider obj){
        if (obj.transform.name == "Higher") {
            Stay_Event.Invoke ();
        }
    }
    void OnTriggerExit(){
        Exit_Event.Invoke ();
    }
}
