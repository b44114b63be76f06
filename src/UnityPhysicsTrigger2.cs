/*
 * Works like the single-target relay but checks contact against a list of objects, and records
 * which name matched so event listeners can read it. Each of the six collision and trigger
 * callbacks loops over the list and invokes its enter, stay or exit event on a name match.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class UnityPhysicsTrigger2 : MonoBehaviour
{
    [SerializeField] private List<GameObject> target;
    /// <summary>
    /// Set just before each invoke, so listeners see the current contact; it keeps the last matched
    /// name after exit.
    /// </summary>
    public string object_name { get; private set; }

    [SerializeField] private UnityEvent Enter_Event;

    [SerializeField] private UnityEvent Stay_Event;

    [SerializeField] private UnityEvent Exit_Event;

    private void OnCollisionEnter(Collision obj)
    {
        // The loop does not stop at the first match: if two list entries share a name, the event
        // fires twice for one contact, and an empty list fires nothing.
        for(int i = 0; i < target.Count; i++)
        {
            if (obj.transform.name == target[i].transform.name)
            {
                object_name = obj.transform.name;
                Enter_Event.Invoke();
            }
        }
    }

    private void OnCollisionStay(Collision obj)
    {
        for (int i = 0; i < target.Count; i++)
        {
            if (obj.transform.name == target[i].transform.name)
            {
                object_name = obj.transform.name;
                Stay_Event.Invoke();
            }
        }
    }

    private void OnCollisionExit(Collision obj)
    {
        for (int i = 0; i < target.Count; i++)
        {
            if (obj.transform.name == target[i].transform.name)
            {
                object_name = obj.transform.name;
                Exit_Event.Invoke();
            }
        }
    }

    private void OnTriggerEnter(Collider obj)
    {
        for (int i = 0; i < target.Count; i++)
        {
            if (obj.transform.name == target[i].transform.name)
            {
                object_name = obj.transform.name;
                Enter_Event.Invoke();
            }
        }
    }

    private void OnTriggerStay(Collider obj)
    {
        for (int i = 0; i < target.Count; i++)
        {
            if (obj.transform.name == target[i].transform.name)
            {
                object_name = obj.transform.name;
                Stay_Event.Invoke();
            }
        }
    }

    private void OnTriggerExit(Collider obj)
    {
        for (int i = 0; i < target.Count; i++)
        {
            if (obj.transform.name == target[i].transform.name)
            {
                object_name = obj.transform.name;
                Exit_Event.Invoke();
            }
        }
    }
}
