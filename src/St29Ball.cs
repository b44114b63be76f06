/*
 * Sends collisions to one of two events depending on whether the hit object is named Cap00 or
 * Cap01; collisions with anything else are ignored.
 */
using UnityEngine;
using UnityEngine.Events;

public class St29Ball : MonoBehaviour 
{
    [SerializeField]
		private UnityEvent Enter_Event00, Enter_Event01;

    private void OnCollisionEnter(Collision obj)
    {
       if(obj.transform.name == "Cap00")
       {
			Enter_Event00.Invoke();
       }
       else if(obj.transform.name == "Cap01")
       {
			Enter_Event01.Invoke();
       }
    }
}
