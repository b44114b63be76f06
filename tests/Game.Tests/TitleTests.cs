using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class TitleTests
{
	public TitleTests()
	{
		Host.Reset();
		AudioController.CategoryVolumes.Clear();
		AudioController.Music = null;
	}

	// The Title scene after boot: the banner singleton kept from the boot scene, then the title's objects, started.
	static TitleManager Title()
	{
		Host.Create("GameBanner", null, typeof(GameBanner)).SetActive(true);
		Host.SetScene("Title");
		var t = Scenes.Title();
		Host.Step();
		return t;
	}

	// The scene a title button loads after the fade-out.
	static string SceneAfter(Action<TitleManager> press)
	{
		var t = Title();
		string loaded = null;
		SceneManager.sceneLoaded += (s, m) => loaded = s.name;
		press(t);
		Host.Run(1.9f);
		Assert.Null(loaded);
		Host.Run(0.2f);
		return loaded;
	}

	// J3: stage counter and locks, first-launch points once, saved volumes, music, banners.
	[Fact]
	public void StartCountsStagesGrantsFirstPointsOnceAndSetsAudio()
	{
		PlayerPrefs.SetFloat("bgm_volume", 0.3f);
		PlayerPrefs.SetFloat("se_volume", 0.6f);
		var t = Title();
		Assert.Equal("1/35", t.stagecnt.text);
		Assert.Equal("15", t.point.point_label.text);
		Assert.Equal(0.3f, AudioController.CategoryVolumes["BGM"]);
		Assert.Equal(0.6f, AudioController.CategoryVolumes["SE"]);
		Assert.Equal(new[] { 0.3f, 0.6f }, new[] { t.bgm_volume_slider.value, t.se_volume_slider.value });
		Assert.Equal("background", AudioController.Music);
		Assert.True(t.animas[0].activeSelf);
		Assert.False(t.push_blocker.activeSelf);
		Assert.True(AdManager.Instance.Shown.SetEquals(new[] { "上段バナー", "下段バナー" }));

		PlayerPrefs.SetString("StageClear1", "Clear");
		PlayerPrefs.SetString("StageClear2", "Clear");
		PlayerPrefs.SetInt("Point", 4);
		SceneManager.LoadScene("Title");
		Host.Step();
		t = Title();
		Assert.Equal("3/35", t.stagecnt.text);
		Assert.Equal(new[] { false, false, true }, t.locks.Take(3).Select(l => l.activeSelf));
		Assert.Equal("4", t.point.point_label.text);
	}

	// J3 and J5: with actbannershow the act package loads behind the push blocker; closing it shows the escape banner.
	[Fact]
	public void ActPackageLoadsBehindBlockerAndCloses()
	{
		PlayerPrefs.SetString("actbannershow", "true");
		var t = Title();
		Assert.True(t.push_blocker.activeSelf);
		Assert.Contains("ActPackage: LoadUniWebView", Host.Log);
		Assert.Empty(AdManager.Instance.Shown);

		t.OnActClose();
		Assert.False(t.push_blocker.activeSelf);
		Assert.False(t.actpackage.gameObject.activeSelf);
		Assert.Contains("AdEscapeBaner: Show", Host.Log);
	}

	// J4: the settings dialog opens, syncs its sliders after 0.6 s, saves both volumes and closes after 0.6 s.
	[Fact]
	public void SettingDialogSavesVolumesAndCloses()
	{
		var t = Title();
		PlayerPrefs.SetFloat("bgm_volume", 0.4f);
		t.OnSetting();
		Assert.True(t.setting_body.activeSelf);
		Assert.True(t.setting_col.enabled);
		Assert.False(t.model.activeSelf);
		Assert.Equal(1f, t.bgm_volume_slider.value);
		Host.Run(0.6f);
		Assert.Equal(0.4f, t.bgm_volume_slider.value);
		Assert.Equal(1f, t.setting_base.transform.localScale.x);

		t.BtnSlideBGM(0.25f);
		t.BtnSlideSE(0.75f);
		Assert.Equal(0.25f, AudioController.CategoryVolumes["BGM"]);
		Assert.Equal(0.75f, AudioController.CategoryVolumes["SE"]);
		Assert.Equal(new[] { 0.25f, 0.75f }, new[] { PlayerPrefs.GetFloat("bgm_volume", 0), PlayerPrefs.GetFloat("se_volume", 0) });

		t.OnSettingClose();
		Host.Run(0.5f);
		Assert.True(t.setting_body.activeSelf);
		Host.Run(0.1f);
		Assert.False(t.setting_body.activeSelf);
		Assert.False(t.setting_col.enabled);
		Assert.True(t.model.activeSelf);
	}

	// J5: Start goes to the tutorial first, then Stage01; stage buttons load two-digit stage names.
	[Fact]
	public void ButtonsLoadScenesAfterFadeOut()
	{
		Assert.Equal("Tutorial", SceneAfter(t => t.OnBtnStart()));
		PlayerPrefs.SetString("first_play", "no");
		Assert.Equal("Stage01", SceneAfter(t => t.OnBtnStart()));
		Assert.Equal("Stage12", SceneAfter(t => t.OnSceneBtn("Stage12")));
		Assert.Equal("Stage03", SceneAfter(t => t.OnSceneBtn("Stage3")));
	}

	// J5: select and title slide the screens.
	[Fact]
	public void SelectAndTitleSlideScreens()
	{
		var t = Title();
		t.OnSelect();
		Host.Run(2.1f);
		Assert.Equal(-640f, t.title_obj.transform.localPosition.x);
		t.OnTitle();
		Host.Run(2.1f);
		Assert.Equal(0f, t.title_obj.transform.localPosition.x);
	}
}
