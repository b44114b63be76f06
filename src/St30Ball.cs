/*
 * Raises the first event on hitting an object named Clear, and the second on hitting any object
 * whose name contains Miss.
 */
using UnityEngine;
using UnityEngine.Events;

public class St30Ball : MonoBehaviour 
{
    [SerializeField]
		private UnityEvent Enter_Event00, Enter_Event01;

    private void OnCollisionEnter(Collision obj)
    {
       if(obj.transform.name == "Clear")
       {
			Enter_Event00.Invoke();
       }
       else if(obj.transform.name.Contains("Miss"))
       {
			Enter_Event01.Invoke();
       }
    }
}
