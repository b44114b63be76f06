/*
 * Forwards UI button presses to an EventManager, one handler per button. Most handlers check the
 * shared btn_limiter flag, call one or two EventManager methods, then start ButtonLimiter, which
 * holds the flag for a short delay. Any gated press in that window, from any button, is dropped.
 * ItemBtn skips the gate and turns an object's name into an item index.
 */
using System.Collections;
using System.Text.RegularExpressions;
using UnityEngine;

public class BtnManager : MonoBehaviour
{
    public EventManager events;
    /// <summary>
    /// Shared by every gated handler, so a press on one button also blocks the others until it
    /// clears.
    /// </summary>
    private bool btn_limiter;

    /// <summary>
    /// Sets the flag, waits wait_time seconds of scaled game time, then clears it; 0.01 s by
    /// default, 0.5 s for BtnWindow.
    /// </summary>
    private IEnumerator ButtonLimiter(float wait_time = 0.01f)
    {
        btn_limiter = true;
        yield return new WaitForSeconds(wait_time);
        btn_limiter = false;
    }

    /* 공용 */
    public void BtnMoveLeft()
    {
        if (!btn_limiter)
        {
            events.LocationMoveLeft();
            StartCoroutine(ButtonLimiter());
        }
    }

    public void BtnMoveRight()
    {
        if (!btn_limiter)
        {
            events.LocationMoveRight();
            StartCoroutine(ButtonLimiter());
        }
    }

    public void BtnTap()
    {
        if (!btn_limiter)
        {
            events.TextChange();
            events.TapBtnAction();
            StartCoroutine(ButtonLimiter());
        }
    }

    public void BtnBack()
    {
        if (!btn_limiter)
        {
            events.LookBack();
            events.BackBtnAction();
            StartCoroutine(ButtonLimiter());
        }
    }

    public void BtnClose()
    {
        if (!btn_limiter)
        {
            events.LookClose();
            events.BackBtnAction();
            StartCoroutine(ButtonLimiter());
        }
    }

    /// <summary>
    /// Digits are taken from the clicked object's name in order and parsed: "Item12" gives 12, and
    /// "Box1_2" also gives 12. A name with no digits leaves an empty string, so TryParse fails and
    /// sets itemselect to 0.
    /// </summary>
    public void ItemBtn(GameObject item_box)
    {
        string item_name = item_box.transform.name;
        Regex re = new Regex("[^0-9]");
        int itemselect = -1;
        int.TryParse(re.Replace(item_name, string.Empty), out itemselect);

        events.ItemSelect(itemselect);
    }

    public void BtnMenuShow()
    {
        if (!btn_limiter)
        {
            events.MenuShow();
            StartCoroutine(ButtonLimiter());
        }
    }

    public void BtnMenuClose()
    {
        if (!btn_limiter)
        {
            events.MenuClose();
            StartCoroutine(ButtonLimiter());
        }
    }

    public void BtnNext()
    {
        if(!btn_limiter)
        {
            // SceneMove returns an enumerator, so it runs as a coroutine owned by this component.
            StartCoroutine(events.SceneMove("Next"));
            StartCoroutine(ButtonLimiter());
        }
            
    }

    public void BtnWindow()
    {
        if (!btn_limiter)
        {
            events.WindowChange();
            StartCoroutine(ButtonLimiter(0.5f));
        }
    }

    public void BtnItemWindow()
    {
        if (!btn_limiter)
        {
            events.ItemWindowShow();
            StartCoroutine(ButtonLimiter());
        }
    }

    public void BtnTalkWindow()
    {
        if (!btn_limiter)
        {
            events.TalkWindow();
            StartCoroutine(ButtonLimiter());
        }
    }

}
