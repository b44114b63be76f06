/*
 * When it touches an object named Floor, it fires its wired event and then destroys its own
 * GameObject.
 */
using UnityEngine;

public class CubeBall : MonoBehaviour {
	[SerializeField] UnityEngine.Events.UnityEvent Enter_Event;

	void OnCollisionEnter(Collision obj){
		if (obj.transform.name == "Floor") {
			Enter_Event.Invoke ();
			Destroy (gameObject);
		}
    }
}
