/*
 * Acts as the per-scene controller that stage scripts extend through its virtual hooks:
 * StageUpdate, Gimmic, LocationEvent, TapBtnAction, BackBtnAction and StageTalk. Awake derives the
 * stage number from the scene name and records the launch time. In stage scenes, Awake then
 * initialises the event, close-up and item managers and the starting location. Start sets up
 * points, ad banners and music, then fades the scene in. Update turns mouse clicks into 3D and 2D
 * hits for Gimmic. clear_flg drives the clear sequence: once it is 1, a tap moves it to 2, and
 * Back then moves it to 3.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
	public GameObject main_camera;
	public GameObject ui_camera;
	public UIManager ui;
	public ScreenManager screen;

	public int clear_flg { get; set; }
	/// <summary>
	/// Static, so EventManager and PointManager read it without needing a reference. It is -1
	/// outside scenes whose name contains "Stage".
	/// </summary>
	public static int stage_num { get; private set; }
	public UpscreenManager up_screen;
	public ItemManager item;
	public EventManager events;
	public PointManager point;

	protected virtual void Awake()
	{
		if(SceneManager.GetActiveScene().name.Contains("Stage"))
		{
		// Drops the five characters of "Stage", so "Stage04" gives 4.
		stage_num = int.Parse(SceneManager.GetActiveScene().name.Substring(5));
		}else
		{
			stage_num = -1;
		}

		System.DateTime date = System.DateTime.Now;
		// Parts are concatenated with no separators or padding. For example, March 5 gives "35",
		// and 9:05:07 gives "957".
		string _date =  string.Empty + date.Month + date.Day;

		string _time = string.Empty + date.Hour + date.Minute + date.Second;

		PlayerPrefs.SetString("LastDate", _date);
		PlayerPrefs.SetString("LastTime", _time);

		if(stage_num != -1)
		{
		// events.Init runs first because it initialises the UI and screen, which the later steps
		// and LocationWarp rely on.
		events.Init();
		up_screen.InitUpscreen();
		item.InitItem();
		StartLocationSet(stage_num);
		}
	}

	private void OnApplicationPause(bool Pause)
		{
			// Only acts when AdInterstitial.IsAd is set. On resume, it shows an interstitial
			// unless stage_num is 0 and unpauses audio. On pause, it pauses audio.
			if(AdInterstitial.IsAd)
				{
					if(!Pause) {
						if(stage_num != 0)
							{
								Singleton<AdInterstitial>.Instance.FullScreenAdShow();
							}

						if(SingletonMonoBehaviour<AudioController>.Instance != null) {
							AudioController.UnpauseAll(0f);
						}
						} else{
							if(SingletonMonoBehaviour<AudioController>.Instance != null) {
								AudioController.PauseAll(0f);
							}
						}
				}
		}

	protected virtual IEnumerator Start()
	{

		if(stage_num != -1)
		{
			//ポイント関連スタート処理
			point.InitSetting();

			//AdMob処理
			if(Singleton<AdManager>.Instance != null) {
				Singleton<AdManager>.Instance.BannerShow("上段バナー");
				Singleton<AdManager>.Instance.BannerShow("下段バナー");
			}

			//BGM音量を設定して再生
			AudioController.SetCategoryVolume("BGM", 0.5f);
            AudioController.PlayMusic("background");
		}
		// Runs in stage and non-stage scenes alike: a 2-second wait, then a 1.5-second fade-in.
		yield return new WaitForSeconds(2.0f);
		yield return StartCoroutine(events.MainFadeIn(1.5f));
		ui.question.OnStartEvent();
	}

	private void Update()
	{
		//定数を用いない判定なので、マウスでしか動作確認が行えない
		if(Input.GetMouseButtonDown(0))
		{
			// Both tests run on the same click: a 3D ray through Camera.main and a 2D point test
			// at the UI camera's world point. A single click can therefore call Gimmic twice.
			Ray ray_3d = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit_3d;
			if(Physics.Raycast(ray_3d, out hit_3d, Mathf.Infinity))
			{
				//ここに当たった時の処理
				Debug.Log(hit_3d.transform.name);
				Gimmic(hit_3d.transform);
			}

			Camera _ui_camera = ui_camera.GetComponent<Camera>();
			var _wp = _ui_camera.ScreenToWorldPoint(Input.mousePosition);
			Collider2D _touch_2d = Physics2D.OverlapPoint(_wp);

			if(_touch_2d)
			{
				Debug.Log(_touch_2d.transform.name);
				Gimmic(null, _touch_2d.transform);
			}
		}
		StageUpdate();
	}

    protected virtual void StageUpdate() { }

    protected virtual void EventStart() {
    }

    //Gimmic（updateによって使われる）を実行した際にこのメソッド内に登録された処理を実行する
    protected virtual void Gimmic(Transform obj3d = null, Transform obj2d = null)
    {
        // The base version only extracts the hit names. Stage overrides act on them.
        string _name_3d = string.Empty;
        string _name_2d = string.Empty;

        if(obj3d != null)
        {
            _name_3d = obj3d.name;
        }
        if(obj2d != null)
        {
            _name_2d = obj2d.name;
        }
    }

    private void StartLocationSet(int screen_num)
    {
        // The switch has only a default case, so every stage starts on Screen_00 before
        // LocationEvent runs.
        switch(screen_num) {
            default:
                events.LocationWarp("Screen_00");
				break;
        }
        LocationEvent(screen_num);
    }

    protected virtual void LocationEvent(int screen_num)
    {
        switch(screen_num) {
        }
    }

    public virtual void TapBtnAction(string text_gimmic = "")
    {
        // Each step runs once, because the flag is incremented right after the coroutine starts.
        if(clear_flg == 1)
        {
            StartCoroutine(events.PreStageClear());
            clear_flg++;
        }
    }

    public virtual void BackBtnAction()
    {
        if (clear_flg == 2)
        {
            StartCoroutine(events.StageClear());
            clear_flg++;
        }
    }

    public virtual void StageTalk()
    {

    }

	public void OnClear(int num)
		{

			if(num != 0) {
				// The first clear of a stage records "Clear" and awards 3 points. Repeat clears
				// award nothing, and num 0 is never recorded.
				if(PlayerPrefs.GetString("StageClear" + num, "Not") != "Clear") {
					PlayerPrefs.SetString("StageClear" + num, "Clear");
					point.Change(3);
				}
			}

			//AdMob処理（Bannerを隠す）
			if(Singleton<AdManager>.Instance != null) {
				Singleton<AdManager>.Instance.BannerHide("上段バナー");
				Singleton<AdManager>.Instance.BannerHide("下段バナー");
			}

			ui.clear.ClearEventStart();
		}
	public void OnQuestion()
		{
			ui.question.OnStartEvent();
		}

}
