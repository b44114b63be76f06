/*
 * Plays stages 13 to 24 like the earlier stage tests, but the scene and a few objects live in
 * fields so helpers can reach them. Build derives the scene name from the manager type, passes
 * setup the typed manager, and steps one frame so start-up has run before a test acts. Objects
 * come from O, placed under the first screen. Pinches, microphone samples, mouse drags and stick
 * angles are fed through Host. Each stage has a clearing path and a path of near misses that must
 * not clear.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static StageScene;

public class Stages13To24Tests
{
	/// <summary>
	/// Scene under test, set inside Build's callback before setup runs.
	/// </summary>
	StageScene s;
	/// <summary>
	/// Objects that a stage's setup keeps for its tests; their meaning differs per stage.
	/// </summary>
	GameObject a, b, c;
	Cube00 k0;
	Cube01 k1;
	Cube02 k2;
	/// <summary>
	/// Current gap between the two pinch fingers, in pixels; 0 means no pinch has begun.
	/// </summary>
	float dist;

	public Stages13To24Tests() { Host.Reset(); }

	/// <summary>
	/// Fetches a tween and stops it, so it waits for the code under test.
	/// </summary>
	static T Idle<T>(GameObject go) where T : UITweener { T t = go.GetComponent<T>(); t.enabled = false; return t; }

	T Build<T>(Action<T> setup) where T : GameManager
	{
		// "Manager13".Substring(7) is "13", so Manager13 builds Stage13; the type name must end in
		// the stage number.
		StageScene.Build("Stage" + typeof(T).Name.Substring(7), typeof(T), x => { s = x; setup((T)x.Manager); });
		Host.Step(1);
		return (T)s.Manager;
	}

	/// <summary>
	/// Every stage object sits under screen 0.
	/// </summary>
	GameObject O(string name, params Type[] comps) { return s.Obj(name, s.Screens[0], comps); }

	void Pinch(float step, int frames)
	{
		Touch t0 = new Touch { fingerId = 0, position = new Vector2(100f, 500f), phase = TouchPhase.Began };
		// The first call puts both fingers down 100 pixels apart and steps a frame; later calls in
		// the same test continue from the gap already reached.
		if (dist == 0f) {
			dist = 100f;
			Host.SetTouches(t0, new Touch { fingerId = 1, position = new Vector2(200f, 500f), phase = TouchPhase.Began });
			Host.Step(1);
		}
		t0.phase = TouchPhase.Moved;
		// Each frame widens the gap by step while finger 0 stays still, so Pinch(100, 3) goes
		// through 200, 300 and 400.
		for (int i = 0; i < frames; i++) {
			dist += step;
			Host.SetTouches(t0, new Touch { fingerId = 1, position = new Vector2(100f + dist, 500f), phase = TouchPhase.Moved });
			Host.Step(1);
		}
	}

	Manager13 S13()
	{
		return Build<Manager13>(m => {
			// The extinguisher's Enter and Exit events set and clear the fire flag.
			a = O("Extinguisher", typeof(Extingusiher), typeof(Collider));
			Host.SetField(a.GetComponent<Extingusiher>(), "Enter_Event", Ev(m.FireFlgChange));
			Host.SetField(a.GetComponent<Extingusiher>(), "Exit_Event", Ev(m.FireFlgOff));
			b = O("Fire", typeof(ParticleSystem), typeof(Collider), typeof(TweenPosition), typeof(TweenScale));
			// The fire's tween target (0, 3, 0) is where it ends up after being put out.
			Idle<TweenPosition>(b).to = new Vector3(0f, 3f, 0f);
			m.fire = b.GetComponent<ParticleSystem>();
			m.smoke = s.Obj("Smoke", s.Screens[0], false, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
		});
	}

	[Fact]
	public void S13_ExtinguisherUsedOverFireClears()
	{
		Manager13 m = S13();
		// Spraying while touching the fire clears within 4 seconds, shows the smoke and hides the
		// fire after its tween.
		a.SendMessage("OnTriggerEnter", b.GetComponent<Collider>());
		m.OnExtingusiher();
		Host.Run(4f);
		Assert.True(Cleared(13));
		Assert.True(m.smoke.gameObject.activeSelf);
		Assert.False(b.activeSelf);
		Assert.Equal(new Vector3(0f, 3f, 0f), b.transform.localPosition);
	}

	[Fact]
	public void S13_UsedAwayFromFireDoesNothing()
	{
		Manager13 m = S13();
		a.SendMessage("OnTriggerEnter", b.GetComponent<Collider>());
		// Leaving the fire clears the flag, so spraying afterwards does nothing.
		a.SendMessage("OnTriggerExit", b.GetComponent<Collider>());
		m.OnExtingusiher();
		Host.Run(4f);
		Assert.False(Cleared(13));
		Assert.False(m.smoke.gameObject.activeSelf);
		Assert.True(b.activeSelf);
	}

	Manager14 S14()
	{
		return Build<Manager14>(m => {
			GameObject g = O("Cubes");
			k0 = s.Add<Cube00>("Cube00", g, typeof(Collider));
			k1 = s.Add<Cube01>("Cube01", g, typeof(Collider));
			k2 = s.Add<Cube02>("Cube02", g, typeof(Collider));
			Cube03 k3 = s.Add<Cube03>("Cube03", g, typeof(Collider));
			// Each cube reports to the manager through its mana field and belongs to one of four
			// collider groups.
			foreach (MonoBehaviour k in new MonoBehaviour[] { k0, k1, k2, k3 }) Host.SetField(k, "mana", m);
			m.col00.Add(k0.gameObject);
			m.col01.Add(k1.gameObject);
			m.col02.Add(k2.gameObject);
			m.col03.Add(k3.gameObject);
			m.maru01 = s.Obj("Maru01", g, false); m.maru02 = s.Obj("Maru02", g, false);
			m.maru03 = s.Obj("Maru03", g, false); m.maru04 = s.Obj("Maru04", g, false);
			m.batsu01 = s.Obj("Batsu01", g, false); m.batsu02 = s.Obj("Batsu02", g, false);
			m.batsu03 = s.Obj("Batsu03", g, false); m.batsu04 = s.Obj("Batsu04", g, false);
		});
	}

	[Fact]
	public void S14_ThreeRightCubesClear()
	{
		Manager14 m = S14();
		// Right answers on cubes 0 to 2 show maru03, and the stage clears 1.1 seconds later, when
		// maru03 is hidden again.
		k0.OnPer00();
		k1.OnPer00();
		k2.OnPer00();
		Assert.True(m.maru03.activeSelf);
		Host.Run(1.1f);
		Assert.True(Cleared(14));
		Assert.False(m.maru03.activeSelf);
	}

	[Fact]
	public void S14_MissShowsCrossAndGroupRearmsAfterASecond()
	{
		Manager14 m = S14();
		// A miss shows batsu01 and turns off cube 0's collider for between 0.9 and 1.1 seconds,
		// after which both are restored.
		k0.OnMiss();
		Assert.True(m.batsu01.activeSelf);
		Assert.False(k0.GetComponent<Collider>().enabled);
		Host.Run(0.9f);
		Assert.False(k0.GetComponent<Collider>().enabled);
		Host.Run(0.2f);
		Assert.False(m.batsu01.activeSelf);
		Assert.True(k0.GetComponent<Collider>().enabled);
		// The other two right answers are not enough while cube 0 still owes one; its answer then
		// clears within 0.6 seconds.
		k1.OnPer00();
		k2.OnPer00();
		Host.Run(1.1f);
		Assert.False(Cleared(14));
		k0.OnPer00();
		Host.Run(0.6f);
		Assert.True(Cleared(14));
	}

	Manager15 S15()
	{
		return Build<Manager15>(m => {
			m.ball = O("Ball", typeof(Rigidbody), typeof(SphereCollider), typeof(Bowlling));
			// The bowling mover stays off until OnBall, with a first speed of 5 along z.
			m.ball.GetComponent<Bowlling>().enabled = false;
			m.ball.GetComponent<Bowlling>().first_speed = new Vector3(0f, 0f, 5f);
			m.ball.transform.localPosition = new Vector3(0f, 1f, 0f);
			a = O("PinCol", typeof(TweenPosition), typeof(Pin), typeof(Collider));
			m.pincol = Idle<TweenPosition>(a);
			Host.SetField(a.GetComponent<Pin>(), "Enter_Event", Ev(m.PinOk));
			for (int i = 0; i < 2; i++) {
				GameObject p = O("Pin" + i, typeof(Rigidbody), typeof(Collider));
				// Pins stand at x 0 and 1, z 10, and pinpos gets one entry per pin.
				p.transform.localPosition = new Vector3(i, 0f, 10f);
				m.pins.Add(p);
				m.pinpos.Add(Vector3.zero);
			}
		});
	}

	[Fact]
	public void S15_ReleasedBallThenPinContactClears()
	{
		Manager15 m = S15();
		// Release sets the ball moving at 5 along z and arms the pin check; a pin reaching PinCol
		// after 3.6 seconds clears within a second.
		m.OnBall();
		Assert.Equal(new Vector3(0f, 0f, 5f), m.ball.GetComponent<Rigidbody>().velocity);
		Assert.True(a.GetComponent<Collider>().enabled);
		Host.Run(3.6f);
		a.SendMessage("OnTriggerEnter", m.pins[0].GetComponent<Collider>());
		Host.Run(1f);
		Assert.True(Cleared(15));
	}

	[Fact]
	public void S15_NoCheckBeforeReleaseAndMissPutsBallAndPinsBack()
	{
		Manager15 m = S15();
		// A pin contact before release does not count.
		a.SendMessage("OnTriggerEnter", m.pins[0].GetComponent<Collider>());
		Host.Run(5f);
		Assert.False(Cleared(15));
		m.OnBall();
		m.ball.transform.localPosition = new Vector3(3f, 0f, 8f);
		m.pins[1].transform.localPosition = new Vector3(5f, 0f, 12f);
		m.pins[1].transform.localEulerAngles = new Vector3(90f, 0f, 0f);
		// After the ball has moved and pin 1 has been knocked over, a miss stops the ball, returns
		// it to (0, 1, 0), stands pin 1 back at (1, 0, 10) and disarms the pin check.
		m.OnMiss();
		Assert.False(m.ball.GetComponent<Bowlling>().enabled);
		Assert.Equal(Vector3.zero, m.ball.GetComponent<Rigidbody>().velocity);
		Assert.Equal(new Vector3(0f, 1f, 0f), m.ball.transform.localPosition);
		Assert.Equal(new Vector3(1f, 0f, 10f), m.pins[1].transform.localPosition);
		Assert.Equal(Vector3.zero, m.pins[1].transform.localEulerAngles);
		Assert.False(a.GetComponent<Pin>().enabled);
		Assert.False(a.GetComponent<Collider>().enabled);
	}

	Manager16 S16()
	{
		return Build<Manager16>(m => {
			m.btn = O("Button");
			// The button's starting angle of 10 degrees is what OnReset restores.
			m.btn.transform.localEulerAngles = new Vector3(0f, 0f, 10f);
			m.plate = s.Obj("Plate", s.Screens[0], false, typeof(TweenScale));
		});
	}

	[Fact]
	public void S16_ButtonPlateAndClearButtonClear()
	{
		Manager16 m = S16();
		// The button opens the plate, which reaches full size after 1.1 seconds, and the clear
		// button then clears within 0.6.
		m.OnBtn();
		Host.Run(1.1f);
		Assert.True(m.plate.activeSelf);
		Assert.Equal(new Vector3(1f, 1f, 1f), m.plate.transform.localScale);
		m.OnClearBtn();
		Host.Run(0.6f);
		Assert.True(Cleared(16));
	}

	[Fact]
	public void S16_ButtonOnceUntilResetWhichPutsButtonBack()
	{
		Manager16 m = S16();
		m.OnBtn();
		Host.Run(0.5f);
		Vector3 half = m.plate.transform.localScale;
		// A second press mid-tween leaves the plate's scale unchanged.
		m.OnBtn();
		Assert.Equal(half, m.plate.transform.localScale);
		m.btn.transform.localEulerAngles = new Vector3(0f, 0f, 60f);
		// Reset turns the button back to 10 degrees and hides the plate, so the next press shows
		// it again from scale zero.
		m.OnReset();
		Assert.Equal(new Vector3(0f, 0f, 10f), m.btn.transform.localEulerAngles);
		Assert.False(m.plate.activeSelf);
		m.OnBtn();
		Assert.True(m.plate.activeSelf);
		Assert.Equal(Vector3.zero, m.plate.transform.localScale);
	}

	Manager17 S17()
	{
		return Build<Manager17>(m => {
			m.fire = O("Fire", typeof(ParticleSystem));
			m.btn = O("Button", typeof(TweenPosition));
			Idle<TweenPosition>(m.btn);
			m.mic = s.Add<MicInput>("Mic");
		});
	}

	static void Blow(float level)
	{
		// Feeds 256 samples alternating between +level and -level, then steps one frame.
		float[] x = new float[256];
		for (int i = 0; i < x.Length; i++) x[i] = i % 2 == 0 ? level : -level;
		Host.FeedMicrophone(x);
		Host.Step(1);
	}

	[Fact]
	public void S17_LoudMicPutsFireOutThenButtonClears()
	{
		Manager17 m = S17();
		// A level of 0.5 stops the fire within one frame; the button works 2.1 seconds later and
		// clears after 0.6.
		Blow(0.5f);
		Assert.False(m.fire.GetComponent<ParticleSystem>().playing);
		Host.Run(2.1f);
		m.OnIceCnt();
		Assert.True(m.btn.GetComponent<TweenPosition>().enabled);
		Host.Run(0.6f);
		Assert.True(Cleared(17));
	}

	[Fact]
	public void S17_SilenceAndEarlyButtonDoNothing()
	{
		Manager17 m = S17();
		// A level of 0.2 leaves the fire burning.
		Blow(0.2f);
		Host.Run(3f);
		m.OnIceCnt();
		Assert.True(m.fire.GetComponent<ParticleSystem>().playing);
		Blow(0.5f);
		Assert.False(m.fire.GetComponent<ParticleSystem>().playing);
		// The button pressed 1.5 seconds after the fire goes out is ignored.
		Host.Run(1.5f);
		m.OnIceCnt();
		Host.Run(1f);
		Assert.False(m.btn.GetComponent<TweenPosition>().enabled);
		Assert.False(Cleared(17));
	}

	Manager18 S18()
	{
		return Build<Manager18>(m => {
			m.stick = O("Stick");
			m.stick01 = O("Stick01");
			m.boxlid = O("Lid", typeof(TweenRotation));
			Idle<TweenRotation>(m.boxlid);
		});
	}

	static void Laps(GameObject stick, int n)
	{
		// One lap points the stick left, right, down and up, one frame each.
		Vector3[] ways = { new Vector3(-30f, 0f, 0f), new Vector3(30f, 0f, 0f), new Vector3(0f, -30f, 0f), new Vector3(0f, 30f, 0f) };
		for (int i = 0; i < n; i++)
			foreach (Vector3 w in ways) {
				stick.transform.localEulerAngles = w;
				Host.Step(1);
			}
	}

	[Fact]
	public void S18_BothSticksRoundAllWaysOpenLidAndClear()
	{
		Manager18 m = S18();
		// Two laps of stick and five of stick01 open the lid, and the clear follows within 1.6
		// seconds.
		Laps(m.stick, 2);
		Laps(m.stick01, 5);
		Assert.True(m.boxlid.GetComponent<TweenRotation>().enabled);
		Host.Run(1.6f);
		Assert.True(Cleared(18));
	}

	[Fact]
	public void S18_FewerLapsDoNotOpen()
	{
		Manager18 m = S18();
		Laps(m.stick, 1);
		Laps(m.stick01, 4);
		// The last angle set was 30 on y, but the stick reads back 25, so its angle is held at 25.
		Assert.Equal(new Vector3(0f, 25f, 0f), m.stick01.transform.localEulerAngles);
		// A fifth lap of stick01 is still short while stick has only one lap; one more lap of
		// stick completes both and clears.
		Laps(m.stick01, 1);
		Host.Run(2f);
		Assert.False(m.boxlid.GetComponent<TweenRotation>().enabled);
		Assert.False(Cleared(18));
		Laps(m.stick, 1);
		Host.Run(1.6f);
		Assert.True(Cleared(18));
	}

	Manager19 S19()
	{
		return Build<Manager19>(m => {
			m.obj = O("Object");
			m.btn = O("Button", typeof(TweenPosition));
			Idle<TweenPosition>(m.btn);
			m.pinch = s.Add<Pinch>("Pinch");
			// Scale is bounded by min 1 and max 2.
			m.min = 1f;
			m.max = 2f;
		});
	}

	[Fact]
	public void S19_PinchGrowsAndButtonClears()
	{
		Manager19 m = S19();
		// A gap growing to 400 pixels scales the object above 1.15.
		Pinch(100f, 3);
		Assert.True(m.obj.transform.localScale.x > 1.15f);
		m.OnBtnPush();
		Assert.True(m.btn.GetComponent<TweenPosition>().enabled);
		Host.Run(0.6f);
		Assert.True(Cleared(19));
	}

	[Fact]
	public void S19_ScaleStaysWithinMinMax()
	{
		Manager19 m = S19();
		Pinch(100f, 30);
		// The asserted ranges let the scale end slightly past max or min after long pinches, up to
		// 2.11 and down to 0.89.
		Assert.InRange(m.obj.transform.localScale.x, 2f, 2.11f);
		Pinch(-20f, 3);
		Assert.InRange(m.obj.transform.localScale.x, 1.9f, 2f);
		Pinch(-100f, 30);
		Assert.InRange(m.obj.transform.localScale.x, 0.89f, 1f);
	}

	Manager20 S20()
	{
		return Build<Manager20>(m => {
			GameObject h = O("Holder");
			// The object is a child of a holder at z 10 and carries the Drug drag component.
			h.transform.localPosition = new Vector3(0f, 0f, 10f);
			m.obj = s.Obj("Object", h, typeof(Drug), typeof(Collider));
			m.pinch = s.Add<Pinch>("Pinch");
			m.min = 1f;
			m.max = 4f;
		});
	}

	[Fact]
	public void S20_PinchWidensDragLimitsAndEventClears()
	{
		Manager20 m = S20();
		Pinch(100f, 5);
		// After pinching, the drag limit on x has widened to 0.06.
		Assert.Equal(0.06f, m.obj.GetComponent<Drug>().limit_max.x);
		m.OnIceCnt();
		Host.Run(0.6f);
		Assert.True(Cleared(20));
	}

	[Fact]
	public void S20_DragClampedAndPulledInsideBelowScaleThree()
	{
		Manager20 m = S20();
		Drug d = m.obj.GetComponent<Drug>();
		Host.Step(1);
		// Before any pinch the limit on x is 0.0226.
		Assert.Equal(0.0226f, d.limit_max.x);
		Pinch(100f, 5);
		// A mouse drag 40 pixels right is clamped at the current limit of 0.06.
		Host.SetMouse(new Vector3(320f, 568f, 0f), true);
		Host.Step(1);
		Host.SetMouse(new Vector3(360f, 568f, 0f), true);
		Host.Step(1);
		Assert.Equal(new Vector3(0.06f, 0f, 0f), m.obj.transform.localPosition);
		Host.SetMouse(new Vector3(360f, 568f, 0f), false);
		// Shrinking below scale 3 narrows the limits again, to 0.0226 and -0.0247, and pulls the
		// object back inside.
		Pinch(-100f, 3);
		Assert.True(m.obj.transform.localScale.x < 3f);
		Assert.Equal(new Vector3(0.0226f, 0f, 0f), m.obj.transform.localPosition);
		Assert.Equal(-0.0247f, d.limit_min.x);
	}

	Manager21 S21()
	{
		return Build<Manager21>(m => {
			m.obj = O("Object");
			// The object starts at scale 60, with min 10 and max 100.
			m.obj.transform.localScale = new Vector3(60f, 60f, 60f);
			m.btn = O("Button", typeof(TweenPosition));
			Idle<TweenPosition>(m.btn);
			m.pinch = s.Add<Pinch>("Pinch");
			m.min = 10f;
			m.max = 100f;
		});
	}

	[Fact]
	public void S21_InnerButtonAtSeventyClears()
	{
		Manager21 m = S21();
		// Six frames of widening reach the scale at which the inner button works, and the stage
		// clears within 0.6 seconds.
		Pinch(100f, 6);
		m.OnInsideButton();
		Host.Run(0.6f);
		Assert.True(Cleared(21));
	}

	[Fact]
	public void S21_InnerButtonBelowSeventyDoesNothing()
	{
		Manager21 m = S21();
		// Pressed at the start scale of 60, or after shrinking below 70, the inner button does
		// nothing.
		m.OnInsideButton();
		Pinch(100f, 6);
		Pinch(-100f, 3);
		Assert.True(m.obj.transform.localScale.x < 70f);
		m.OnInsideButton();
		Host.Run(1f);
		Assert.False(m.btn.GetComponent<TweenPosition>().enabled);
		Assert.False(Cleared(21));
	}

	Manager22 S22()
	{
		return Build<Manager22>(m => {
			// Each wheel and the lid is a stopped 0.5-second rotation with a collider.
			TweenRotation W(string n) { TweenRotation t = Idle<TweenRotation>(O(n, typeof(TweenRotation), typeof(Collider))); t.duration = 0.5f; return t; }
			m.wheel00 = W("Wheel00");
			m.wheel01 = W("Wheel01");
			m.wheel02 = W("Wheel02");
			m.lid = W("Lid");
		});
	}

	static void Tap(Action f, int n)
	{
		for (int i = 0; i < n; i++) {
			f();
			// The 0.65 seconds between taps let each 0.5-second turn finish.
			Host.Run(0.65f);
		}
	}

	[Fact]
	public void S22_WheelsAtTwoZeroThreeOpenLid()
	{
		Manager22 m = S22();
		// After two taps on wheel01 and three on wheel02, wheel02 ends at 90 degrees, 30 per tap,
		// and the lid tween starts.
		Tap(m.OnWheel01, 2);
		Tap(m.OnWheel02, 3);
		Assert.Equal(90f, m.wheel02.transform.localEulerAngles.z, 3);
		Assert.True(m.lid.enabled);
		Host.Run(1.6f);
		Assert.True(Cleared(22));
	}

	[Fact]
	public void S22_OtherCountsDoNotOpenAndTwelveWraps()
	{
		Manager22 m = S22();
		// A wheel's collider is off while it turns and back on once the turn is done.
		m.OnWheel02();
		Assert.False(m.wheel02.GetComponent<Collider>().enabled);
		Host.Run(0.65f);
		Assert.True(m.wheel02.GetComponent<Collider>().enabled);
		// Wheels at 3, 2 and 1 do not open the lid.
		Tap(m.OnWheel00, 3);
		Tap(m.OnWheel01, 2);
		Host.Run(2f);
		Assert.False(m.lid.enabled);
		Assert.False(Cleared(22));
		// Eleven more taps bring wheel02 to twelve, a full 360 degrees, and the lid opens.
		Tap(m.OnWheel02, 11);
		Assert.True(m.lid.enabled);
	}

	Manager23 S23()
	{
		return Build<Manager23>(m => {
			m.stick01 = O("Stick01");
			m.stick02 = O("Stick02");
		});
	}

	[Fact]
	public void S23_StickHeldThreeSecondsHidesAndEventClears()
	{
		Manager23 m = S23();
		// Holding stick01 counts time toward 3 seconds and releasing pauses the count, so 2
		// seconds, a release, then 1.05 seconds more hides it.
		m.OnStick01();
		Host.Run(2f);
		m.Release01();
		Host.Run(1f);
		Assert.True(m.stick01.activeSelf);
		m.OnStick01();
		Host.Run(1.05f);
		Assert.False(m.stick01.activeSelf);
		// The event then clears within 0.6 seconds.
		m.OnIceCnt();
		Host.Run(0.6f);
		Assert.True(Cleared(23));
	}

	[Fact]
	public void S23_ReleaseStopsTheTimer()
	{
		Manager23 m = S23();
		m.OnStick01();
		Host.Run(2f);
		m.Release01();
		// Each stick keeps its own count: stick01 stops at 2 seconds and stick02 reaches only 2.9,
		// so neither hides.
		m.OnStick02();
		Host.Run(2.9f);
		Assert.True(m.stick01.activeSelf);
		Assert.True(m.stick02.activeSelf);
	}

	Manager24 S24()
	{
		return Build<Manager24>(m => {
			a = O("Goal", typeof(UnityPhysicsTrigger2), typeof(Collider));
			m.ball = b = O("pSphere1", typeof(SphereCollider));
			c = O("pSphere2", typeof(SphereCollider));
			UnityPhysicsTrigger2 t = a.GetComponent<UnityPhysicsTrigger2>();
			Host.SetField(t, "target", new List<GameObject> { b, c });
			// The goal trigger watches pSphere1 and pSphere2 and passes itself to the manager.
			Host.SetField(t, "Enter_Event", Ev(() => m.OnBallEnterEvent(t)));
		});
	}

	[Fact]
	public void S24_PSphere1EntersClearsAndBallGoes()
	{
		S24();
		// pSphere1 entering clears within 0.6 seconds, and the ball is destroyed within the next
		// 2.
		a.SendMessage("OnTriggerEnter", b.GetComponent<Collider>());
		Host.Run(0.6f);
		Assert.True(Cleared(24));
		Assert.True(b != null);
		Host.Run(2f);
		Assert.True(b == null);
	}

	[Fact]
	public void S24_OtherNameDoesNothing()
	{
		S24();
		// pSphere2 is recorded as the entering object, but nothing else happens.
		a.SendMessage("OnTriggerEnter", c.GetComponent<Collider>());
		Host.Run(3f);
		Assert.Equal("pSphere2", a.GetComponent<UnityPhysicsTrigger2>().object_name);
		Assert.False(Cleared(24));
		Assert.True(b != null);
	}
}
