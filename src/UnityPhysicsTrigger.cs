/*
 * Relays physics contact with one chosen object to UnityEvents assigned in the inspector.
 * Collision and trigger callbacks both feed the same three events: enter, stay and exit.
 */
using UnityEngine;
using UnityEngine.Events;

public class UnityPhysicsTrigger : MonoBehaviour
{
    [SerializeField] private GameObject target;

    [SerializeField] private UnityEvent Enter_Event;

    [SerializeField] private UnityEvent Stay_Event;

    [SerializeField] private UnityEvent Exit_Event;

    private void OnCollisionEnter(Collision obj)
    {
        // The match is by name, not by reference, so any object that shares target's name also
        // fires the events. Stay events fire on every physics step while contact lasts.
        if (obj.transform.name == target.transform.name)
            Enter_Event.Invoke();
    }

    private void OnCollisionStay(Collision obj)
    {
        if (obj.transform.name == target.transform.name)
            Stay_Event.Invoke();
    }

    private void OnCollisionExit(Collision obj)
    {
        if (obj.transform.name == target.transform.name)
            Exit_Event.Invoke();
    }

    private void OnTriggerEnter(Collider obj)
    {
        if (obj.transform.name == target.transform.name)
            Enter_Event.Invoke();
    }

    private void OnTriggerStay(Collider obj)
    {
        if (obj.transform.name == target.transform.name)
            Stay_Event.Invoke();
    }

    private void OnTriggerExit(Collider obj)
    {
        if (obj.transform.name == target.transform.name)
            Exit_Event.Invoke();
    }
}
