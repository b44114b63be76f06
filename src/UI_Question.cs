/*
 * Opens a question panel by enabling its base collider and blocker and scaling it in, then enables
 * the close button one second later. Closing reverses the scale and turns the collider and blocker
 * off after another second.
 */
using UnityEngine;
using System.Collections;

public class UI_Question : MonoBehaviour {

    [SerializeField]
    private Collider2D base_col;
    [SerializeField]
    private TweenScale questionobj;
    [SerializeField]
    private Collider2D close_btn;
    [SerializeField]
    private GameObject blocker;

    bool closeflg = false;

    public void OnStartEvent()
    {
        base_col.enabled = true;
        blocker.SetActive(true);
        questionobj.PlayForward();
        StartCoroutine (ITweenFinished ());
    }
    private IEnumerator ITweenFinished()
    {
        yield return new WaitForSeconds(1.0f);
        close_btn.enabled = true;
    }

    public void OnCloseEvent()
    {
        // Disabled first so a second tap cannot start another reverse.
        close_btn.enabled = false;
        questionobj.PlayReverse ();
        StartCoroutine (IReverseFinished ());
    }

    private IEnumerator IReverseFinished()
    {
        yield return new WaitForSeconds(1.0f);
        base_col.enabled = false;
        blocker.SetActive(false);
    }
}
