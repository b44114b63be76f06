/*
 * Raises its event and destroys this ball on the first collision with an object named Floor.
 */
using UnityEngine;
using UnityEngine.Events;

public class St27Ball : MonoBehaviour 
{
    [SerializeField]
		private UnityEvent Enter_Event;

    private void OnCollisionEnter(Collision obj)
    {
       if(obj.transform.name == "Floor")
       {
			Enter_Event.Invoke();
			Destroy(gameObject);
       }
    }
}
