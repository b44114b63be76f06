/*
 * Passes every trigger enter and exit to two scene-wired UnityEvents, whatever the other collider
 * is.
 */
using UnityEngine;

public class Extingusiher : MonoBehaviour {
	[SerializeField] UnityEngine.Events.UnityEvent Enter_Event;
    [SerializeField] UnityEngine.Events.UnityEvent Exit_Event;
	void OnTriggerExit(){
		Exit_Event.Invoke ();
	}
    void OnTriggerEnter(Collider obj){
        Enter_Event.Invoke ();
    }
}
