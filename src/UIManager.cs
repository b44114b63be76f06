/*
 * Holds references to the UI parts that other managers use. InitUI runs their setup. The back and
 * next buttons hide the banner and rectangle ads, then hand off to EventManager.SceneMove.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIManager : MonoBehaviour
{
	public UI_Toolbar tool;
	public UI_Menu menu;
	public UI_Joint joint;
	public UI_Clear clear;
	public UI_Text text;
	public UI_Character chara;
	public UI_Fade fade;
	public UI_Question question;

	private TextEvent text_event;
	public EventManager event_mana;

	//この初期化処理はゲーム開始後動作する物のみをまとめる
	public void InitUI()
	{
		// The fade, toolbar, menu and the clear screen's joint are initialised only in stage scenes.
		if(GameManager.stage_num != -1)
		{
		fade.Init();
		tool.Init();
		menu.Init();
		joint.Init();
		}
	}

	#region UI用メソッド

	public void OnBackButton()
	{
		//AdMobのBannerを隠す処理
		if(Singleton<AdManager>.Instance != null) {
			Singleton<AdManager>.Instance.BannerHide("上段バナー");
			Singleton<AdManager>.Instance.BannerHide("下段バナー");
			Singleton<AdManager>.Instance.RectangleHide(string.Empty);
		}

		// The coroutine runs on this component, fading out for 2 seconds before loading Title.
		StartCoroutine(event_mana.SceneMove("Title"));	
	}

	public void OnNextButton()
		{
			//AdMobのBannerを隠す処理
			if(Singleton<AdManager>.Instance != null) {
				Singleton<AdManager>.Instance.BannerHide("上段バナー");
				Singleton<AdManager>.Instance.BannerHide("下段バナー");
				Singleton<AdManager>.Instance.RectangleHide(string.Empty);
			}

			// "Next" loads the stage numbered one above GameManager.stage_num.
			StartCoroutine(event_mana.SceneMove("Next"));
		}

	#endregion
}
