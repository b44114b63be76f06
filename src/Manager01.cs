/*
 * Stage 1 manager that counts ice-cube events and clears the stage after half a second once the
 * count reaches 32.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Manager01 : GameManager
{
    int icecnt;

    protected override IEnumerator Start()
    {
        yield return StartCoroutine(base.Start());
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

    public void OnIceCnt()
    {
        // Nothing here lowers icecnt, so the equality test starts the clear only on the 32nd call;
        // the 33rd and later calls fail it.
        icecnt++;
        if (icecnt == 32)
        {
            StartCoroutine(IClearEvent());
        }
    }

    private IEnumerator IClearEvent()
    {
        // The half-second pause runs before OnClear receives this stage's number, 1.
        yield return new WaitForSeconds(0.5f);
        OnClear(1);
    }
}
