/*
 * Turns the ball's collisions into two inspector events: touching anything whose name contains
 * "Col0", or is "RotaFrame" or "Frame02", raises the first event, and "GoalCol" raises the second.
 */
using UnityEngine;
using UnityEngine.Events;

public class BallMove : MonoBehaviour
{
    [SerializeField]
    UnityEvent Enter_Event01;
    [SerializeField]
    UnityEvent Enter_Event02;

    private void OnCollisionEnter(Collision obj)
    {
        if (obj.transform.name.Contains("Col0") || obj.transform.name == "RotaFrame" || obj.transform.name == "Frame02")
        {
            Enter_Event01.Invoke();
        }

        else if (obj.transform.name == "GoalCol")
        {
            Enter_Event02.Invoke();
        }
    }
}
