/*
 * Fires its wired event each time a collider named hit enters. colcnt is incremented before the
 * check, so the check passes on every entry. colflg records whether a FirePoint collider is
 * inside.
 */
using UnityEngine;

public class Match : MonoBehaviour {
    private bool colflg = false;
    private int colcnt = 0;

    [SerializeField] UnityEngine.Events.UnityEvent Enter_Event;

    void OnTriggerEnter(Collider enterobj){
        if (enterobj.transform.name == "hit") {
            colcnt++;
            if (colcnt >= 1) {
                Enter_Event.Invoke ();
            } 
        }
    }
    void OnTriggerStay(Collider stayobj){
        if (stayobj.transform.name == "FirePoint") {
            colflg = true;
        } 
    }
    void OnTriggerExit(Collider exitobj){
        if (exitobj.transform.name == "FirePoint") {
            colflg = false;
        }
    }
}
