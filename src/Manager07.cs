/*
 * Stage 7 manager that scales an object from the pinch value each frame and clears half a second
 * after the ten-key event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Manager07 : GameManager
{
    float scalecnt;

    public GameObject obj;
    public Pinch pinch;
    float zoom;
    public float min;
    public float max;
    float scalenum = 80;

    protected override IEnumerator Start()
    {
        yield return StartCoroutine(base.Start());
    }

    protected override void StageUpdate()
    {
        zoom = pinch.zoom_value;
        Vector3 scale = obj.transform.localScale;
        // Only scale.x is tested, but the clamp sets all three axes to min or max; zoom * 4 is
        // then added to each axis. For example, a scale of 1 with a zoom of 0.05 becomes 1.2 on
        // every axis.
        if (scale.x <= min)
        {
            scale.x = min;
            scale.y = min;
            scale.z = min;
        }
        else if (scale.x >= max)
        {
            scale.x = max;
            scale.y = max;
            scale.z = max;
        }
        obj.transform.localScale = new Vector3(scale.x + zoom * 4, scale.y + zoom * 4, scale.z + zoom * 4);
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

    /// <summary>
    /// Any call starts a new clear coroutine, which calls OnClear(7) after half a second.
    /// </summary>
    public void OnTenkeyAfter()
    {
        StartCoroutine(IClearEvent());
    }

    private IEnumerator IClearEvent()
    {
        yield return new WaitForSeconds(0.5f);
        OnClear(7);
    }
}
