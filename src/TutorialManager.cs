/*
 * Runs the tutorial as a chain of masked steps. Start fades in, stores the box angle and shows the
 * first label and mask. Each OnTutorialNN handler hides its mask and enables the next control.
 * Timed coroutines then show the next mask, switching its collider on only after a delay. Three
 * seconds after the first stick use, a lid tap, a mission tap and the floor clear move the flow
 * on. The clear button then plays two pages, stores "first_play" as "no" and loads "Stage01".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialManager : GameManager
{
    public GameObject tutorial;
    public GameObject box;
    public GameObject joystick;
    public GameObject clearbtn;
    public List<GameObject> clearpage = new List<GameObject>();
    public List<GameObject> masks = new List<GameObject>();
    public List<GameObject> labels = new List<GameObject>();
    public GameObject mission;
    public GameObject arrow;
    public GameObject ball;
    public TweenRotation lid;
    public UI_Fade fade;
    public EventManager event_mana;

    private bool isstick;     //ジョイスティック動かしたか
    private bool tuto02;      //チュートリアル２終了か
    private float movetime;   //移動させている時間
    private Vector3 boxpos; //アングルを初期位置に戻すやつ

    /// <summary>
    /// Only the fade and event helpers are initialised here, before Start's fade-in uses events.
    /// </summary>
    private void Awake()
    {
        ui.fade.Init();
        events.Init();
    }

    /// <summary>
    /// Start does not run base.Start. The box angle is read after the fade so that TutorialNext can
    /// restore it later.
    /// </summary>
    protected override IEnumerator Start()
    {
        yield return new WaitForSeconds(2f);
        yield return StartCoroutine(events.MainFadeIn(1.5f));
        boxpos = box.transform.localEulerAngles;
        yield return new WaitForSeconds(1f);
        StartCoroutine(TutorialStart());
    }

    protected override void StageUpdate()
    {
        // Once OnJoyStick sets isstick, time accumulates every frame whether or not the stick
        // keeps moving. At 3 seconds both flags flip, so TutorialNext starts only once.
        if (tuto02 == true || isstick == false) return;
        movetime += Time.deltaTime;
        if (movetime < 3f) return;
        isstick = false;
        tuto02 = true;
        StartCoroutine(TutorialNext());
    }

    IEnumerator TutorialStart()
    {
        labels[0].SetActive(true);
        yield return new WaitForSeconds(3f);
        labels[0].GetComponent<TweenAlpha>().PlayReverse();
        yield return new WaitForSeconds(1.5f);
        labels[0].SetActive(false);
        masks[0].SetActive(true);
        yield return new WaitForSeconds(1.5f);
        // The mask's collider comes on 1.5 seconds after the mask appears; tapping it leads to
        // OnTutorial01, which hides it again.
        masks[0].GetComponent<Collider2D>().enabled = true;
    }

    IEnumerator TutorialNext()
    {
        // The stick is reset and its collider disabled, and the box returns to the saved angle,
        // before the second mask is shown.
        joystick.GetComponent<JoyStick>().StickReset();
        joystick.GetComponent<Collider2D>().enabled = false;
        box.transform.localEulerAngles = boxpos;
        tutorial.SetActive(true);
        yield return new WaitForSeconds(1f);
        masks[1].SetActive(true);
        yield return new WaitForSeconds(1.5f);
        masks[1].GetComponent<Collider2D>().enabled = true;
    }

    IEnumerator TutorialLast()
    {
        yield return new WaitForSeconds(1.5f);
        tutorial.SetActive(true);
        yield return new WaitForSeconds(1f);
        masks[2].SetActive(true);
        yield return new WaitForSeconds(1.5f);
        masks[2].GetComponent<Collider2D>().enabled = true;
    }

    /// <summary>
    /// The steps pair up as mask 0 to the joystick, mask 1 to the lid, mask 2 to the arrow, and
    /// mask 3 to ball physics, the mission and the joystick, so masks needs at least four entries.
    /// </summary>
    public void OnTutorial01()
    {
        masks[0].SetActive(false);
        tutorial.SetActive(false);
        joystick.GetComponent<Collider2D>().enabled = true;
    }

    public void OnTutorial02()
    {
        masks[1].SetActive(false);
        tutorial.SetActive(false);
        lid.GetComponent<Collider>().enabled = true;
    }

    public void OnTutorial03()
    {
        masks[2].SetActive(false);
        tutorial.SetActive(false);
        arrow.GetComponent<Collider2D>().enabled = true;
    }

    public void OnTutorial04()
    {
        masks[3].SetActive(false);
        tutorial.SetActive(false);
        ball.GetComponent<Rigidbody>().isKinematic = false;
        mission.GetComponent<Collider2D>().enabled = true;
        joystick.GetComponent<Collider2D>().enabled = true;
    }

    public void OnJoyStick()
    {
        isstick = true;
    }

    public void OnObjectLid()
    {
        // Disabling the lid collider first means a repeated tap cannot replay the tween or start
        // TutorialLast twice.
        lid.GetComponent<Collider>().enabled = false;
        lid.PlayForward();
        StartCoroutine(TutorialLast());
    }

    public void OnMission()
    {
        StartCoroutine(TutorialLast01());
    }

    IEnumerator TutorialLast01()
    {
        // The mission collider goes off before any waiting, so one tap starts this step only once.
        mission.GetComponent<Collider2D>().enabled = false;
        yield return new WaitForSeconds(1.5f);
        tutorial.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        masks[3].SetActive(true);
        yield return new WaitForSeconds(1.5f);
        masks[3].GetComponent<Collider2D>().enabled = true;
    }

    public void OnClearFloor()
    {
        StartCoroutine(IClearEvent());
    }

    private IEnumerator IClearEvent()
    {
        yield return new WaitForSeconds(0.5f);
        OnClear(0);
    }

    public void OnClearBtn()
    {
        // The clear button is disabled first in the same way, so the finish sequence starts once.
        clearbtn.GetComponent<Collider2D>().enabled = false;
        clearbtn.GetComponent<TweenScale>().PlayReverse();
        clearpage[0].SetActive(true);
        StartCoroutine(ITutorial_Finish());
    }

    IEnumerator ITutorial_Finish()
    {
        // The timeline is 3 s, fade page one, 2 s, swap to page two, 5 s, fade, then 2 s: about 12
        // s before the flag is stored and Stage01 is loaded.
        yield return new WaitForSeconds(3f);
        clearpage[0].GetComponent<TweenAlpha>().PlayReverse();
        yield return new WaitForSeconds(2f);
        clearpage[0].SetActive(false);
        clearpage[1].SetActive(true);
        yield return new WaitForSeconds(5f);
        clearpage[1].GetComponent<TweenAlpha>().PlayReverse();
        yield return new WaitForSeconds(2f);
        PlayerPrefs.SetString("first_play", "no");
        StartCoroutine(event_mana.SceneMove("Stage01"));
    }
}
