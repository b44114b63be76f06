/*
 * When OnIceCnt arrives while matchflg is set, it shows the fire and, 1.5 seconds later, passes 9
 * to OnClear. OnMatch and ReleaseMatch set and clear that flag from scene-wired events.
 */
using UnityEngine;
using System.Collections;

public class Manager09 : GameManager {
    public GameObject fire;

    private bool matchflg;

    protected override IEnumerator Start(){
        yield return StartCoroutine (base.Start ());
    }

    protected override void Gimmic(Transform obj3d = null, Transform obj2d = null){
		base.Gimmic (obj3d, obj2d);

        string name3d = string.Empty;
        string name2d = string.Empty;

        if (obj3d != null) {
            name3d = obj3d.name;
        }

        if (obj2d != null) {
            name2d = obj2d.name;
        }
	}
    public void OnMatch(){
        matchflg = true;
    }
    public void ReleaseMatch(){
        matchflg = false;
    }
    public void OnIceCnt(){
        // Without the flag this call does nothing. Each call with the flag set starts its own
        // clear coroutine.
        if (matchflg) {
            fire.SetActive (true);
            StartCoroutine (IClearEvent ());
        }
    }
    IEnumerator IClearEvent(){
        yield return new WaitForSeconds (1.5f);
        OnClear (9);
    }
}
