/*
 * Raises its event and destroys itself when it collides with "wCol"; leaving any trigger detaches
 * it from its parent.
 */
using UnityEngine;
using UnityEngine.Events;

public class IceCube : MonoBehaviour
{
    [SerializeField]
    UnityEvent Enter_Event;

    private void OnCollisionEnter(Collision obj)
    {
        if (obj.transform.name == "wCol")
        {
            Enter_Event.Invoke();
            Destroy(gameObject);
        }
    }

    private void OnTriggerExit()
    {
        this.transform.parent = null;
    }
}
