/*
 * Stage 4 manager. EventStart plays the map tween. A frame hit restarts that tween and moves the
 * ball to a fixed world position, and a goal hit clears the stage after half a second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Manager04: GameManager
{
    int icecnt;

    public TweenPosition map;
    public GameObject ball;

    protected override IEnumerator Start()
    {
        yield return StartCoroutine(base.Start());
    }

    protected override void EventStart()
    {
        map.PlayForward();
    }

    protected override void Gimmic(Transform obj3d = null, Transform obj2d = null)
    {
        base.Gimmic(obj3d, obj2d);
        string strobj = string.Empty;
        string strobj2d = string.Empty;
        if (obj3d != null)
        {
            strobj = obj3d.name;
        }

        if (obj2d != null)
        {
            strobj2d = obj2d.name;
        }
    }

    public void OnFrame()
    {
        // Resetting before playing makes the map tween run again from its first frame on every
        // frame hit.
        map.ResetToBeginning();
        map.PlayForward();
        // The ball is placed in world coordinates, so its parent's position does not affect where
        // it lands.
        ball.transform.position = new Vector3(4.81f ,-1.32f, -10);
    }

    public void OnGoal()
    {
        StartCoroutine(IClearEvent());
    }

    public void OnEventStart()
    {
        EventStart();
    }

    private IEnumerator IClearEvent()
    {
        yield return new WaitForSeconds(0.5f);
        OnClear(4);
    }
}
