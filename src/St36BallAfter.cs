/*
 * Raises its event when this object enters a trigger named exactly Goal.
 */
using UnityEngine;
using UnityEngine.Events;

public class St36BallAfter : MonoBehaviour 
{
    [SerializeField]
		private UnityEvent Enter_Event;

    private void OnTriggerEnter(Collider obj)
    {
       if(obj.name == "Goal")
       {
			Enter_Event.Invoke();
       }
    }
}
