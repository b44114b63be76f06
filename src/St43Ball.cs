/*
 * Raises the first event on colliding with an object named Clear, and the second on colliding with
 * one named GameObject.
 */
using UnityEngine;
using UnityEngine.Events;

public class St43Ball : MonoBehaviour 
{
    [SerializeField]
		private UnityEvent Enter_Event00, Enter_Event01;

    private void OnCollisionEnter(Collision obj)
    {
       if(obj.transform.name == "Clear")
       {
			Enter_Event00.Invoke();
       }
       else if(obj.transform.name == "GameObject")
       {
			Enter_Event01.Invoke();
       }
    }
}
