/*
 * Raises the serialized Enter_Event and destroys this ball when it collides with an object named
 * ClearFloor.
 */
using UnityEngine;
using UnityEngine.Events;

public class TutorialBall : MonoBehaviour
{

    [SerializeField]
    private UnityEvent Enter_Event;

    private void OnCollisionEnter(Collision obj)
    {
        if (obj.transform.name == "ClearFloor")
        {
            Enter_Event.Invoke();
            Destroy(gameObject);
        }
    }
}
