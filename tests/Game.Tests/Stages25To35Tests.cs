/*
 * Runs stages 25 to 35 from start to finish. Each SNN helper builds the stage scene with its typed
 * manager, wires the manager's fields to new named objects and test events, and steps one frame.
 * The tests then feed in collisions, triggers, tilt, microphone samples, stick touches or direct
 * manager calls, and advance game time through Host. Every clear check follows at least 0.6 s of
 * Host.Run, and the failing-path tests show that the same wait leaves the stage uncleared. Fields
 * s and a carry the built scene and one stage object from the setup lambda into the test body, so
 * Build must run before O or any read of a.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static StageScene;

public class Stages25To35Tests
{
	/// <summary>
	/// Set inside Build's callback before setup runs, because O and Trig build their objects
	/// through it.
	/// </summary>
	StageScene s;
	/// <summary>
	/// S27, S30 and S33 store their ball in a so the test body can reach an object the manager
	/// holds no field for.
	/// </summary>
	GameObject a, b;

	/// <summary>
	/// xUnit makes a new instance for every test, so each test starts from a reset Host.
	/// </summary>
	public Stages25To35Tests() { Host.Reset(); }

	/// <summary>
	/// The collision's other object is a new GameObject with the given name, so only name checks in
	/// the handler decide the outcome.
	/// </summary>
	static void Hit(GameObject at, string name) { at.SendMessage("OnCollisionEnter", new Collision(new GameObject(name).transform)); }

	/// <summary>
	/// Passing "OnTriggerExit" as msg sends the same fresh named collider as a trigger exit
	/// instead.
	/// </summary>
	static void Enter(GameObject at, string name, string msg = "OnTriggerEnter") { at.SendMessage(msg, new GameObject(name).AddComponent<Collider>()); }

	/// <summary>
	/// 128 identical samples, so every sample in the buffer has the given level.
	/// </summary>
	static float[] Mic(float level) { return Enumerable.Repeat(level, 128).ToArray(); }

	T Build<T>(Action<T> setup) where T : GameManager
	{
		// Substring(7) strips the "Manager" prefix, so Manager25 builds scene "Stage25". The scene
		// is stored in s before setup is called, because setup uses O.
		StageScene.Build("Stage" + typeof(T).Name.Substring(7), typeof(T), x => { s = x; setup((T)x.Manager); });
		// Every test starts from a scene that has already run one frame with the wired fields.
		Host.Step(1);
		return (T)s.Manager;
	}

	/// <summary>
	/// Every object is created under the first screen.
	/// </summary>
	GameObject O(string name, params Type[] comps) { return s.Obj(name, s.Screens[0], comps); }

	// A UnityPhysicsTrigger2 on go that passes itself to the handlers, as the scene's persistent listeners do.
	void Trig(GameObject go, Action<UnityPhysicsTrigger2> enter, Action<UnityPhysicsTrigger2> exit, params string[] targets)
	{
		UnityPhysicsTrigger2 t = go.AddComponent<UnityPhysicsTrigger2>();
		// Each target name becomes a new object, so the trigger matches those exact objects.
		Host.SetField(t, "target", targets.Select(n => O(n)).ToList());
		Host.SetField(t, "Enter_Event", Ev(() => enter(t)));
		// With a null exit the Exit_Event field is left unset.
		if (exit != null) Host.SetField(t, "Exit_Event", Ev(() => exit(t)));
	}

	Manager25 S25()
	{
		return Build<Manager25>(m => {
			m.ball = O("Ball", typeof(MeshRenderer));
			// BallCol is a child of Ball and carries both cap events, Enter_Event00 for Cap00 and
			// Enter_Event01 for Cap01.
			m.ballcol = s.Obj("BallCol", m.ball, typeof(SphereCollider), typeof(St29Ball));
			m.cap00 = O("Cap00", typeof(Rigidbody));
			m.cap01 = O("Cap01", typeof(Rigidbody));
			// Both caps start kinematic, so a cap counts as dropped only when its flag turns
			// false.
			m.cap00.GetComponent<Rigidbody>().isKinematic = m.cap01.GetComponent<Rigidbody>().isKinematic = true;
			for (int i = 0; i < 3; i++) m.mats.Add(new Material());
			Host.SetField(m.ballcol.GetComponent<St29Ball>(), "Enter_Event00", Ev(m.OnCap00));
			Host.SetField(m.ballcol.GetComponent<St29Ball>(), "Enter_Event01", Ev(m.OnCap01));
		});
	}

	[Fact]
	public void S25_LargestBallDropsCapAndClears()
	{
		Manager25 m = S25();
		// The sizes cycle through three steps: one call gives 0.75, two give 1 with collider
		// radius 0.08, and three wrap back to 0.5 with radius 0.15 and mats[0], as the next test
		// shows.
		m.OnBall();
		m.OnBall();
		Assert.Equal(new Vector3(1f, 1f, 1f), m.ball.transform.localScale);
		Assert.Equal(0.08f, m.ballcol.GetComponent<SphereCollider>().radius);
		// Only Cap01, hit at the largest size, drops.
		Hit(m.ballcol, "Cap01");
		Assert.False(m.cap01.GetComponent<Rigidbody>().isKinematic);
		Host.Run(0.6f);
		Assert.True(Cleared(25));
	}

	[Fact]
	public void S25_CapAtOtherSizesDoesNothing()
	{
		Manager25 m = S25();
		// Cap00 is hit at the starting size, Cap01 at 0.75 and Cap00 again at 0.5; none of these
		// may release a cap or clear.
		Hit(m.ballcol, "Cap00");
		m.OnBall();
		Assert.Equal(new Vector3(0.75f, 0.75f, 0.75f), m.ball.transform.localScale);
		Hit(m.ballcol, "Cap01");
		m.OnBall();
		m.OnBall();
		Assert.Equal(new Vector3(0.5f, 0.5f, 0.5f), m.ball.transform.localScale);
		Assert.Equal(0.15f, m.ballcol.GetComponent<SphereCollider>().radius);
		Assert.Same(m.mats[0], m.ball.GetComponent<MeshRenderer>().material);
		Hit(m.ballcol, "Cap00");
		Host.Run(0.6f);
		Assert.True(m.cap00.GetComponent<Rigidbody>().isKinematic && m.cap01.GetComponent<Rigidbody>().isKinematic);
		Assert.False(Cleared(25));
	}

	Manager26 S26()
	{
		return Build<Manager26>(m => {
			m.ball = O("Ball", typeof(Rigidbody), typeof(St30Ball));
			m.ball.GetComponent<Rigidbody>().useGravity = false;
			// (0,2,0) is the start position that a miss must restore.
			m.ball.transform.localPosition = new Vector3(0f, 2f, 0f);
			m.plate01 = O("Plate01");
			m.plate02 = O("Plate02");
			// Plate01 starts at 30° and plate02 at zero; MissReset must restore both.
			m.plate01.transform.localEulerAngles = new Vector3(0f, 0f, 30f);
			Host.SetField(m.ball.GetComponent<St30Ball>(), "Enter_Event00", Ev(m.OnGoal));
			Host.SetField(m.ball.GetComponent<St30Ball>(), "Enter_Event01", Ev(m.MissReset));
		});
	}

	[Fact]
	public void S26_EventDropsBallIntoClear()
	{
		Manager26 m = S26();
		m.OnEvent();
		// The drop is delayed: gravity is still off at 1.1 s and on by 1.25 s.
		Host.Run(1.1f);
		Assert.False(m.ball.GetComponent<Rigidbody>().useGravity);
		Host.Run(0.15f);
		Assert.True(m.ball.GetComponent<Rigidbody>().useGravity);
		// A hit named "Clear" reaches Enter_Event00 (OnGoal), while "MissFloor" in the next test
		// reaches MissReset.
		Hit(m.ball, "Clear");
		Host.Run(0.6f);
		Assert.True(Cleared(26));
	}

	[Fact]
	public void S26_MissPutsBallAndPlatesBack()
	{
		Manager26 m = S26();
		m.ball.transform.localPosition = new Vector3(3f, -1f, 0f);
		m.plate01.transform.localEulerAngles = new Vector3(0f, 0f, 80f);
		m.plate02.transform.localEulerAngles = new Vector3(0f, 0f, 45f);
		Hit(m.ball, "MissFloor");
		Host.Run(0.6f);
		Assert.Equal(new Vector3(0f, 2f, 0f), m.ball.transform.localPosition);
		Assert.Equal(new Vector3(0f, 0f, 30f), m.plate01.transform.localEulerAngles);
		Assert.Equal(Vector3.zero, m.plate02.transform.localEulerAngles);
		Assert.False(Cleared(26));
	}

	Manager27 S27()
	{
		return Build<Manager27>(m => {
			a = O("Ball", typeof(St27Ball));
			Host.SetField(a.GetComponent<St27Ball>(), "Enter_Event", Ev(m.OnIceCnt));
		});
	}

	[Fact]
	public void S27_BallOnFloorClears()
	{
		S27();
		Hit(a, "Floor");
		Host.Run(0.6f);
		// A destroyed Unity object converts to false, so this asserts that the ball was destroyed.
		Assert.False(a);
		Assert.True(Cleared(27));
	}

	Manager28 S28()
	{
		return Build<Manager28>(m => {
			m.ball01 = O("Ball01", typeof(MeshRenderer), typeof(Collider), typeof(St36Ball));
			// The false argument creates Ball02 inactive; it appears only after the wall swap.
			m.ball02 = s.Obj("Ball02", s.Screens[0], false, typeof(St36BallAfter));
			m.wall = O("Wall", typeof(Collider));
			m.btn = O("Btn", typeof(TweenPosition));
			m.btn.GetComponent<TweenPosition>().enabled = false;
			Host.SetField(m.ball01.GetComponent<St36Ball>(), "Enter_Event", Ev(m.WallCol));
			Host.SetField(m.ball02.GetComponent<St36BallAfter>(), "Enter_Event", Ev(m.OnGoal));
		});
	}

	[Fact]
	public void S28_WallSwapsBallThenGoalClears()
	{
		Manager28 m = S28();
		m.ball01.SendMessage("OnTriggerEnter", m.wall.GetComponent<Collider>());
		// The swap disables ball01's renderer, collider and script, but the object itself stays
		// active.
		Assert.False(m.ball01.GetComponent<MeshRenderer>().enabled || m.ball01.GetComponent<Collider>().enabled || m.ball01.GetComponent<St36Ball>().enabled);
		Assert.False(m.wall.activeSelf);
		Assert.True(m.ball02.activeSelf);
		Enter(m.ball02, "Goal");
		Assert.True(m.btn.GetComponent<TweenPosition>().enabled);
		Host.Run(0.6f);
		Assert.True(Cleared(28));
	}

	[Fact]
	public void S28_OtherTriggersDoNothing()
	{
		Manager28 m = S28();
		Enter(m.ball01, "Floor");
		Assert.True(m.wall.activeSelf);
		Assert.False(m.ball02.activeSelf);
		// WallCol is called directly so Ball02 is active before testing that "GoalPost" is not
		// taken as the goal.
		m.WallCol();
		Enter(m.ball02, "GoalPost");
		Host.Run(0.6f);
		Assert.False(m.btn.GetComponent<TweenPosition>().enabled);
		Assert.False(Cleared(28));
	}

	Manager29 S29()
	{
		Manager29 m = Build<Manager29>(x => {
			x.ball01 = O("Ball01", typeof(Rigidbody));
			x.ball02 = O("Ball02", typeof(Rigidbody));
			x.ball03 = O("Ball03", typeof(Rigidbody));
			x.ball04 = O("Ball04", typeof(Rigidbody));
			Trig(x.ball01, x.OnBallEnter, x.OnBallExit, "Bucket");
			// Ball01 is the main ball and uses the main handlers; the other three share the dummy
			// handlers.
			foreach (GameObject d in new[] { x.ball02, x.ball03, x.ball04 }) Trig(d, x.OnDummyBallEnter, x.OnDummyBallExit, "Bucket");
		});
		// Lets 4 s of game time pass before any test input.
		Host.Run(4f);
		return m;
	}

	[Fact]
	public void S29_TiltMovesBallsDummiesOutClears()
	{
		Manager29 m = S29();
		// Each ball's velocity becomes three times the tilt: (0.5,-1,0.25) gives (1.5,-3,0.75).
		Host.SetAcceleration(new Vector3(0.5f, -1f, 0.25f));
		Host.Step(1);
		foreach (GameObject g in new[] { m.ball01, m.ball02, m.ball03, m.ball04 })
			Assert.Equal(new Vector3(1.5f, -3f, 0.75f), g.GetComponent<Rigidbody>().velocity);
		// The clear needs every dummy to leave the bucket while Ball01 stays inside.
		foreach (GameObject g in new[] { m.ball02, m.ball03, m.ball04 }) Enter(g, "Bucket", "OnTriggerExit");
		Host.Run(5.5f);
		Assert.True(Cleared(29));
		GameObject btn = s.Ui.clear.btn_clear;
		// Pressing clear disables the clear button's 2D collider within 5 s, so it cannot be
		// pressed twice.
		s.Ui.clear.OnClear();
		Host.Run(5f);
		Assert.False(btn.GetComponent<Collider2D>().enabled);
	}

	[Fact]
	public void S29_DummyInsideOrMainOutKeepsStage()
	{
		Manager29 m = S29();
		foreach (GameObject g in new[] { m.ball02, m.ball03, m.ball04 }) Enter(g, "Bucket", "OnTriggerExit");
		// A dummy that re-enters blocks the clear, and so does the main ball leaving.
		Enter(m.ball03, "Bucket");
		Host.Run(0.6f);
		Assert.False(Cleared(29));
		Enter(m.ball01, "Bucket", "OnTriggerExit");
		Enter(m.ball03, "Bucket", "OnTriggerExit");
		Host.Run(0.6f);
		Assert.False(Cleared(29));
	}

	Manager30 S30()
	{
		return Build<Manager30>(m => {
			m.watch_top = O("WatchTop");
			m.watch_bottom = O("WatchBottom");
			m.watch_pull_top = O("PullTop");
			m.watch_pull_down = O("PullDown");
			m.stick_a = O("StickA");
			m.stick_b = O("StickB");
			// Both watch halves start at 90°, and docking must bring them to zero.
			m.watch_top.transform.localEulerAngles = m.watch_bottom.transform.localEulerAngles = new Vector3(0f, 0f, 90f);
			Trig(m.watch_top, m.OnDocking, null, "DockingTop", "DockingBottom");
			Trig(a = O("Ball"), m.OnBallEnter, null, "polySurface11", "polySurface1");
		});
	}

	[Fact]
	public void S30_DockingInStepsThenSurfaceClears()
	{
		Manager30 m = S30();
		// Docking happens in frame steps: the sticks hide at once, the halves turn to zero on the
		// next frame and PullTop shows, and one frame later both pull parts hide.
		Enter(m.watch_top, "DockingTop");
		Assert.False(m.stick_a.activeSelf || m.stick_b.activeSelf);
		Assert.Equal(new Vector3(0f, 0f, 90f), m.watch_top.transform.localEulerAngles);
		Host.Step(1);
		Assert.Equal(Vector3.zero, m.watch_top.transform.localEulerAngles);
		Assert.Equal(Vector3.zero, m.watch_bottom.transform.localEulerAngles);
		Assert.True(m.watch_pull_top.activeSelf);
		Host.Step(1);
		Assert.False(m.watch_pull_top.activeSelf || m.watch_pull_down.activeSelf);
		// Only "polySurface11" clears; "polySurface1", a prefix of it, must not clear, as the next
		// test shows.
		Enter(a, "polySurface11");
		Host.Run(0.6f);
		Assert.True(Cleared(30));
	}

	[Fact]
	public void S30_OtherPartsNeitherDockNorClear()
	{
		Manager30 m = S30();
		Enter(m.watch_top, "DockingBottom");
		Enter(a, "polySurface1");
		Host.Run(0.6f);
		Assert.True(m.stick_a.activeSelf);
		Assert.Equal(new Vector3(0f, 0f, 90f), m.watch_top.transform.localEulerAngles);
		Assert.False(Cleared(30));
	}

	Manager31 S31()
	{
		return Build<Manager31>(m => {
			m.ball = O("Ball", typeof(Rigidbody));
			m.ball.GetComponent<Rigidbody>().useGravity = false;
			m.ball.transform.localPosition = new Vector3(0f, 2f, 0f);
			m.floor = O("Floor");
			m.bar = O("Bar", typeof(TweenRotation)).GetComponent<TweenRotation>();
		});
	}

	[Fact]
	public void S31_BarHoldsFloorAwayThenEventClears()
	{
		Manager31 m = S31();
		// OnBar hides the floor and stops the bar tween; ReleaseBar restores both.
		m.OnBar();
		Assert.False(m.floor.activeSelf || m.bar.enabled);
		m.ReleaseBar();
		Assert.True(m.floor.activeSelf && m.bar.enabled);
		m.OnIceCnt();
		Host.Run(0.6f);
		Assert.True(Cleared(31));
	}

	[Fact]
	public void S31_ResetBallStopsItAtStart()
	{
		Manager31 m = S31();
		Rigidbody r = m.ball.GetComponent<Rigidbody>();
		m.OnBall();
		Assert.True(r.useGravity);
		m.ball.transform.localPosition = new Vector3(1f, -3f, 0f);
		r.velocity = new Vector3(0f, -4f, 0f);
		// ResetBall must undo OnBall: the start position, zero velocity and gravity off, all
		// within 0.6 s.
		m.ResetBall();
		Host.Run(0.6f);
		Assert.Equal(new Vector3(0f, 2f, 0f), m.ball.transform.localPosition);
		Assert.Equal(Vector3.zero, r.velocity);
		Assert.False(r.useGravity);
		Assert.False(Cleared(31));
	}

	Manager32 S32()
	{
		return Build<Manager32>(m => {
			m.ball_obj = O("Ball", typeof(Rigidbody));
			m.ball_obj.transform.localPosition = new Vector3(0f, 1f, 0f);
			m.rolling_tween = O("Roll", typeof(TweenRotation)).GetComponent<TweenRotation>();
			m.mic = O("Mic", typeof(MicInput)).GetComponent<MicInput>();
			Trig(m.ball_obj, m.OnBallEnter, null, "BallReset", "Goal");
		});
	}

	[Fact]
	public void S32_BlowStartsRollThenGoalClears()
	{
		Manager32 m = S32();
		Host.FeedMicrophone(Mic(0.5f));
		Host.Step(1);
		// A sample level of 0.5 points the roll tween's target to -360° on x.
		Assert.Equal(new Vector3(-360f, 0f, 0f), m.rolling_tween.to);
		Enter(m.ball_obj, "Goal");
		Host.Run(0.6f);
		Assert.True(Cleared(32));
	}

	[Fact]
	public void S32_QuietMicWaitsLoudOnceResetFreezes()
	{
		Manager32 m = S32();
		Host.FeedMicrophone(Mic(-0.2f));
		Host.Step(1);
		Assert.Equal(Vector3.zero, m.rolling_tween.to);
		Host.FeedMicrophone(Mic(-0.5f));
		Host.Step(1);
		// The target is cleared after the -0.5 frame so the check below shows that the 0.9 frame
		// writes nothing to it.
		m.rolling_tween.to = Vector3.zero;
		Host.FeedMicrophone(Mic(0.9f));
		Host.Step(1);
		Assert.Equal(Vector3.zero, m.rolling_tween.to);
		// Pressing unfreezes the ball; a BallReset trigger freezes it again and puts it back at
		// (0,1,0).
		m.OnBallPress();
		Assert.Equal(RigidbodyConstraints.None, m.ball_obj.GetComponent<Rigidbody>().constraints);
		m.ball_obj.transform.localPosition = new Vector3(2f, -2f, 0f);
		Enter(m.ball_obj, "BallReset");
		Host.Run(0.6f);
		Assert.Equal(RigidbodyConstraints.FreezeAll, m.ball_obj.GetComponent<Rigidbody>().constraints);
		Assert.Equal(new Vector3(0f, 1f, 0f), m.ball_obj.transform.localPosition);
		Assert.False(Cleared(32));
	}

	Manager33 S33()
	{
		return Build<Manager33>(m => Trig(a = O("Ball"), m.OnBallEnterEvent, null, "pSphere1_Goal", "pSphere2"));
	}

	[Fact]
	public void S33_NameWithSphere1Clears()
	{
		S33();
		Enter(a, "pSphere1_Goal");
		Host.Run(0.6f);
		Assert.True(Cleared(33));
	}

	[Fact]
	public void S33_OtherSphereDoesNothing()
	{
		S33();
		Enter(a, "pSphere2");
		Host.Run(0.6f);
		Assert.False(Cleared(33));
	}

	// Stick touch points (screen): right, left, up, down, centre of a stick (radius 0.25) at the stick camera's centre.
	static readonly Vector2[] Pts = { new Vector2(371f, 568f), new Vector2(269f, 568f), new Vector2(320f, 619f), new Vector2(320f, 517f), new Vector2(320f, 568f) };

	/// <summary>
	/// Each index is held as a single touch for two frames.
	/// </summary>
	static void Stick(TouchPhase p, params int[] at)
	{
		foreach (int i in at) {
			Host.SetTouches(new Touch { position = Pts[i], phase = p });
			Host.Step(2);
		}
	}

	/// <summary>
	/// One roll is right, left, up, down in that order; in the next test, centre inserted before
	/// down breaks the roll.
	/// </summary>
	static void Rolls(int n) { for (int i = 0; i < n; i++) Stick(TouchPhase.Moved, 0, 1, 2, 3); }

	Manager34 S34()
	{
		Manager34 m = Build<Manager34>(x => {
			Vector3 far = new Vector3(100f, 0f, 0f);
			GameObject cam = O("StickCamera", typeof(Camera));
			// The camera and the stick share one far point, so the stick sits at the camera's
			// centre where Pts aims.
			cam.transform.position = far;
			GameObject st = O("Stick", typeof(Collider2D), typeof(JoyStick2));
			st.transform.position = far;
			x.joystick = st.GetComponent<JoyStick2>();
			x.joystick.AttachGUICamera = cam.GetComponent<Camera>();
			x.joystick.AttachJoyStickSprite = s.Obj("Knob", st);
			x.joystick.AttachJoyStickBackSprite = s.Obj("Back", st, typeof(UI2DSprite));
			x.joystick.AttachJoyStickBackSprite.GetComponent<UI2DSprite>().height = 1;
			x.baloons = Enumerable.Range(0, 4).Select(i => O("Baloon" + i)).ToArray();
			x.clear_button = O("ClearButton", typeof(TweenPosition), typeof(Collider));
			x.clear_button.GetComponent<TweenPosition>().enabled = false;
			x.shuriken = O("Shuriken", typeof(TweenRotation));
			x.shuriken.transform.localPosition = new Vector3(0f, 1f, 0f);
			// The spin duration starts at 2 s; each complete roll takes 0.5 off, so one roll gives
			// 1.5 and four give 0.5.
			x.shuriken.GetComponent<TweenRotation>().duration = 2f;
			Trig(x.shuriken, x.OnShurikenEnterEvent, null, "pCylinder1", "pCylinder4", "pCylinder5", "pCylinder6", "pCylinder7");
		});
		// Every test starts with a finger down on the stick's centre.
		Stick(TouchPhase.Began, 4);
		return m;
	}

	[Fact]
	public void S34_RollsSpinFastThrowPopsAndClears()
	{
		Manager34 m = S34();
		TweenRotation spin = m.shuriken.GetComponent<TweenRotation>();
		Rolls(4);
		Assert.Equal(0.5f, spin.duration);
		Stick(TouchPhase.Ended, 4);
		m.ReleaseStick();
		// Setup adds no Rigidbody, so this one comes from the release. After four rolls the throw
		// is (0,5,25).
		Assert.Equal(new Vector3(0f, 5f, 25f), m.shuriken.GetComponent<Rigidbody>().velocity);
		m.shuriken.transform.localPosition = new Vector3(0f, 3f, 9f);
		Host.Run(2f);
		Assert.Equal(2f, spin.duration);
		// Within 2 s of the throw the Rigidbody is removed, the spin is back to 2 s and the
		// shuriken is back at (0,1,0).
		Assert.False(m.shuriken.GetComponent<Rigidbody>());
		Assert.Equal(new Vector3(0f, 1f, 0f), m.shuriken.transform.localPosition);
		Enter(m.shuriken, "pCylinder4");
		Enter(m.shuriken, "pCylinder7");
		// pCylinder4 and pCylinder7 pop balloons 0 and 3 and leave 1 and 2 standing.
		Assert.False(m.baloons[0].activeSelf || m.baloons[3].activeSelf);
		Assert.True(m.baloons[1].activeSelf && m.baloons[2].activeSelf);
		Enter(m.shuriken, "pCylinder1");
		Assert.True(m.clear_button.GetComponent<TweenPosition>().enabled);
		// The clear button slides in with its 3D collider off.
		Assert.False(m.clear_button.GetComponent<Collider>().enabled);
		Host.Run(0.6f);
		Assert.True(Cleared(34));
	}

	[Fact]
	public void S34_BrokenRollDoesNotCountSlowThrows()
	{
		Manager34 m = S34();
		TweenRotation spin = m.shuriken.GetComponent<TweenRotation>();
		Stick(TouchPhase.Moved, 0, 1, 2, 4, 3);
		Assert.Equal(2f, spin.duration);
		Rolls(1);
		Assert.Equal(1.5f, spin.duration);
		m.ReleaseStick();
		// A single roll throws at (0,1,20); two rolls after the reset throw only (0,0,5), and
		// neither throw may clear.
		Assert.Equal(new Vector3(0f, 1f, 20f), m.shuriken.GetComponent<Rigidbody>().velocity);
		Host.Run(2f);
		Rolls(2);
		m.ReleaseStick();
		Assert.Equal(new Vector3(0f, 0f, 5f), m.shuriken.GetComponent<Rigidbody>().velocity);
		Host.Run(0.6f);
		Assert.False(Cleared(34));
	}

	Manager35 S35()
	{
		return Build<Manager35>(m => {
			m.cube = O("Cube");
			m.ball = O("Ball", typeof(Rigidbody));
			m.ball.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
			m.switch_tween = O("Switch", typeof(TweenPosition)).GetComponent<TweenPosition>();
			m.switch_tween.enabled = false;
		});
	}

	/// <summary>
	/// Each shrink call is followed by one frame so its effect applies before the next call.
	/// </summary>
	static void Shrink(Manager35 m, int n) { for (int i = 0; i < n; i++) { m.TriCubeScaleChange(); Host.Step(1); } }

	[Fact]
	public void S35_CubeShrunkAwaySwitchLoadsResult()
	{
		Manager35 m = S35();
		// 31 shrinks destroy the cube and unfreeze the ball; 29 leave its x scale above 0.5 and
		// the ball frozen.
		Shrink(m, 31);
		Assert.False(m.cube);
		Assert.Equal(RigidbodyConstraints.None, m.ball.GetComponent<Rigidbody>().constraints);
		m.TriSwitchOn();
		Assert.Equal(RigidbodyConstraints.FreezeAll, m.ball.GetComponent<Rigidbody>().constraints);
		Assert.True(m.switch_tween.enabled);
		// The Result scene is active 3.2 s after the switch; the next test checks that at 2.9 s it
		// is still Stage35.
		Host.Run(3.2f);
		Assert.Equal("Result", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void S35_HalfShrunkCubeHoldsBallResultWaitsForFade()
	{
		Manager35 m = S35();
		Shrink(m, 29);
		Assert.True(m.cube);
		Assert.True(m.cube.transform.localScale.x > 0.5f);
		Assert.Equal(RigidbodyConstraints.FreezeAll, m.ball.GetComponent<Rigidbody>().constraints);
		m.TriSwitchOn();
		Host.Run(2.9f);
		Assert.Equal("Stage35", SceneManager.GetActiveScene().name);
	}
}
