/*
 * Plays stages 1 to 12 through their managers, using only the objects each puzzle touches, built
 * in the setup callback of StageScene.Build. Contacts are simulated by sending trigger or
 * collision callbacks that carry a fresh collider named after the thing touched. Component events
 * are wired to manager methods by setting their private event fields. Time passes through
 * Host.Step and Host.Run, and touches through Host.SetTouches. Each stage has one test that
 * reaches Cleared(n) and one that checks near misses and resets stay uncleared.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static StageScene;

public class Stages01To12Tests
{
	public Stages01To12Tests() { Host.Reset(); }

	/// <summary>
	/// Replaces a component's private event field with Ev(a), so firing that event calls the given
	/// manager method.
	/// </summary>
	static void On(object c, string field, Action a) { Host.SetField(c, field, Ev(a)); }

	/// <summary>
	/// Contacts are told apart by name, so each one is a new GameObject with a Collider named after
	/// the thing touched.
	/// </summary>
	static Collider Col(string name) { return new GameObject(name).AddComponent<Collider>(); }

	/// <summary>
	/// Delivers a trigger callback: OnTriggerEnter, unless another message such as OnTriggerStay or
	/// OnTriggerExit is named.
	/// </summary>
	static void Trig(Component c, string other, string msg = "OnTriggerEnter") { c.gameObject.SendMessage(msg, Col(other)); }

	/// <summary>
	/// Delivers OnCollisionEnter with a Collision built from the contact's transform.
	/// </summary>
	static void Hit(Component c, string other) { c.gameObject.SendMessage("OnCollisionEnter", new Collision(Col(other).transform)); }

	static T Stage<T>(int n, Action<StageScene, T> setup) where T : GameManager
	{
		// The number is padded to two digits, so 7 builds Stage07, and setup receives the manager
		// already cast to the stage's type.
		return (T)StageScene.Build("Stage" + n.ToString("00"), typeof(T), s => setup(s, (T)s.Manager)).Manager;
	}

	static T Tween<T>(StageScene s, string name, params Type[] more) where T : UITweener
	{
		// Tweens are created disabled, so nothing moves until the code under test enables them.
		T t = s.Add<T>(name, null, more);
		t.enabled = false;
		return t;
	}

	// A stick at world (2,-3) with a knob radius of 1; Drag(x) holds a finger there, then moves it x units.
	static JoyStick Stick(StageScene s)
	{
		JoyStick j = s.Add<JoyStick>("Stick", null, typeof(UI2DSprite), typeof(Collider2D));
		j.GetComponent<UI2DSprite>().height = 4;
		j.transform.position = new Vector3(2f, -3f, 0f);
		j.ngui_camera = s.Manager.ui_camera.GetComponent<Camera>();
		// The base sprite is the stick object itself, and the knob is its child.
		j.stickbase_sprite = j.gameObject;
		j.stick_sprite = s.Obj("Knob", j.gameObject);
		return j;
	}

	static void Touch(float x, float y, TouchPhase p, int id = 0)
	{
		// Maps x and y to screen pixels around (320, 568) at 113.6 per unit, so Touch(2, -3) lands
		// at (547.2, 227.2).
		Host.SetTouches(new Touch { fingerId = id, position = new Vector2(320f + x * 113.6f, 568f + y * 113.6f), phase = p });
	}

	static void Drag(float dx)
	{
		// The finger goes down on the stick centre and one frame passes before it moves, so the
		// press is registered before the drag.
		Touch(2f, -3f, TouchPhase.Began);
		Host.Step(1);
		Touch(2f + dx, -3f, TouchPhase.Moved);
	}

	static List<IceCube> Cubes(StageScene s, int n, Action melt)
	{
		List<IceCube> l = new List<IceCube>();
		// Cubes are named Ice0, Ice1 and so on, and each reports its Enter_Event to melt.
		for (int i = 0; i < n; i++) {
			l.Add(s.Add<IceCube>("Ice" + i));
			On(l[i], "Enter_Event", melt);
		}
		return l;
	}

	[Fact]
	public void Stage01_ThirtyTwoCubesMeltedByWaterClear()
	{
		List<IceCube> cubes = null;
		Stage<Manager01>(1, (s, m) => cubes = Cubes(s, 32, m.OnIceCnt));
		// All 32 cubes are touched by water; after a second they are destroyed, which Unity's
		// overloaded == reports as null, and the stage is cleared.
		cubes.ForEach(c => Hit(c, "wCol"));
		Host.Run(1f);
		Assert.True(cubes[0] == null && Cleared(1));
	}

	[Fact]
	public void Stage01_OnlyWaterMeltsAndThirtyOneIsNotEnough()
	{
		List<IceCube> cubes = null;
		Stage<Manager01>(1, (s, m) => cubes = Cubes(s, 32, m.OnIceCnt));
		// Only a contact named exactly wCol melts, so wCol2 leaves the last cube standing and 31
		// melts fall short.
		for (int i = 0; i < 31; i++) Hit(cubes[i], "wCol");
		Hit(cubes[31], "wCol2");
		Host.Run(1f);
		Assert.True(cubes[0] == null && cubes[31] != null);
		Assert.False(Cleared(1));
	}

	/// <summary>
	/// Shared with Round, which sends pencil contacts to this compass.
	/// </summary>
	Compass compass;

	Manager02 Stage02()
	{
		return Stage<Manager02>(2, (s, m) => {
			m.paper = s.Obj("Paper", null, typeof(TweenPosition), typeof(Collider));
			compass = s.Add<Compass>("Compass", null, typeof(Collider));
			// The compass reports to the manager through its private mana field and draws with a
			// TrailRenderer.
			Host.SetField(compass, "mana", m);
			Host.SetField(compass, "black", s.Add<TrailRenderer>("Trail"));
			On(compass, "Enter_Event", m.OnCompass);
		});
	}

	/// <summary>
	/// Sends one PencilCol contact per argument, in the given order.
	/// </summary>
	void Round(params string[] cols) { foreach (string c in cols) Trig(compass, "PencilCol" + c); }

	[Fact]
	public void Stage02_CircleRoundHeldPaperClears()
	{
		Manager02 m = Stage02();
		m.OnPaper();
		// With the paper held, passing 01, 02 and 03 and back to 00 completes the circle; clearing
		// also stops the paper's tween.
		Round("01", "02", "03", "00");
		Host.Run(1f);
		Assert.True(Cleared(2) && !m.paper.GetComponent<TweenPosition>().enabled);
	}

	[Fact]
	public void Stage02_WithoutPaperOrWithRepeatsNothingCounts()
	{
		Manager02 m = Stage02();
		// Circles drawn before the paper is held, with a repeated point, or after it is released
		// do not clear.
		Round("01", "02", "03", "00");
		m.OnPaper();
		Round("00", "01", "01", "02", "00");
		m.ReleasePaper();
		Round("03", "00");
		Host.Run(1f);
		Assert.False(Cleared(2));
		// The paper tween is still running when nothing has cleared.
		Assert.True(m.paper.GetComponent<TweenPosition>().enabled);
	}

	UnityPhysicsTrigger2 ball;

	Manager03 Stage03(List<GameObject> targets)
	{
		return Stage<Manager03>(3, (s, m) => {
			m.st03 = s.Obj("St03");
			m.board = s.Obj("Board", m.st03);
			m.mat = new Material();
			m.switch_obj = new List<TweenPosition>();
			for (int i = 0; i < 6; i++) {
				m.switch_obj.Add(s.Add<TweenPosition>("pCylinder" + i, m.board, typeof(MeshCollider), typeof(MeshRenderer)));
				m.switch_obj[i].enabled = false;
				targets.Add(m.switch_obj[i].gameObject);
			}
			// Besides the six switches, the ball reacts to wTri and wCol, which are added last to
			// its target list.
			targets.Add(s.Obj("wTri", null, typeof(Collider)));
			targets.Add(s.Obj("wCol", null, typeof(Collider)));
			ball = s.Add<UnityPhysicsTrigger2>("Ball", m.board, typeof(SphereCollider));
			// The ball starts on the board at local (1, 2, 3), the spot that a water reset
			// restores.
			ball.transform.localPosition = new Vector3(1f, 2f, 3f);
			m.ball_obj = ball.gameObject;
			Host.SetField(ball, "target", targets);
			On(ball, "Enter_Event", () => m.OnBallEvent(ball));
			JoyStick j = Stick(s);
			// Rota mode on the board axis makes the stick turn the board, at 0.05 per step.
			j.moveval = JoyStick.moves.rota;
			j.rotaval = JoyStick.axis.board;
			j.move_speed = 0.05f;
			j.stage_object = m.board;
		});
	}

	[Fact]
	public void Stage03_SixSwitchesClear()
	{
		List<GameObject> t = new List<GameObject>();
		Manager03 m = Stage03(t);
		// Each pCylinder contact presses one switch; after the sixth, the last switch's collider
		// is off and the switches use the manager's material.
		for (int i = 0; i < 6; i++) Trig(ball, "pCylinder" + i);
		Host.Run(1f);
		Assert.True(Cleared(3) && !m.switch_obj[5].GetComponent<MeshCollider>().enabled);
		Assert.Same(m.mat, m.switch_obj[0].GetComponent<MeshRenderer>().material);
	}

	[Fact]
	public void Stage03_WaterResetsBallAndBoardTiltStopsAt25()
	{
		List<GameObject> t = new List<GameObject>();
		Manager03 m = Stage03(t);
		Host.Step(1);
		// wTri takes the ball off the board, leaving it without a parent; wCol puts it back under
		// St03, not the board, at its starting local position.
		Trig(ball, "wTri");
		Assert.Null(ball.transform.parent);
		ball.transform.position = new Vector3(9f, 9f, 9f);
		Trig(ball, "wCol");
		Assert.Same(m.st03.transform, ball.transform.parent);
		Assert.Equal(new Vector3(1f, 2f, 3f), ball.transform.localPosition);
		// Five switches are one short; dragging 2 units left for a second tilts the board until it
		// stops at 25 degrees about z, and SetTouches with no touches lifts the finger.
		for (int i = 0; i < 5; i++) Trig(ball, "pCylinder" + i);
		Drag(-2f);
		Host.Run(1f);
		Host.SetTouches();
		Host.Step(1);
		Assert.Equal(25f, m.board.transform.localEulerAngles.z, 3);
		Assert.False(Cleared(3));
	}

	/// <summary>
	/// Ball of stage 4, a child of the map so it travels with the map tween.
	/// </summary>
	BallMove ball4;

	Manager04 Stage04()
	{
		return Stage<Manager04>(4, (s, m) => {
			m.map = Tween<TweenPosition>(s, "Map");
			// The map tween heads for (0, 10, 0) once the event starts it.
			m.map.to = new Vector3(0f, 10f, 0f);
			ball4 = s.Add<BallMove>("Ball", m.map.gameObject);
			m.ball = ball4.gameObject;
			On(ball4, "Enter_Event01", m.OnFrame);
			On(ball4, "Enter_Event02", m.OnGoal);
		});
	}

	[Fact]
	public void Stage04_BallInGoalClears()
	{
		Manager04 m = Stage04();
		// Starting the event enables the map tween; a GoalCol collision then clears.
		m.OnEventStart();
		Host.Run(0.5f);
		Assert.True(m.map.enabled);
		Hit(ball4, "GoalCol");
		Host.Run(1f);
		Assert.True(Cleared(4));
	}

	[Fact]
	public void Stage04_FrameRestartsMapAndPutsBallBack()
	{
		Manager04 m = Stage04();
		m.OnEventStart();
		Host.Run(0.5f);
		// Hitting the frame snaps the map back to zero and the ball to a fixed start point, then
		// the map moves again, passing y 4 within half a second.
		Hit(ball4, "Col01");
		Assert.Equal(Vector3.zero, m.map.transform.localPosition);
		Assert.Equal(new Vector3(4.81f, -1.32f, -10f), ball4.transform.position);
		Host.Run(0.5f);
		Assert.True(m.map.enabled && m.map.transform.localPosition.y > 4f);
		Host.Run(1f);
		Assert.False(Cleared(4));
	}

	UnityPhysicsTrigger2 body;

	Manager05 Stage05()
	{
		return Stage<Manager05>(5, (s, m) => {
			m.StartPlane = s.Obj("StartPlane");
			// The plane body has physics and an AirPlane mover kept disabled until launch; pCube45
			// is the goal and Dead01 the crash.
			body = s.Add<UnityPhysicsTrigger2>("Plane", null, typeof(Rigidbody), typeof(AirPlane), typeof(Collider));
			body.GetComponent<AirPlane>().enabled = false;
			body.GetComponent<AirPlane>().first_speed = new Vector3(0f, 0f, 5f);
			body.transform.localPosition = new Vector3(1f, 2f, 3f);
			m.plane_physics = body.gameObject;
			m.bodytop = s.Obj("BodyTop", body.gameObject);
			Host.SetField(body, "target", new List<GameObject> { s.Obj("pCube45"), s.Obj("Dead01") });
			On(body, "Enter_Event", () => m.OnBodyEvent(body));
			m.joystick = Stick(s);
		});
	}

	[Fact]
	public void Stage05_LaunchedPlaneLandsOnGoalAndClears()
	{
		Manager05 m = Stage05();
		Host.Step(1);
		// Launch hides the start plane and gives the body the first speed of 5 along z.
		m.OnStartPlane();
		Rigidbody rb = body.GetComponent<Rigidbody>();
		Assert.True(!m.StartPlane.activeSelf && rb.velocity.z == 5f);
		// Holding the stick 2 units left for a second spins the plane about z faster than 1.5.
		Drag(-2f);
		Host.Run(1f);
		Assert.True(rb.angularVelocity.z > 1.5f);
		// Touching pCube45 clears and freezes the plane's height.
		Trig(body, "pCube45");
		Host.Run(1f);
		Assert.True(Cleared(5) && rb.constraints == RigidbodyConstraints.FreezePositionY);
	}

	[Fact]
	public void Stage05_DeadResetsPlaneOnce()
	{
		Manager05 m = Stage05();
		Host.Step(1);
		m.OnStartPlane();
		body.transform.localPosition = new Vector3(7f, 7f, 7f);
		// A crash puts the plane back at its start, shows the start plane again, stops the mover
		// and freezes every axis.
		Trig(body, "Dead01");
		Assert.Equal(new Vector3(1f, 2f, 3f), body.transform.localPosition);
		Assert.True(m.StartPlane.activeSelf && !body.GetComponent<AirPlane>().enabled);
		Assert.Equal(RigidbodyConstraints.FreezeAll, body.GetComponent<Rigidbody>().constraints);
		// Until the plane is relaunched, a second crash and even the goal are ignored: the plane
		// stays where it was moved and nothing clears.
		body.transform.localPosition = new Vector3(7f, 7f, 7f);
		Trig(body, "Dead01");
		Trig(body, "pCube45");
		Host.Run(1f);
		Assert.Equal(7f, body.transform.localPosition.x);
		Assert.False(Cleared(5));
	}

	/// <summary>
	/// Tenkey of stage 7 and the ten face objects of each of its five digits, filled in by Stage07.
	/// </summary>
	TenkeySt07 keys;
	List<GameObject>[] faces;

	Manager07 Stage07()
	{
		return Stage<Manager07>(7, (s, m) => {
			m.obj = s.Obj("Object");
			m.pinch = s.Add<Pinch>("Pinch");
			m.min = 0.5f;
			m.max = 2f;
			keys = s.Add<TenkeySt07>("Tenkey");
			Host.SetField(keys, "mana", m);
			List<TweenPosition> btns = new List<TweenPosition>();
			faces = new List<GameObject>[5];
			for (int d = 0; d < 5; d++) {
				btns.Add(Tween<TweenPosition>(s, "Btn" + d, typeof(Collider)));
				faces[d] = new List<GameObject>();
				// Only face 0 of each digit starts active, so every digit reads 0.
				for (int f = 0; f < 10; f++) faces[d].Add(s.Obj("Tex" + d + f, null, f == 0, new Type[0]));
				Host.SetField(keys, "tex0" + d, faces[d]);
			}
			Host.SetField(keys, "btns", btns);
		});
	}

	void Dial(params int[] counts)
	{
		for (int d = 0; d < 5; d++)
			for (int i = 0; i < counts[d]; i++) {
				keys.gameObject.SendMessage("OnBtn0" + d);
				Host.Run(0.45f);
			}
	}

	[Fact]
	public void Stage07_DialsAt51488Clear()
	{
		Stage07();
		// Dials 5, 1, 4, 8 and 7, then one more press on digit 4 turns its 7 into 8, giving 51488.
		Dial(5, 1, 4, 8, 7);
		keys.OnBtn04();
		// The clear lands between 0.85 and 0.95 seconds after the last press, with digit 0 showing
		// face 5.
		Host.Run(0.85f);
		Assert.False(Cleared(7));
		Host.Run(0.1f);
		Assert.True(Cleared(7) && faces[0][5].activeSelf && !faces[0][4].activeSelf);
	}

	static void Fingers(float gap, TouchPhase p = TouchPhase.Moved)
	{
		// Puts finger 0 at (300, 500) and finger 1 gap pixels to its right, then steps a frame so
		// the pinch reads that gap.
		Host.SetTouches(new Touch { fingerId = 0, position = new Vector2(300f, 500f), phase = p },
			new Touch { fingerId = 1, position = new Vector2(300f + gap, 500f), phase = p });
		Host.Step(1);
	}

	[Fact]
	public void Stage07_OtherDialsDoNotClearAndPinchStaysInBounds()
	{
		Manager07 m = Stage07();
		Dial(5, 1, 4, 7, 8);
		Host.Run(1f);
		Assert.False(Cleared(7));
		// The pinch starts at a gap of 100; frames at 200 grow the object to the max of 2, and
		// frames back at 100 bring it down to the min of 0.5.
		Fingers(100f, TouchPhase.Began);
		foreach (float g in new[] { 100f, 200f, 200f, 200f }) Fingers(g);
		Assert.Equal(2f, m.obj.transform.localScale.x, 3);
		foreach (float g in new[] { 100f, 100f, 100f }) Fingers(g);
		Assert.Equal(0.5f, m.obj.transform.localScale.x, 3);
	}

	RockLeft left;
	RockRight right;
	Rabbit rabbit;

	Manager08 Stage08()
	{
		// The bear walks to x 5 over 2 seconds, the stick starts disabled, the markers are hidden,
		// and both rocks are named CenterRock because the holes check the name.
		Manager08 m = Stage<Manager08>(8, (s, m) => {
			m.bearmove = Tween<TweenPosition>(s, "Bear", typeof(TweenRotation));
			m.bearmove.to = new Vector3(5f, 0f, 0f);
			m.bearmove.duration = 2f;
			m.bearrota = m.bearmove.GetComponent<TweenRotation>();
			m.bearrota.enabled = false;
			m.stick = Stick(s);
			m.stick.GetComponent<Collider2D>().enabled = false;
			m.counter = s.Obj("Counter", null, false);
			m.hatena = s.Obj("Hatena", null, false);
			m.bikkuri = s.Obj("Bikkuri", null, false);
			m.leftrock = s.Obj("CenterRock");
			// The left rock's start at (1, 2, 0) is what a failed walk resets it to.
			m.leftrock.transform.position = new Vector3(1f, 2f, 0f);
			m.rightrock = s.Obj("CenterRock");
			m.stick.stage_object = m.leftrock;
			m.stick.move_speed = 0.5f;
			left = s.Add<RockLeft>("LeftHole");
			right = s.Add<RockRight>("RightHole");
			rabbit = s.Add<Rabbit>("Rabbit");
			// Each hole flips its flag on both entry and exit.
			foreach (string e in new[] { "Enter_Event", "Exit_Event" }) {
				On(left, e, m.LeftFlgChange);
				On(right, e, m.RightFlgChange);
			}
			On(rabbit, "Stay_Event", m.RabbitHide);
			On(rabbit, "Exit_Event", m.RabbitAppear);
		});
		// After 4 seconds the event starts, and 3.6 seconds later the bear is walking and the
		// stick is usable.
		Host.Run(4f);
		m.OnEventStart();
		Host.Run(3.6f);
		return m;
	}

	void Hide()
	{
		// Both rocks enter their holes and the rabbit stays on Higher, the full hiding state.
		Trig(left, "CenterRock");
		Trig(right, "CenterRock");
		Trig(rabbit, "Higher", "OnTriggerStay");
	}

	[Fact]
	public void Stage08_RocksInAndRabbitHiddenWhenWalkEndsClears()
	{
		Manager08 m = Stage08();
		Assert.True(m.bearmove.enabled && m.stick.GetComponent<Collider2D>().enabled && !m.counter.activeSelf);
		Hide();
		// Hiding in time shows the hatena marker, and the stage clears within 3 seconds.
		Assert.True(m.hatena.activeSelf);
		Host.Run(3f);
		Assert.True(Cleared(8));
	}

	[Fact]
	public void Stage08_WalkEndingOtherwiseResetsAndReplaysWithTheStick()
	{
		Manager08 m = Stage08();
		m.leftrock.transform.position = new Vector3(9f, 9f, 0f);
		Hide();
		// The right rock's exit flips its flag back, so the walk ends with the rocks wrong.
		Trig(right, "Moss", "OnTriggerExit");
		// Within 2.1 seconds the rocks, the bear, the flags and the stick are all reset; 3.6
		// seconds later the walk replays with the bikkuri marker shown.
		Host.Run(2.1f);
		Assert.Equal(new Vector3(1f, 2f, 0f), m.leftrock.transform.position);
		Assert.Equal(Vector3.zero, m.bearmove.transform.position);
		Assert.False(m.flgleft || m.hideflg || m.bearmove.enabled || m.stick.GetComponent<Collider2D>().enabled);
		Host.Run(3.6f);
		Assert.True(m.bearmove.enabled && m.bikkuri.activeSelf && m.bearmove.transform.position.x > 0f);
		Assert.False(Cleared(8));
		// Dragging right moves the left rock, which the stick drives as its stage object.
		Drag(1f);
		Host.Step(1);
		Assert.True(m.leftrock.transform.position.x > 1f);
		Hide();
		Host.Run(3f);
		Assert.True(Cleared(8));
	}

	Match match;

	Manager09 Stage09()
	{
		return Stage<Manager09>(9, (s, m) => {
			m.fire = s.Obj("Fire", null, false);
			match = s.Add<Match>("Match", null, typeof(Collider));
			On(match, "Enter_Event", m.OnIceCnt);
		});
	}

	[Fact]
	public void Stage09_IceTouchedWithHeldMatchClears()
	{
		Manager09 m = Stage09();
		// Holding the match and touching something named hit lights the fire and clears.
		m.OnMatch();
		Trig(match, "hit");
		Host.Run(2f);
		Assert.True(m.fire.activeSelf && Cleared(9));
	}

	[Fact]
	public void Stage09_IceWithoutMatchDoesNothing()
	{
		Manager09 m = Stage09();
		// A hit before holding, a FirePoint contact while holding and a hit after release all
		// leave the fire out.
		Trig(match, "hit");
		m.OnMatch();
		Trig(match, "FirePoint");
		m.ReleaseMatch();
		Trig(match, "hit");
		Host.Run(2f);
		Assert.False(m.fire.activeSelf || Cleared(9));
	}

	Manager10 Stage10()
	{
		return Stage<Manager10>(10, (s, m) => {
			// Four rings, rota00 to rota03, each with a turn lasting 0.7 seconds.
			for (int i = 0; i < 4; i++) {
				TweenRotation r = Tween<TweenRotation>(s, "Ring" + i, typeof(Collider));
				r.duration = 0.7f;
				Host.SetField(m, "rota0" + i, r);
			}
			m.ball = Tween<TweenPosition>(s, "Ball");
		});
	}

	static void Turn(Manager10 m, params int[] counts)
	{
		for (int r = 0; r < 4; r++)
			for (int i = 0; i < counts[r]; i++) {
				// Sends counts[r] presses of OnCase0(r+1), waiting 0.75 seconds so each turn
				// finishes before the next.
				m.gameObject.SendMessage("OnCase0" + (r + 1));
				Host.Run(0.75f);
			}
	}

	[Fact]
	public void Stage10_RingsInAcceptedStateClearAfterBallRolls()
	{
		Manager10 m = Stage10();
		// After presses of 1, 5, 1 and 8, ring 0 ends at 330 degrees, 30 degrees back per turn;
		// the ball starts rolling, but the clear comes about 2.1 seconds later.
		Turn(m, 1, 5, 1, 8);
		Assert.Equal(330f, m.rota00.transform.localEulerAngles.y, 2);
		Assert.True(m.ball.enabled && !Cleared(10));
		Host.Run(2.1f);
		Assert.True(Cleared(10));
	}

	[Fact]
	public void Stage10_TurnLocksRingsAndOtherStatesDoNotClear()
	{
		Manager10 m = Stage10();
		// During a turn from OnCase04, ring 0's collider is off, and it comes back once the turn
		// is done.
		m.OnCase04();
		Assert.False(m.rota00.GetComponent<Collider>().enabled);
		Host.Run(0.75f);
		Assert.True(m.rota00.GetComponent<Collider>().enabled);
		// With that earlier press, OnCase04 totals seven presses, and 1, 5, 1, 7 does not start
		// the ball.
		Turn(m, 1, 5, 1, 6);
		Host.Run(3f);
		Assert.False(m.ball.enabled || Cleared(10));
	}

	[Fact]
	public void Stage11_IceEventClears()
	{
		List<IceCube> c = null;
		Stage<Manager11>(11, (s, m) => c = Cubes(s, 1, m.OnIceCnt));
		// One cube melted by water clears between 0.7 and 0.9 seconds later.
		Hit(c[0], "wCol");
		Host.Run(0.7f);
		Assert.False(Cleared(11));
		Host.Run(0.2f);
		Assert.True(Cleared(11));
	}

	Ball ball12;

	Manager12 Stage12()
	{
		Manager12 m = Stage<Manager12>(12, (s, m) => {
			// The ball starts inactive with power 10 at local (1, 2, 3), the spot a floor contact
			// returns it to.
			ball12 = s.Obj("Ball", null, false, typeof(Ball), typeof(Rigidbody)).GetComponent<Ball>();
			ball12.power = 10f;
			ball12.transform.localPosition = new Vector3(1f, 2f, 3f);
			m.ball = ball12.gameObject;
			m.maru = s.Obj("Maru", null, false);
			On(ball12, "Enter_Event01", m.OnGoal);
			On(ball12, "Enter_Event02", m.OnFloor);
		});
		// The event and 1.3 seconds of play bring the ball out.
		m.OnEvent();
		Host.Run(1.3f);
		return m;
	}

	void Shot(Manager12 m, params string[] contacts)
	{
		m.OnBall();
		// Moving the ball away after each shot shows whether a floor contact reset it.
		ball12.transform.localPosition = new Vector3(5f, 5f, 5f);
		foreach (string c in contacts) {
			// Goal arrives as a trigger; every other contact arrives as a collision.
			if (c == "Goal") Trig(ball12, c);
			else Hit(ball12, c);
		}
	}

	[Fact]
	public void Stage12_ThreeGoalsClear()
	{
		Manager12 m = Stage12();
		Rigidbody rb = ball12.GetComponent<Rigidbody>();
		// Before a shot the ball moves at power along y and z; OnBall sends it down at power and
		// makes it physical.
		Assert.Equal(new Vector3(0f, 10f, 10f), rb.velocity);
		m.OnBall();
		Assert.Equal(new Vector3(0f, -10f, 0f), rb.velocity);
		Assert.False(rb.isKinematic);
		// Three shots that reach the goal clear and show maru, whether or not the ball then hits
		// the floor.
		Shot(m, "Goal", "Floor");
		Shot(m, "Goal", "Floor");
		Shot(m, "Goal");
		Host.Run(2f);
		Assert.True(Cleared(12) && m.maru.activeSelf);
	}

	[Fact]
	public void Stage12_GoalCountsOncePerShotAndFloorResets()
	{
		Manager12 m = Stage12();
		// Two goals in one shot count once, and the floor puts the ball back with its starting
		// velocity.
		Shot(m, "Goal", "Goal", "Floor");
		Assert.Equal(new Vector3(1f, 2f, 3f), ball12.transform.localPosition);
		Assert.Equal(new Vector3(0f, 10f, 10f), ball12.GetComponent<Rigidbody>().velocity);
		Assert.False(m.maru.activeSelf);
		Shot(m, "Goal", "Floor");
		Host.Run(2f);
		Assert.False(Cleared(12));
		// The third counted goal shows maru and leaves the ball where it was.
		Shot(m, "Goal", "Floor");
		Assert.True(m.maru.activeSelf && ball12.transform.localPosition.x == 5f);
	}
}
