/*
 * Runs whole-screen flows. Each test resets Host, builds a stage scene through StageScene.Build
 * with the manager under test and extra objects, and then advances scene time with Host.Run or
 * frames with Host.Step. It checks which objects and colliders are on, what PlayerPrefs holds and
 * which scene is active. Times are cumulative: each Run moves the clock on from where the last one
 * stopped, and checks sit just before and just after an expected switch.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ScreenTests
{
	public ScreenTests() { Host.Reset(); }

	static Collider2D Col(GameObject go) { return go.GetComponent<Collider2D>(); }

	static string Scene() { return SceneManager.GetActiveScene().name; }

	// The tutorial scene: the stage scene plus the tutorial's masks, label, stick, lid, ball and clear pages.
	static TutorialManager Tutorial()
	{
		// The build wires the tutorial pieces into TutorialManager and turns off every step's
		// collider as well as the masks, label and pages, so each step can be seen to open. The
		// ball stays kinematic, and its TutorialBall Enter_Event calls OnClearFloor.
		Type col = typeof(Collider2D), ta = typeof(TweenAlpha);
		return (TutorialManager)StageScene.Build("Tutorial", typeof(TutorialManager), s => {
			TutorialManager t = (TutorialManager)s.Manager;
			t.event_mana = s.Events;
			t.fade = s.Ui.fade;
			t.tutorial = s.Obj("Tutorial");
			t.box = s.Obj("Box");
			// The box starts tilted 10° about x, and the joystick step must put it back to exactly
			// this.
			t.box.transform.localEulerAngles = new Vector3(10f, 0f, 0f);
			JoyStick js = s.Add<JoyStick>("JoyStick", null, typeof(UI2DSprite), col);
			js.stickbase_sprite = js.gameObject;
			js.stick_sprite = s.Obj("Stick", js.gameObject);
			t.joystick = js.gameObject;
			t.clearbtn = s.Obj("ClearBtn", null, col, typeof(TweenScale));
			t.mission = s.Obj("Mission", null, col);
			t.arrow = s.Obj("Arrow", null, col);
			t.ball = s.Obj("Ball", null, typeof(SphereCollider), typeof(Rigidbody), typeof(TutorialBall));
			t.ball.GetComponent<Rigidbody>().isKinematic = true;
			Host.SetField(t.ball.GetComponent<TutorialBall>(), "Enter_Event", StageScene.Ev(t.OnClearFloor));
			t.lid = s.Add<TweenRotation>("Lid", null, typeof(Collider));
			t.lid.GetComponent<Collider>().enabled = false;
			for (int i = 0; i < 4; i++) t.masks.Add(s.Obj("Mask" + i, null, false, col));
			t.labels.Add(s.Obj("Label0", null, false, typeof(UILabel), ta));
			for (int i = 0; i < 2; i++) t.clearpage.Add(s.Obj("ClearPage" + i, null, false, typeof(UI2DSprite), ta));
			foreach (GameObject go in new[] { t.masks[0], t.masks[1], t.masks[2], t.masks[3], t.joystick, t.mission, t.arrow })
				Col(go).enabled = false;
		}).Manager;
	}

	// J6: the label, then mask 0 with its collider; each handler opens the next step.
	[Fact]
	public void Tutorial_StepsOpenInTurn()
	{
		TutorialManager t = Tutorial();
		// Cumulative trace: the label shows by 4.7 s, gives way to mask 0 by 9.2 s, and the mask's
		// collider comes on by 10.7 s.
		Host.Run(4.7f);
		Assert.True(t.labels[0].activeSelf);
		Assert.False(t.masks[0].activeSelf);
		Host.Run(4.5f);
		Assert.False(t.labels[0].activeSelf);
		Assert.True(t.masks[0].activeSelf);
		Assert.False(Col(t.masks[0]).enabled);
		Host.Run(1.5f);
		Assert.True(Col(t.masks[0]).enabled);

		t.OnTutorial01();
		Assert.False(t.masks[0].activeSelf || t.tutorial.activeSelf);
		Assert.True(Col(t.joystick).enabled);
		// The box is tilted away so that the later check proves the joystick step resets it to
		// (10, 0, 0). The tutorial panel stays hidden at 2.9 s and returns by 3.1 s.
		t.box.transform.localEulerAngles = new Vector3(0f, 0f, 40f);
		t.OnJoyStick();
		Host.Run(2.9f);
		Assert.False(t.tutorial.activeSelf);
		Host.Run(0.2f);
		Assert.True(t.tutorial.activeSelf);
		Assert.False(Col(t.joystick).enabled);
		Assert.Equal(new Vector3(10f, 0f, 0f), t.box.transform.localEulerAngles);
		Host.Run(2.6f);
		Assert.True(t.masks[1].activeSelf && Col(t.masks[1]).enabled);

		t.OnTutorial02();
		Assert.False(t.masks[1].activeSelf);
		Assert.True(t.lid.GetComponent<Collider>().enabled);
		t.OnObjectLid();
		Assert.False(t.lid.GetComponent<Collider>().enabled);
		Assert.True(t.lid.enabled);
		Host.Run(4.1f);
		Assert.True(t.masks[2].activeSelf && Col(t.masks[2]).enabled);

		t.OnTutorial03();
		Assert.True(Col(t.arrow).enabled);
		// The mission collider is switched on by hand before OnMission, which must turn it off
		// again by 3.6 s.
		Col(t.mission).enabled = true;
		t.OnMission();
		Host.Run(3.6f);
		Assert.True(t.masks[3].activeSelf && Col(t.masks[3]).enabled);
		Assert.False(Col(t.mission).enabled);

		t.OnTutorial04();
		Assert.False(t.ball.GetComponent<Rigidbody>().isKinematic);
		Assert.True(Col(t.mission).enabled && Col(t.joystick).enabled);
	}

	// J6: only "ClearFloor" clears (no points, no StageClear0); the clear button plays the pages, then Stage01.
	[Fact]
	public void Tutorial_ClearFloorAndClearButton()
	{
		TutorialManager t = Tutorial();
		Host.Step();
		// A plain "Floor" contact must not clear. Only "ClearFloor" enables the clear screen's
		// collider and removes the ball, and neither the points nor StageClear0 is saved.
		t.ball.SendMessage("OnCollisionEnter", new Collision(new GameObject("Floor").transform));
		Host.Run(1f);
		Assert.False(Col(t.ui.clear.obj).enabled);
		t.ball.SendMessage("OnCollisionEnter", new Collision(new GameObject("ClearFloor").transform));
		Host.Run(0.6f);
		Assert.True(Col(t.ui.clear.obj).enabled);
		Assert.True(t.ball == null);
		Assert.False(PlayerPrefs.HasKey("Point") || PlayerPrefs.HasKey("StageClear0"));

		// Counted from the button press: page 1 replaces page 0 by 5.1 s, and first_play is
		// written as "no" between 11.9 and 12.2 s. Stage01 loads between 12.2 and 14.2 s.
		t.OnClearBtn();
		Assert.False(Col(t.clearbtn).enabled);
		Assert.True(t.clearpage[0].activeSelf);
		Host.Run(5.1f);
		Assert.True(t.clearpage[1].activeSelf && !t.clearpage[0].activeSelf);
		Host.Run(6.8f);
		Assert.False(PlayerPrefs.HasKey("first_play"));
		Host.Run(0.3f);
		Assert.Equal("no", PlayerPrefs.GetString("first_play"));
		Assert.Equal("Tutorial", Scene());
		Host.Run(2f);
		Assert.Equal("Stage01", Scene());
	}

	// J7: banners and rectangle hidden, the result tween after 2 s, the title button loads "Title".
	[Fact]
	public void Result_HidesAdsPlaysResultThenTitle()
	{
		ResultManager r = null;
		StageScene s = StageScene.Build("Result", typeof(ResultManager), sc => {
			r = (ResultManager)sc.Manager;
			r.result = sc.Add<TweenAlpha>("Result", null, typeof(UI2DSprite));
			r.event_mana = sc.Events;
			// The two banners and the rectangle are shown during setup so that the test can see
			// the result manager hide them all within its first frame.
			sc.Banner.BannerShow("上段バナー");
			sc.Banner.BannerShow("下段バナー");
			sc.Banner.RectangleShow("");
		});
		Host.Step();
		Assert.Empty(s.Banner.Shown);
		// The result tween starts between 1.9 and 2.1 s, and the title button likewise loads
		// "Title" between 1.9 and 2.1 s after the press.
		Host.Run(1.9f);
		Assert.False(r.result.enabled);
		Host.Run(0.2f);
		Assert.True(r.result.enabled);
		r.OnBtnTitle();
		Host.Run(1.9f);
		Assert.Equal("Result", Scene());
		Host.Run(0.2f);
		Assert.Equal("Title", Scene());
	}
}
