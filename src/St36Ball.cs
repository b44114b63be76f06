/*
 * Raises its event when this object enters any trigger whose name contains Wall.
 */
using UnityEngine;
using UnityEngine.Events;

public class St36Ball : MonoBehaviour 
{
    [SerializeField]
		private UnityEvent Enter_Event;

    private void OnTriggerEnter(Collider obj)
    {
       if(obj.name.Contains("Wall"))
       {
			Enter_Event.Invoke();
       }
    }
}
