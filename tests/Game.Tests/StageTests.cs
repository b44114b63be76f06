/*
 * Checks the behaviour every stage shares by building a StageScene around GameManager and driving
 * it with simulated time. Host.Step advances whole frames and Host.Run advances seconds, so a pair
 * of Run calls around an assertion pins an event between two times. Each test runs after
 * Host.Reset from the constructor, and it seeds PlayerPrefs before Build when start-up reads them.
 * Build also records the name of each later scene load, which the navigation tests compare with
 * the expected scene. Screens, dialogs, close-ups, items, hints and the clear sequence are reached
 * through the scene's Ui, Btn, Events, Item, Hint and Manager members.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StageTests
{
	/// <summary>
	/// Banner names the start-up sequence is expected to show, top first.
	/// </summary>
	const string Top = "上段バナー", Bottom = "下段バナー";
	/// <summary>
	/// Name of the most recent scene reported by SceneManager.sceneLoaded; it stays null until a
	/// load happens after Build.
	/// </summary>
	string loaded;

	public StageTests() { Host.Reset(); }

	/// <summary>
	/// Defaults to Stage07, so GameManager.stage_num reads 7; setup is handed to StageScene.Build
	/// so a test can add its own objects to the scene being built.
	/// </summary>
	StageScene Build(string scene = "Stage07", Action<StageScene> setup = null)
	{
		StageScene s = StageScene.Build(scene, typeof(GameManager), setup);
		// The handler is added on every call and not removed here, so a test that builds several
		// scenes has several handlers, all writing the same field.
		SceneManager.sceneLoaded += (sc, mode) => loaded = sc.name;
		return s;
	}

	/// <summary>
	/// A UI element counts as accepting touches when its Collider2D is enabled; without one,
	/// GetComponent returns null and the call throws.
	/// </summary>
	static bool On(GameObject go) { return go.GetComponent<Collider2D>().enabled; }

	/// <summary>
	/// A UITweener runs while its component is enabled, so this reads whether the tween of type T
	/// is playing.
	/// </summary>
	static bool Playing<T>(GameObject go) where T : UITweener { return go.GetComponent<T>().enabled; }

	static Vector3 Pos(GameObject go) { return go.transform.position; }

	/// <summary>
	/// Builds one text page; tags are read in pairs of target and tag code, so an odd count indexes
	/// past the end and throws.
	/// </summary>
	static TextParameter Page(SelectCharacter c, SelectSituation s, string text, params string[] tags)
	{
		TextParameter p = new TextParameter { character = c, situation = s, text = text };
		for (int i = 0; i < tags.Length; i += 2) p.tags.Add(new TextTag { target = tags[i], tag_code = tags[i + 1] });
		return p;
	}

	[Fact]
	public void J8_StageStartSetsUpThenFadesInAndOpensTheQuestion()
	{
		// The saved tool bar offsets and the point balance must exist before Build, because
		// start-up reads them.
		PlayerPrefs.SetInt("tool_top", 50);
		PlayerPrefs.SetInt("tool_bottom", 60);
		PlayerPrefs.SetInt("Point", 12);
		AudioController.Music = null;
		StageScene s = Build();
		UI2DSprite top = s.Ui.tool.top.obj.GetComponent<UI2DSprite>(), bottom = s.Ui.tool.bottom.obj.GetComponent<UI2DSprite>();
		Assert.Equal(7, GameManager.stage_num);
		// With offsets 50 and 60, the top bar's upper edge sits 50 in from the top and the bottom
		// bar's lower edge 60 up from the bottom.
		Assert.Equal(new[] { -50, -154, 270, 60 }, new[] { top.topAnchor.absolute, top.bottomAnchor.absolute, bottom.topAnchor.absolute, bottom.bottomAnchor.absolute });
		Assert.True(s.Fade.activeSelf);
		// The stage number is split into a tens label and a units label, so stage 7 shows 0 and 7.
		Assert.Equal("0" + "7", s.Ui.menu.st_num_10.text + s.Ui.menu.st_num_01.text);
		Assert.Equal(Vector3.zero, s.Screens[0].transform.localPosition);
		// The point label, both banners and the background music are checked after the first
		// frame, once start-up has run.
		Host.Step(1);
		Assert.Equal("12", s.Point.point_label.text);
		Assert.Equal(new[] { Top, Bottom }, s.Banner.Shown);
		Assert.Equal("background", AudioController.Music);
		// The input blocker goes up and the fade-in tween starts between 1.9 and 2.1 seconds.
		Host.Run(1.9f);
		Assert.False(s.Blocker.activeSelf);
		Host.Run(0.2f);
		Assert.True(s.Blocker.activeSelf && On(s.Fade) && Playing<TweenColor>(s.Fade));
		// At 3.4 seconds the question panel has not begun to scale; by 3.7 the fade has reached
		// alpha 0 and stopped taking touches, and the question tween has started with the blocker
		// still up.
		Host.Run(1.3f);
		Assert.False(Playing<TweenScale>(s.Question));
		Host.Run(0.3f);
		Assert.Equal(0f, s.Fade.GetComponent<UI2DSprite>().color.a);
		Assert.False(On(s.Fade));
		Assert.True(s.Blocker.activeSelf && Playing<TweenScale>(s.Question));
		// The question reaches full size within 1.1 seconds, and closing it shrinks it back to
		// zero in about the same time and drops the blocker.
		Host.Run(1.1f);
		Assert.Equal(new Vector3(1f, 1f, 1f), s.Question.transform.localScale);
		s.Ui.question.OnCloseEvent();
		Host.Run(1.1f);
		Assert.Equal(Vector3.zero, s.Question.transform.localScale);
		Assert.False(s.Blocker.activeSelf);
	}

	[Fact]
	public void J8_TabletKeepsTheTopBarAndTitleIsNoStage()
	{
		// A 1536 by 2048 screen selects the tablet layout, which reads the bottom offset from its
		// own key.
		Host.SetScreen(1536, 2048, 132);
		PlayerPrefs.SetInt("tool_bottom_ipad", 30);
		StageScene s = Build();
		UI2DSprite top = s.Ui.tool.top.obj.GetComponent<UI2DSprite>(), bottom = s.Ui.tool.bottom.obj.GetComponent<UI2DSprite>();
		// On tablet the top bar sits at 0 and 0, and a bottom offset of 30 gives edges 30 and 510.
		Assert.Equal(new[] { 0, 0, 510, 30 }, new[] { top.topAnchor.absolute, top.bottomAnchor.absolute, bottom.topAnchor.absolute, bottom.bottomAnchor.absolute });
		// Resetting first lets the same test build a second scene; the title scene is not a stage,
		// so stage_num becomes -1.
		Host.Reset();
		Build("Title");
		Assert.Equal(-1, GameManager.stage_num);
	}

	[Fact]
	public void J9_MovesMenusAndBackToTitle()
	{
		StageScene s = Build();
		// Moving right puts screen 1 at the origin and slides screen 0 to x 2000.
		s.Btn.BtnMoveRight();
		Assert.Equal(Vector3.zero, s.Screens[1].transform.localPosition);
		Assert.Equal(new Vector3(2000f, 0f, 0f), s.Screens[0].transform.localPosition);
		// From screen 8 the moves wrap among screens 8, 9 and 10: right goes from 8 to 10 and from
		// 9 to 8, and left goes from 10 to 8 and from 8 to 9, giving the sequence 10, 8, 9, 8.
		s.Events.LocationWarp("Screen_08");
		List<int> seen = new List<int>();
		foreach (Action move in new Action[] { s.Events.LocationMoveRight, s.Events.LocationMoveLeft, s.Events.LocationMoveLeft, s.Events.LocationMoveRight }) {
			move();
			seen.Add(s.Scr.now_staget);
		}
		Assert.Equal(new[] { 10, 8, 9, 8 }, seen);
		Host.Step(1);
		// The menu and the blocker open and close together.
		s.Btn.BtnMenuShow();
		Assert.True(s.Ui.menu.obj.activeSelf && s.Blocker.activeSelf);
		Host.Step(1);
		s.Btn.BtnMenuClose();
		Assert.False(s.Ui.menu.obj.activeSelf || s.Blocker.activeSelf);
		// Going back hides the banners at once, but Title loads only between 1.9 and 2.1 seconds
		// later.
		s.Ui.OnBackButton();
		Assert.Empty(s.Banner.Shown);
		Host.Run(1.9f);
		Assert.Null(loaded);
		Host.Run(0.2f);
		Assert.Equal("Title", loaded);
	}

	[Fact]
	public void J9_NextAndOtherSceneNames()
	{
		// Each case pairs a requested move with the scene that loads: Next goes through the next
		// button to the stage after Stage09, and a stage name is padded to two digits, so Stage5
		// loads Stage05.
		foreach (string[] c in new[] { new[] { "Next", "Stage10" }, new[] { "Select", "StageSelect" }, new[] { "Result", "Result" }, new[] { "Stage5", "Stage05" } }) {
			Host.Reset();
			StageScene s = Build("Stage09");
			if (c[0] == "Next") s.Ui.OnNextButton();
			else s.Events.StartCoroutine(s.Events.SceneMove(c[0]));
			// Every move loads within 2.1 seconds, the same delay as the back button.
			Host.Run(2.1f);
			Assert.Equal(c[1], loaded);
		}
	}

	[Fact]
	public void J10_CloseUpsTypeTextWithTagsAndPortraits()
	{
		GameObject desk = null, drawer = null;
		// Two close-ups share the Desk group; their world positions before any look are kept to
		// check that leaving a look puts them back.
		StageScene s = Build(setup: b => { desk = b.UpShot("Desk", "Desk"); drawer = b.UpShot("Desk", "Drawer"); });
		Vector3 deskSpot = Pos(desk), drawerSpot = Pos(drawer);
		UILabel label = s.Ui.text.text_labels;
		TextEvent te = new TextEvent();
		// The first tag colours "red" inside "a red car", the second puts a wait tag after "wait",
		// and the third, with an empty target, carries the code "open" into text_gimmic.
		te.parameters.Add(Page(SelectCharacter.Jin, SelectSituation.Single_Left, "a red car\nwait here", "red/a red car", "[ff0000]", "wait", "[w0.3]", "", "open"));
		te.parameters.Add(Page(SelectCharacter.Aya, SelectSituation.Multi_Right, "bye"));
		// Showing a look moves its close-up to (0, 0, -1), in front of the scene, and starts
		// typing the first page.
		s.Events.LookShow("Desk", te);
		Assert.Equal(new Vector3(0f, 0f, -1f), Pos(desk));
		// After 2 seconds typing has stopped at the wait tag, with the colour code already wrapped
		// around "red" and closed by [-]; the rest appears within another second.
		Host.Run(2f);
		Assert.Equal("a [ff0000]red[-] car\nwait", label.text);
		Host.Run(1f);
		Assert.Equal("a [ff0000]red[-] car\nwait here", label.text);
		Assert.Equal("open", s.Ui.text.text_gimmic);
		// A Single_Left page shows only the speaker's left portrait.
		UI_Character.Character jin = s.Ui.chara.setting[0], aya = s.Ui.chara.setting[1];
		Assert.True(jin.left.enabled && !jin.right.enabled && !aya.left.enabled);
		// Tapping moves to the next page; a Multi_Right page keeps the earlier speaker shown but
		// dimmed to alpha 0.5, while the new speaker appears on the right at full alpha.
		s.Btn.BtnTap();
		Host.Run(0.5f);
		Assert.Equal("bye", label.text);
		Assert.True(jin.left.enabled && aya.right.enabled);
		Assert.Equal(new[] { 0.5f, 1f }, new[] { jin.left.color.a, aya.right.color.a });
		// Changing the look sends the current close-up back to its own spot, brings Drawer forward
		// and restarts typing from the first character.
		s.Events.LookChange("Drawer", te);
		Assert.Equal(deskSpot, Pos(desk));
		Assert.Equal(new Vector3(0f, 0f, -1f), Pos(drawer));
		Host.Run(0.05f);
		Assert.Equal("a", label.text);
		Host.Run(3f);
		// The optional index starts at that page, so page 1 types "bye".
		s.Events.LookShow("Desk", te, 1);
		Host.Run(0.5f);
		Assert.Equal("bye", label.text);
		// Back returns to the look shown before: Drawer comes forward again, the desk goes home
		// and typing restarts from the first character.
		s.Btn.BtnBack();
		Assert.Equal(new Vector3(0f, 0f, -1f), Pos(drawer));
		Assert.Equal(deskSpot, Pos(desk));
		Host.Run(0.05f);
		Assert.Equal("a", label.text);
		// A second back leaves close-ups altogether, returning the drawer to its spot and hiding
		// both portraits.
		s.Btn.BtnBack();
		Assert.Equal(drawerSpot, Pos(drawer));
		Assert.False(jin.left.enabled || aya.right.enabled);
		Host.Step(1);
		s.Events.LookShow("Desk", te, 1);
		// Close ends the look at once from any depth: the desk goes home, the look history is
		// emptied and no close-up is marked as current.
		s.Btn.BtnClose();
		Assert.Equal(deskSpot, Pos(desk));
		Assert.Empty(s.Events.look_data);
		Assert.Equal("", s.Up.now_up);

		// A wait tag is written with a dot, whatever the device's decimal separator.
		Host.Run(0.5f);
		// German formatting uses a comma as its decimal separator; the culture is restored before
		// the assertion, so a failure cannot leave it changed for later tests.
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		s.Events.LookShow("Desk", te);
		Host.Run(2f);
		CultureInfo.CurrentCulture = culture;
		Assert.Equal("a [ff0000]red[-] car\nwait", label.text);
	}

	[Fact]
	public void J11_ItemBoxGetSelectExamineUse()
	{
		GameObject shot = null;
		StageScene s = Build(setup: b => {
			// Item index 0 is the key and index 1 the coin; examining the key brings forward the
			// close-up named after the key's sprite.
			b.Item.item_setting.data.Add(new ItemData { sprite_name = "item_key", text = "A key." });
			b.Item.item_setting.data.Add(new ItemData { sprite_name = "item_coin", text = "A coin." });
			shot = b.UpShot("Item", "item_key");
		});
		ItemManager it = s.Item;
		// Getting item 1 fills the first free box, slot 0, and selects it, so the state string
		// names item 1 with the suffix _use.
		s.Events.ItemGet(1);
		Assert.Equal("item_coin", it.item_sprite[0].spriteName);
		Assert.True(it.item_sprite[0].enabled && On(it.item_box[0]));
		Assert.Equal("Item1_use", s.Events.ItemState());
		// The "off" argument puts the key in the next free box without taking the selection;
		// box_state maps each box to an item index, with -1 meaning empty.
		s.Events.ItemGet(0, "off");
		Assert.Equal(new[] { 1, 0, -1 }, it.box_state);
		Assert.Equal("Item1_use", it.item_state);
		// Tapping an unselected box selects its item and moves the ItemSelect marker there.
		s.Btn.ItemBtn(it.item_box[1]);
		Assert.Equal("Item0_use", it.item_state);
		Assert.True(it.item_box[1].transform.Find("ItemSelect").gameObject.activeSelf);
		Assert.False(it.item_box[0].transform.Find("ItemSelect").gameObject.activeSelf);
		// Tapping the selected box again opens its close-up at (0, 0, -1) and shows the item's
		// text.
		s.Btn.ItemBtn(it.item_box[1]);
		Assert.Equal("Item0_up", it.item_state);
		Assert.Equal(new Vector3(0f, 0f, -1f), Pos(shot));
		Assert.Equal("A key.", s.Ui.text.text_labels.text);
		// Using the item empties its box, hides the item button sprite and clears the state
		// string.
		s.Events.ItemUse(0);
		Assert.False(it.item_sprite[1].enabled || On(it.item_box[1]) || it.btn_item_sprite.enabled);
		Assert.Equal("", it.item_state);
		// A later get reuses the freed box 1 rather than the empty box 2.
		s.Events.ItemGet(0, "off");
		Assert.Equal(new[] { 1, 0, -1 }, it.box_state);
	}

	[Fact]
	public void J12_HintBuysTheAnswerOncePerStage()
	{
		// With 5 points saved, the hint opens its confirmation dialog.
		PlayerPrefs.SetInt("Point", 5);
		StageScene s = Build();
		Hint h = s.Hint;
		Host.Step(1);
		h.OnHint();
		Assert.True(h.before.activeSelf && Playing<TweenScale>(h.before) && On(h.hintbase));
		// Confirming charges 3 points and updates both PlayerPrefs and the label at once; the
		// answer body appears between 1.1 and 1.3 seconds later.
		h.BeforeOk();
		Assert.Equal(2, PlayerPrefs.GetInt("Point"));
		Assert.Equal("2", s.Point.point_label.text);
		Host.Run(1.1f);
		Assert.False(h.body.activeSelf);
		Host.Run(0.2f);
		Assert.True(h.body.activeSelf && Playing<TweenScale>(h.body));
		Host.Run(1f);
		h.BodyClose();
		Host.Run(1.1f);
		Assert.Equal(Vector3.zero, h.body.transform.localScale);
		Assert.False(On(h.hintbase));
		// A second purchase in the same stage leaves the points at 2, and declining then shrinks
		// the dialog and releases the hint base.
		h.OnHint();
		h.BeforeOk();
		Assert.Equal(2, PlayerPrefs.GetInt("Point"));
		Host.Run(1.1f);
		h.BeforeNo();
		Host.Run(1.1f);
		Assert.Equal(Vector3.zero, h.before.transform.localScale);
		Assert.False(On(h.hintbase));
	}

	[Fact]
	public void J12_NoPointsOpensTheVideoWhichPaysAddPoint()
	{
		AdInterstitial.IsExclusion = false;
		StageScene s = Build(setup: b => {
			AdInterstitial ad = b.Add<AdInterstitial>("AdInterstitial");
			Host.SetField(ad, "setting", new AdSetting());
			b.Obj("Nend", ad.gameObject, typeof(NendUnityPlugin.AD.NendAdInterstitial));
		});
		Hint h = s.Hint;
		Host.Step(1);
		h.OnHint();
		// With no points saved, the hint opens the point0 dialog instead of the confirmation.
		Assert.True(h.point0.activeSelf && Playing<TweenScale>(h.point0) && !h.before.activeSelf);
		Host.Run(1.1f);
		h.Point0Close();
		Host.Run(1.1f);
		Assert.Equal(Vector3.zero, h.point0.transform.localScale);
		Assert.False(On(h.hintbase));
		h.OnHint();
		// Choosing the video closes the dialog and the hint base at once, sets the ad exclusion
		// and logs the video request.
		h.Point0Play();
		Assert.False(h.point0.activeSelf || On(h.hintbase));
		Assert.True(AdInterstitial.IsExclusion);
		Assert.Contains("UnityAds: Show video", Host.Log);
		// One frame later the reward has raised the points to 15 and the exclusion has been
		// lifted.
		Host.Step(1);
		Assert.Equal(15, PlayerPrefs.GetInt("Point"));
		Assert.Equal("15", s.Point.point_label.text);
		Assert.False(AdInterstitial.IsExclusion);
	}

	[Fact]
	public void J13_ClearSavesPaysOnceAndPlaysTheClearScreen()
	{
		StageScene s = Build();
		UI_Clear c = s.Ui.clear;
		Host.Step(1);
		// Clearing stage 7 saves its key, adds 3 points to an empty balance and hides the banners
		// before the clear screen fades in.
		s.Manager.OnClear(7);
		Assert.Equal("Clear", PlayerPrefs.GetString("StageClear7"));
		Assert.Equal(3, PlayerPrefs.GetInt("Point"));
		Assert.Empty(s.Banner.Shown);
		Assert.True(On(c.obj) && Playing<TweenAlpha>(c.obj));
		// The clear button starts growing between 2.1 and 2.3 seconds, shows its label 1.2 seconds
		// later while still ignoring taps, and takes taps after another 1.2.
		Host.Run(2.1f);
		Assert.False(Playing<TweenScale>(c.btn_clear));
		Host.Run(0.2f);
		Assert.True(Playing<TweenScale>(c.btn_clear) && !c.btn_label.enabled);
		Host.Run(1.2f);
		Assert.True(c.btn_label.enabled && !On(c.btn_clear));
		Host.Run(1.2f);
		Assert.True(On(c.btn_clear));
		// Clearing again, or clearing stage 0, pays nothing more, and stage 0 writes no clear key.
		s.Manager.OnClear(7);
		s.Manager.OnClear(0);
		Assert.Equal(3, PlayerPrefs.GetInt("Point"));
		Assert.False(PlayerPrefs.HasKey("StageClear0"));
		// Pressing the clear button shows the joint screen, disables the button and fills in the
		// episode number padded to two digits, the subtitle and the title.
		c.OnClear();
		Assert.True(c.joint.activeSelf && !On(c.btn_clear));
		Assert.Equal(new[] { "Episode : 07", "Subtitle7", "Title7" }, new[] { s.Ui.joint.episode.text, s.Ui.joint.subtitle.text, s.Ui.joint.title.text });
		// The rectangle banner appears between 1.4 and 1.6 seconds after the press.
		Host.Run(1.4f);
		Assert.Empty(s.Banner.Shown);
		Host.Run(0.2f);
		Assert.Equal(new[] { "レクタングル" }, s.Banner.Shown);
	}

	[Fact]
	public void J13_TapThenBackRunPreClearAndClearOnce()
	{
		StageScene s = Build();
		UI_Clear c = s.Ui.clear;
		// Starting from clear_flg 1, a tap and then a back each move the sequence on, ending at 3;
		// actions out of that order are ignored.
		s.Manager.clear_flg = 1;
		// Back before the tap is ignored, so the clear background stays without a working
		// collider.
		s.Events.BackBtnAction();
		Assert.False(On(c.back));
		// The tap fades in the clear background and fades the top tool bar.
		s.Events.TapBtnAction();
		Assert.True(c.obj.activeSelf && Playing<TweenAlpha>(c.back) && Playing<TweenColor>(s.Ui.tool.top.obj));
		Host.Run(1.1f);
		// A second tap does not restart the background tween.
		s.Events.TapBtnAction();
		Assert.False(Playing<TweenAlpha>(c.back));
		// Back now enables the background and fades the bottom bar and the clear button, which
		// takes taps between 2.9 and 3.1 seconds later.
		s.Events.BackBtnAction();
		Assert.True(On(c.back) && Playing<TweenAlpha>(s.Ui.tool.bottom.obj) && Playing<TweenAlpha>(c.btn_clear));
		Host.Run(2.9f);
		Assert.False(On(c.btn_clear));
		Host.Run(0.2f);
		Assert.True(On(c.btn_clear));
		// A further back does not restart the button fade.
		s.Events.BackBtnAction();
		Host.Step(1);
		Assert.False(Playing<TweenAlpha>(c.btn_clear));
		Assert.Equal(3, s.Manager.clear_flg);
	}
}
