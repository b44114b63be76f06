/*
 * Stage 2 manager that records whether the paper is held. OnPaper stops the paper's position tween
 * and sets paperflg, and ReleasePaper undoes both. Compass reads paperflg before it counts pencil
 * hits, and OnCompass starts the clear only while the paper is held.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Manager02 : GameManager
{
    public GameObject paper;
    public MultiTouchOption multi_option;
    public bool paperflg;

    protected override IEnumerator Start()
    {
        yield return StartCoroutine(base.Start());
    }

    protected override void StageUpdate()
    {
        base.StageUpdate();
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

    public void OnPaper()
    {
        // With the tween switched off the paper stays where it is while held; ReleasePaper
        // switches it back on.
        paper.GetComponent<TweenPosition>().enabled = false;
        paperflg = true;
    }

    public void ReleasePaper()
    {
        paper.GetComponent<TweenPosition>().enabled = true;
        paperflg = false;
    }

    public void OnCompass()
    {
        // A compass event that arrives while the paper is released starts nothing.
        if (paperflg)
        {
            StartCoroutine(IClearEvent());
        }
    }

    private IEnumerator IClearEvent()
    {
        yield return new WaitForSeconds(0.5f);
        OnClear(2);
    }
}
