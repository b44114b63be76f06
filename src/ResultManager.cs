/*
 * Runs the result screen: Start initialises the inherited fade and event helpers, asks AdManager,
 * if one exists, to hide two banners and a rectangle, then plays the result tween after two
 * seconds; OnBtnTitle moves to Title.
 */
using UnityEngine;
using System.Collections;

public class ResultManager : GameManager
{
    public UI_Fade fade;
    public GameObject result_obj;
    public EventManager event_mana;
    public TweenAlpha result;
    
    private void Start()
    {
        ui.fade.Init();
        events.Init();
    
        if (AdManager.Instance != null)
        {
            AdManager.Instance.BannerHide("上段バナー");
            AdManager.Instance.BannerHide("下段バナー");
            AdManager.Instance.RectangleHide("レクタングル");
        }
        
        StartCoroutine(IFadeAfter());
    }
    private IEnumerator IFadeAfter()
    {
        yield return new WaitForSeconds(2.0f);
        result.PlayForward();
    }

    public void OnBtnTitle()
    {
        StartCoroutine(event_mana.SceneMove("Title"));
    }
}
