using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the scenes as Unity's loader would: objects with their components, fields set, then activated.
/// </summary>
public static class Scenes
{
	// The boot scene: settings download, ad singletons, fader, audio and the server check.
	public static void Boot()
	{
		var xml = Host.Create("LoadXml", null, typeof(XML.LoadXml));
		var inter = Host.Create("GameInterstatial", null, typeof(GameInterstatial));
		// SetField finds the member by name through reflection, so a private field takes the value
		// too; a wrong name throws ArgumentException.
		Host.SetField(inter.GetComponent<GameInterstatial>(), "setting", new AdSetting());
		Obj("NendAdInterstitial", inter, true, typeof(NendUnityPlugin.AD.NendAdInterstitial));
		var banner = Host.Create("GameBanner", null, typeof(GameBanner));
		var fade = Host.Create("FadeManager", null, typeof(FadeManager), typeof(SpriteRenderer));
		fade.GetComponent<FadeManager>().curtain = fade.GetComponent<SpriteRenderer>();
		var audio = Host.Create("AudioController", null, typeof(AudioController));
		var check = Host.Create("ServerCheck", null, typeof(ServerCheck));
		// Activation waits until everything is wired; the array fixes the order in which these
		// roots are activated.
		foreach (var go in new[] { xml, inter, banner, fade, audio, check }) go.SetActive(true);
	}

	// The title scene's objects that TitleManager and its managers read.
	public static TitleManager Title()
	{
		var root = Host.Create("TitleManager", null, typeof(TitleManager), typeof(EventManager), typeof(UIManager), typeof(ScreenManager), typeof(PointManager));
		var t = root.GetComponent<TitleManager>();
		t.ui = root.GetComponent<UIManager>();
		t.screen = root.GetComponent<ScreenManager>();
		// One EventManager is shared by all three references.
		t.events = t.event_mana = t.ui.event_mana = root.GetComponent<EventManager>();
		t.point = root.GetComponent<PointManager>();
		t.point.point_label = Obj("Point", root, true, typeof(UILabel)).GetComponent<UILabel>();
		t.ui.fade = Obj("UI_Fade", root, true, typeof(UI_Fade)).GetComponent<UI_Fade>();
		t.ui.fade.obj = Obj("Fade", root, false, typeof(ImageFade), typeof(UISprite), typeof(Collider2D));
		Stop(t.ui.fade.obj.GetComponent<TweenColor>());
		t.screen.screen_set = new List<GameObject> { Obj("Screen_00", root, true) };
		t.screen.blocker = Obj("Blocker", root, false);
		t.actpackage = Obj("ActPackage", root, true, typeof(ActPackage)).GetComponent<ActPackage>();
		t.adbanner = Obj("AdEscapeBaner", root, true, typeof(AdEscapeBaner)).GetComponent<AdEscapeBaner>();
		// Creates Lock1 to Lock35 in order, so locks[k] holds Lock(k+1).
		for (int i = 1; i <= 35; i++) t.locks.Add(Obj("Lock" + i, root, true));
		t.stagecnt = Obj("StageCount", root, true, typeof(UILabel)).GetComponent<UILabel>();
		t.animas.Add(Obj("Anima01", root, false));
		t.animas.Add(Obj("Anima02", root, true, typeof(Animator)));
		t.push_blocker = Obj("PushBlocker", root, false);
		t.setting_body = Obj("Setting", root, false);
		// Disabled so the tween does not run until something plays it; when played it scales from
		// zero over 0.5 s.
		t.setting_base = Stop(Obj("SettingBase", t.setting_body, true, typeof(TweenScale)).GetComponent<TweenScale>());
		t.setting_base.from = Vector3.zero;
		t.setting_base.duration = 0.5f;
		t.setting_col = Obj("SettingCol", t.setting_body, true, typeof(Collider2D)).GetComponent<Collider2D>();
		t.setting_col.enabled = false;
		t.bgm_volume_slider = Obj("BGMSlider", t.setting_body, true, typeof(UISlider)).GetComponent<UISlider>();
		t.se_volume_slider = Obj("SESlider", t.setting_body, true, typeof(UISlider)).GetComponent<UISlider>();
		t.model = Obj("Model", root, true);
		t.title_obj = Obj("TitleObj", root, true, typeof(TweenPosition), typeof(TweenAlpha), typeof(UIWidget));
		t.select_obj = Obj("SelectObj", root, true, typeof(TweenAlpha), typeof(UIWidget));
		foreach (var tw in new UITweener[] { t.title_obj.GetComponent<TweenPosition>(), t.title_obj.GetComponent<TweenAlpha>(), t.select_obj.GetComponent<TweenAlpha>() }) Stop(tw);
		root.SetActive(true);
		return t;
	}

	/// <summary>
	/// Creates the child under parent with the given components; under a parent that is still
	/// inactive, active set to true only marks the child to wake with that parent.
	/// </summary>
	static GameObject Obj(string name, GameObject parent, bool active, params Type[] types)
	{
		var go = Host.Create(name, parent, types);
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Disables the tween so its Update does not advance it until something plays it, and returns
	/// it for chaining.
	/// </summary>
	static T Stop<T>(T tween) where T : UITweener
	{
		tween.enabled = false;
		return tween;
	}
}
