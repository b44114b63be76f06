/*
 * Drives the title screen. On Start it initialises the fade and events, counts cleared stages from
 * PlayerPrefs, hides ads, gives starting points once, restores audio volumes, and then either
 * loads the act package web view or shows the top and bottom banners. Button handlers move to
 * scenes through the event manager, open and close the settings panel, and slide between the title
 * and select views. The volume sliders write to the same PlayerPrefs keys that Start and the
 * settings panel read back. The push blocker stays on from the act package load until OnActClose.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TitleManager : GameManager {

    //変数たち
	//============================
	//処理に入り込むクラスとかの変数
	
	//上段アクトパッケージ
	public ActPackage actpackage;
	//輪切りバナー
	public AdEscapeBaner adbanner;

	//リストに入らなかったやつら
	//アクトドロップ
	public GameObject act_drops;
	//アクトフレーム
	public GameObject act_frame;

	//============================
	//機能させるための変数
	
	//フェードをさせるための変数（アクト用）
	public UI_Fade fade;
	
	//下部ボタンを扱うための変数たち
	//============================
	//ボタンとタイトル、セレクトをタップしたときに作る画像を入れる変数
	public GameObject title_obj;
	public GameObject select_obj;
	//ロゴとかをだんだん出していく用のタイトル枠たちが入る
	public TweenAlpha title_frame;
	//============================

	//タイトル画面セット
	//============================
	//登場アニメーション
	public List<GameObject> animas = new List<GameObject>();
	//落書きが削れて出てくるやつ
	public GameObject title;
	//注意書きのこと
	public GameObject caution;
	//タイトルの後ろにある白枠
	public TweenColor title_mask;
	//フラッシュ画面
	public GameObject fire_effect; 
	//イベント管理クラス
	public EventManager event_mana;
	//============================


	//============================
	//Settingに関わるやつら
	public GameObject setting_body; 
	public TweenScale setting_base;
	public Collider2D setting_col;
	public UISlider bgm_volume_slider;
	public UISlider se_volume_slider;
	public GameObject model;
	//============================

	//============================
	//セレクト画面
	//スクロールを扱うオブジェクト
	public GameObject select_scroll;
	//スクロール時に動かすサイズ
	private Vector2 scroll_offset;
	//============================
	//必須ステージくんたちの変数
	public UILabel stagecnt;
	public List<GameObject> locks = new List<GameObject>();
	private int cnt;
	//============================
	//============================

	//汎用pushblocker
	public GameObject push_blocker;

private void Start () {
		ui.fade.Init();//フェードの初期化
		events.Init();//イベントの初期化
		//クリアしたステージ数の算出と錠前オブジェクトの解除処理
		cnt = 1;
		// Stage keys are 1-based, so locks[0] matches StageClear1. Each cleared stage hides its
		// lock and adds one to cnt, which starts at 1. With two stages cleared, the label reads
		// 3/35.
		for (int i = 0; i < locks.Count; i++){
			if(PlayerPrefs.GetString("StageClear" + (i + 1), "Not") == "Clear"){
				cnt++;
				locks[i].SetActive(false);
			}
		}
		stagecnt.text = cnt.ToString() + "/35";
		//アクトドロップはどうなっているのかな
		bool isCorrectedGeo = actpackage.EnableDisplay();
		Debug.Log(isCorrectedGeo);
		// Ads are hidden only when an AdManager singleton exists. With none, this step and the
		// later banner display are both skipped.
		if(Singleton<AdManager>.Instance != null){
			Singleton<AdManager>.Instance.BannerHide("上段バナー");
			Singleton<AdManager>.Instance.BannerHide("下段バナー");
			Singleton<AdManager>.Instance.RectangleHide("レクタングル");
		}				
		//ゲームを始めたときに内部ポイントの初期化を行う
		point.InitSetting();
		//ゲームを始めたときプレイヤーが持っているポイントを確認して、値が0か未設定場合、初期値の値を入れる処理を行う
		if(PlayerPrefs.GetString("first_pointget", "yes") == "yes"){
			// This runs only on first launch, because first_pointget is set to no afterwards. The
			// balance is reset and then given first_point, or 15 if that key is unset.
			int firstpoint = PlayerPrefs.GetInt("first_point", 15);
			point.Reset();
			point.Change(firstpoint);
			PlayerPrefs.SetString("first_pointget", "no");
		}
		//BGM設定
		AudioController.SetCategoryVolume("BGM", PlayerPrefs.GetFloat("bgm_volume", 1f));
		AudioController.SetCategoryVolume("SE", PlayerPrefs.GetFloat("se_volume", 1f));
		// The sliders are set from the same stored values, so their positions match the volumes
		// just applied. The default of 1 is full volume.
		bgm_volume_slider.value = PlayerPrefs.GetFloat("bgm_volume", 1f);
		se_volume_slider.value  = PlayerPrefs.GetFloat("se_volume", 1f);
		AudioController.PlayMusic("background");

		//登場アニメーションをONにして再生
		animas[0].SetActive(true);
		//アクト情報が取得できていればアクトを読み込み、できていなければバナーを表示する
		if(isCorrectedGeo){
			// The push blocker stays on while the act package loads. OnActClose turns it off.
			push_blocker.SetActive(true);
			actpackage.LoadUniWebView();
		}else{
			if(Singleton<AdManager>.Instance != null){
				Singleton<AdManager>.Instance.BannerShow("上段バナー");
				Singleton<AdManager>.Instance.BannerShow("下段バナー");
			}
		}
	}
	/// <summary>
	/// This starts the Circle02 state on the second animas entry, so the list needs at least two
	/// items.
	/// </summary>
	public void AnimaEnd(){
		//タイトルの挙動のための初期位置を設定
		animas[1].GetComponent<Animator>().Play("Circle02");
    	}

	/// <summary>
	/// The slider callbacks apply the volume at once and store it under the key that Start and the
	/// settings panel read.
	/// </summary>
	public void BtnSlideBGM(float val)	{
		AudioController.SetCategoryVolume("BGM", val);
		PlayerPrefs.SetFloat("bgm_volume", val);
	}
	public void BtnSlideSE(float val)	{
		AudioController.SetCategoryVolume("SE", val);
		PlayerPrefs.SetFloat("se_volume", val);
	}
	//アクトパッケージの再生終了時
	public void OnActClose() {
		// Releases the push blocker turned on in Start, closes and hides the act package, then
		// shows the sliced banner.
		push_blocker.SetActive(false);
		actpackage.Close();
		actpackage.gameObject.SetActive(false);
		//輪切りバナー有効
		adbanner.Show();
	}
	/// <summary>
	/// Goes to Tutorial for as long as first_play reads yes, and to Stage01 otherwise. Nothing in
	/// this class writes that key.
	/// </summary>
	public void OnBtnStart() {
		model.SetActive(false);
		//初回限定ですチュートリアルへ
		if(PlayerPrefs.GetString("first_play", "yes") == "yes") {
			StartCoroutine(event_mana.SceneMove("Tutorial"));
		}else{
			StartCoroutine(event_mana.SceneMove("Stage01"));
		}
	}
	public void OnSelect() {
		StartCoroutine(SlideScreen("select"));
	}
	public void OnTitle() {
		StartCoroutine(SlideScreen("title"));
	}
	public void OnSceneBtn(string scenename) {
		StartCoroutine(event_mana.SceneMove(scenename));
	}

	//============================
	//Setting関連
	//============================
	public void OnSetting() {
		// Opening order: show the panel, enable its collider to block taps, play the scale tween
		// forward, then resync the sliders after 0.6 seconds.
		model.SetActive(false);
		//ブロックしていた部分を有効にする。
		setting_body.SetActive(true);
		setting_col.enabled = true;
		setting_base.PlayForward();
		StartCoroutine(ISettingOpened());
	}
	IEnumerator ISettingOpened(){
		yield return new WaitForSeconds(0.6f);
		bgm_volume_slider.value = PlayerPrefs.GetFloat("bgm_volume", 1f);
		se_volume_slider.value  = PlayerPrefs.GetFloat("se_volume", 1f);
	}
	public void OnSettingClose() {
		setting_base.PlayReverse();
		StartCoroutine(ISettingClosed());
	}
		/// <summary>
		/// After the 0.6-second reverse tween, this disables the collider, hides the panel and
		/// shows the model again.
		/// </summary>
		IEnumerator ISettingClosed(){
		yield return new WaitForSeconds(0.6f);
		setting_col.enabled = false;
		//ブロックしていた部分を戻す
		setting_body.SetActive(false);
		model.SetActive(true);
	}
	//============================
	//スライド関連
	//============================
	public IEnumerator SlideScreen(string target){
		// Fades out the current view, waits 1 second, then moves title_obj 640 units: from x 0 to
		// -640 for select, and from -640 back to 0 for title. Any other target leaves both from
		// and to at zero, so nothing moves and there is no first wait.
		TweenPosition _tween = title_obj.GetComponent<TweenPosition>();
		Vector3 _from = new Vector3(0, 0, 0);
		Vector3 _to = new Vector3(0, 0, 0);
		if (target == "title"){
				_from = new Vector3(-640f, 0, 0);
				_to = new Vector3(0, 0, 0);
				select_obj.GetComponent<TweenAlpha>().PlayForward();
				yield return new WaitForSeconds(1f);
		}else if (target == "select"){
			_from = new Vector3(0, 0, 0);
			_to = new Vector3(-640f, 0, 0);
			title_obj.GetComponent<TweenAlpha>().PlayForward();
			yield return new WaitForSeconds(1f);
		}

		_tween.from = _from;
		_tween.to = _to;
		_tween.ResetToBeginning();
		_tween.PlayForward();
		yield return new WaitForSeconds(1.0f);
		// Rewinding both fades after the slide lets the next slide play them forward again.
		title_obj.GetComponent<TweenAlpha>().ResetToBeginning();
		select_obj.GetComponent<TweenAlpha>().ResetToBeginning();
	}
}
