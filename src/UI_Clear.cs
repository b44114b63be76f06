using UnityEngine;
using System.Collections;

public class UI_Clear : MonoBehaviour {

    public GameObject obj;
    public GameObject back;
    public GameObject btn_clear;
    public TweenScale btn_label;
    public GameObject joint;

    public void ClearEventStart()
    {
        int stage = GameManager.stage_num;

        obj.GetComponent<Collider2D>().enabled = true;
        obj.GetComponent<TweenAlpha>().PlayForward();
        StartCoroutine(ITweenFinished());

    }
    /// <summary>
    /// The button scales in at 2.2s, the label at 3.4s and the fade at 4.6s. The collider turns on
    /// as the fade starts, so the button cannot be tapped while it scales in.
    /// </summary>
    private IEnumerator ITweenFinished()
    {
        yield return new WaitForSeconds(2.2f);
        btn_clear.GetComponent<TweenScale>().PlayForward();
        yield return new WaitForSeconds(1.2f);
        btn_label.PlayForward();
        yield return new WaitForSeconds(1.2f);
        btn_clear.GetComponent<TweenAlpha>().PlayForward();
        btn_clear.GetComponent<Collider2D>().enabled = true;
    }

    public void OnClear()
    {
        // Turned off first so that repeated taps cannot start a second joint coroutine or ad
        // request.
        btn_clear.GetComponent<Collider2D>().enabled = false;
        btn_clear.GetComponent<TweenScale>().PlayReverse();
        joint.SetActive(true);
        StartCoroutine(IJoint());
	}

    private IEnumerator IJoint()
    {
        yield return new WaitForSeconds(1.5f);
        // The ad manager may be absent. The rectangle ad appears 1.5s after the joint screen
        // opens.
        if (AdManager.Instance != null)
        { 
        AdManager.Instance.RectangleShow(string.Empty);
        }   
    }
}
