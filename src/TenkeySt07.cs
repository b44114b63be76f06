/*
 * Drives a five-dial code lock. Each button press animates its button, hides the dial's current
 * image, advances the dial's counter with wrap-around and shows the next image. After 0.4 seconds
 * the button returns, its collider is re-enabled and the combination is checked. When the counters
 * read 5, 1, 4, 8, 8, Manager07's OnTenkeyAfter is called.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

public class TenkeySt07 : MonoBehaviour {
    [SerializeField]
    Manager07 mana;

    /// <summary>
    /// Each counter is the index of the visible image in the matching tex list and stays between 0
    /// and that list's Count - 1. All start at 0.
    /// </summary>
    int cnt00, cnt01, cnt02, cnt03, cnt04;

    /// <summary>
    /// Must hold at least five entries, because the five handlers index 0 to 4.
    /// </summary>
    [SerializeField]
    List<TweenPosition> btns = new List<TweenPosition>();

    [SerializeField]
    List<GameObject> tex00 = new List<GameObject>();

    [SerializeField]
    List<GameObject> tex01 = new List<GameObject>();

    [SerializeField]
    List<GameObject> tex02 = new List<GameObject>();

    [SerializeField]
    List<GameObject> tex03 = new List<GameObject>();

    [SerializeField]
    List<GameObject> tex04 = new List<GameObject>();

    //------------------ 1個目 ------------------
    public void OnBtn00() {
        // The disabled collider blocks another press until IBtn00After re-enables it, so the
        // counter advances once per animation.
        btns[0].GetComponent<Collider>().enabled = false;
        btns[0].PlayForward();

        // Hide, advance, show keeps one image active if one was active at the start. Example with
        // 10 images: cnt00 = 9 hides image 9, wraps to 0 and shows image 0.
        tex00[cnt00].SetActive(false);
        cnt00++;
        if (cnt00 >= tex00.Count) {
            cnt00 = 0;
        }
        tex00[cnt00].SetActive(true);

        StartCoroutine(IBtn00After());
    }

    IEnumerator IBtn00After() {
        yield return new WaitForSeconds(0.2f);
        btns[0].PlayReverse();

        yield return new WaitForSeconds(0.2f);
        btns[0].GetComponent<Collider>().enabled = true;

        // The check waits until the button is back, so the combination is tested 0.4 seconds after
        // the final press.
        TenkeyCheck();
    }

    //------------------ 2個目 ------------------
    public void OnBtn01() {
        // Same lock, advance and delayed check as dial 0, applied to btns[1] and tex01.
        btns[1].GetComponent<Collider>().enabled = false;
        btns[1].PlayForward();

        tex01[cnt01].SetActive(false);
        cnt01++;
        if (cnt01 >= tex01.Count) {
            cnt01 = 0;
        }
        tex01[cnt01].SetActive(true);

        StartCoroutine(IBtn01After());
    }

    IEnumerator IBtn01After() {
        yield return new WaitForSeconds(0.2f);
        btns[1].PlayReverse();

        yield return new WaitForSeconds(0.2f);
        btns[1].GetComponent<Collider>().enabled = true;

        TenkeyCheck();
    }

    //------------------ 3個目 ------------------
    public void OnBtn02() {
        // Same sequence for dial 2, using btns[2] and tex02.
        btns[2].GetComponent<Collider>().enabled = false;
        btns[2].PlayForward();

        tex02[cnt02].SetActive(false);
        cnt02++;
        if (cnt02 >= tex02.Count) {
            cnt02 = 0;
        }
        tex02[cnt02].SetActive(true);

        StartCoroutine(IBtn02After());
    }

    IEnumerator IBtn02After() {
        yield return new WaitForSeconds(0.2f);
        btns[2].PlayReverse();

        yield return new WaitForSeconds(0.2f);
        btns[2].GetComponent<Collider>().enabled = true;

        TenkeyCheck();
    }

    //------------------ 4個目 ------------------
    public void OnBtn03() {
        // Same sequence for dial 3, using btns[3] and tex03.
        btns[3].GetComponent<Collider>().enabled = false;
        btns[3].PlayForward();

        tex03[cnt03].SetActive(false);
        cnt03++;
        if (cnt03 >= tex03.Count) {
            cnt03 = 0;
        }
        tex03[cnt03].SetActive(true);

        StartCoroutine(IBtn03After());
    }

    IEnumerator IBtn03After() {
        yield return new WaitForSeconds(0.2f);
        btns[3].PlayReverse();

        yield return new WaitForSeconds(0.2f);
        btns[3].GetComponent<Collider>().enabled = true;

        TenkeyCheck();
    }
    //------------------ 5個目 ------------------
    public void OnBtn04() {
        // Same sequence for dial 4, using btns[4] and tex04.
        btns[4].GetComponent<Collider>().enabled = false;
        btns[4].PlayForward();

        tex04[cnt04].SetActive(false);
        cnt04++;
        if (cnt04 >= tex04.Count) {
            cnt04 = 0;
        }
        tex04[cnt04].SetActive(true);

        StartCoroutine(IBtn04After());
    }

    IEnumerator IBtn04After() {
        yield return new WaitForSeconds(0.2f);
        btns[4].PlayReverse();

        yield return new WaitForSeconds(0.2f);
        btns[4].GetComponent<Collider>().enabled = true;

        TenkeyCheck();
    }

    void TenkeyCheck() {
        // This runs after every press, so the lock opens as soon as the last dial reaches its
        // value. With 10 images per dial, dial 0 needs 5 presses from the start and dials 3 and 4
        // need 8 each.
        if (cnt00 == 5 && cnt01 == 1 && cnt02 == 4 && cnt03 == 8 && cnt04 == 8) {
            mana.OnTenkeyAfter();
        }
    }
}
