/*
 * Raises its event when this object enters a trigger collider named exactly GameObject.
 */
using UnityEngine;
using UnityEngine.Events;

public class St35Ball : MonoBehaviour 
{
    [SerializeField]
		private UnityEvent Enter_Event;

    private void OnTriggerEnter(Collider obj)
    {
       if(obj.name == "GameObject")
       {
			Enter_Event.Invoke();
       }
    }
}
