/*
 * Launches its rigidbody when enabled and passes goal and floor contacts to events wired in the
 * scene. OnBall replaces the launch velocity with a purely vertical one.
 */
using UnityEngine;

public class Ball : MonoBehaviour {
	[SerializeField] UnityEngine.Events.UnityEvent Enter_Event01;
	[SerializeField] UnityEngine.Events.UnityEvent Enter_Event02;
	public float power;

	void OnEnable(){
        GetComponent<Rigidbody> ().velocity = new Vector3 (0, power, power);
    }
    public void OnBall(){
		// With power 25 this gives (0, 5, 0), which drops the forward component that OnEnable set.
		GetComponent<Rigidbody> ().velocity = new Vector3 (0, power -20.0f, 0);
	}
    void OnTriggerEnter(Collider obj){
        if (obj.transform.name == "Goal") {
            Enter_Event01.Invoke ();
        }
    }
	void OnCollisionEnter(Collision obj){
		if (obj.transform.name == "Floor") {
			Enter_Event02.Invoke ();
		}
    }
}
