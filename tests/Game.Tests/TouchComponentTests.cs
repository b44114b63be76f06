/*
 * Checks the touch and mouse components on small scenes built with ComponentTests helpers. Each
 * test resets Host, places objects in front of the camera, feeds touches or mouse states a frame
 * at a time, and reads back positions, scales, angles or event counts. Sticks are wired by
 * reflection, because JoyStick uses different field names from JoyStick1 to JoyStick3.
 */
using System;
using UnityEngine;
using Xunit;
using static ComponentTests;

public class TouchComponentTests
{
	public TouchComponentTests() { Host.Reset(); }

	static Touch Tc(int id, float x, float y, TouchPhase p) { return new Touch { fingerId = id, position = Px(x, y), phase = p }; }

	/// <summary>
	/// Two fingers at ±d/2 on x, so d is their spread, followed by one frame.
	/// </summary>
	static void Two(float d, TouchPhase p) { Host.SetTouches(Tc(0, -d / 2, 0, p), Tc(1, d / 2, 0, p)); Host.Step(); }

	static void Mouse(float x, float y, bool held, int frames = 1) { Host.SetMouse(Px(x, y), held); Host.Step(frames); }

	static GameObject Box(string name, float x, float size, params Type[] types)
	{
		GameObject g = Go(name, types);
		// z = 5 puts the box in front of the camera that Cam creates.
		g.transform.localPosition = new Vector3(x, 0, 5);
		g.transform.localScale = new Vector3(size, size, 1);
		return g;
	}

	// A stick on a 200-high base (radius 50) whose 2D collider spans ±100 around the origin.
	static (Component c, Transform knob, Transform obj) Stick(Type t, int move, int axis)
	{
		Camera cam = Cam();
		GameObject bas = Go("Base", typeof(UI2DSprite));
		bas.GetComponent<UI2DSprite>().height = 200;
		GameObject knob = Host.Create("Knob", bas), obj = Go("Obj");
		GameObject st = Go("Stick", t, typeof(Collider2D));
		st.transform.localScale = new Vector3(200, 200, 1);
		Component c = st.GetComponent(t);
		bool j = t == typeof(JoyStick);
		// JoyStick's fields use different names from the other three stick types.
		Host.SetField(c, j ? "ngui_camera" : "AttachGUICamera", cam);
		Host.SetField(c, j ? "stick_sprite" : "AttachJoyStickSprite", knob);
		Host.SetField(c, j ? "stickbase_sprite" : "AttachJoyStickBackSprite", bas);
		Host.SetField(c, "stage_object", obj);
		// The meaning of the move and axis codes for each stick type is listed in the test rows
		// below.
		Host.SetField(c, "moveval", move);
		Host.SetField(c, "rotaval", axis);
		Host.SetField(c, "move_speed", 15 * Mathf.Deg2Rad);
		// Objects are activated only after every field is set.
		foreach (GameObject g in new[] { knob, bas, obj, st }) g.SetActive(true);
		// Finger 5 goes down on the stick's centre; JoyStick1 also needs GoMouseDown before the
		// first frame.
		Host.SetTouches(Tc(5, 0, 0, TouchPhase.Began));
		(c as JoyStick1)?.GoMouseDown();
		Host.Step();
		return (c, knob.transform, obj.transform);
	}

	[Fact] // J53
	public void SticksMoveRotateOrScaleClampedAndRecentreOnRelease()
	{
		// s is the move speed set in Stick: 15° in radians per frame.
		const float s = 15 * Mathf.Deg2Rad;
		// After two frames of holding the knob at the edge, each stick has moved 2s or scaled by 1
		// + 2s, except JoyStick2, which turns 2 × 15 = 30° about x.
		var rows = new (Type t, int move, int axis, Func<Transform, float> read, float want)[] {
			(typeof(JoyStick), 0, 3, o => o.localPosition.y, 2 * s),
			(typeof(JoyStick1), 2, 0, o => o.localScale.y, 1 + 2 * s),
			(typeof(JoyStick2), 1, 1, o => o.eulerAngles.x, 30),
			(typeof(JoyStick3), 0, 0, o => o.localPosition.z, 2 * s),
		};
		foreach (var r in rows) {
			// The rows share one test, so Host is reset for each stick.
			Host.Reset();
			var (c, knob, obj) = Stick(r.t, r.move, r.axis);
			Host.SetTouches(Tc(5, 0, 80, TouchPhase.Moved));
			Host.Step(2);
			// A touch 80 up is clamped to the 50 radius, so the knob stops at (0,50,0).
			Near(new Vector3(0, 50, 0), knob.localPosition);
			Assert.True(Math.Abs(r.want - r.read(obj)) < 1e-3f, r.t.Name + " " + r.read(obj));
			Host.SetTouches(Tc(5, 0, 80, TouchPhase.Ended));
			Host.Step();
			Host.SetTouches();
			(c as JoyStick1)?.GoMouseUp();
			Host.Step();
			float after = r.read(obj);
			// After release the knob is back at the centre within three frames and the object
			// keeps its value.
			Host.Step(3);
			Near(Vector3.zero, knob.localPosition);
			Assert.Equal(after, r.read(obj));
		}
	}

	[Fact] // J53: sliding off the base, a second finger, all fingers gone
	public void SticksOnSlideOffSecondFingerAndLostTouches()
	{
		var (_, knob, _) = Stick(typeof(JoyStick), 0, 3);
		Host.SetTouches(Tc(5, 300, 400, TouchPhase.Moved), Tc(9, 0, 0, TouchPhase.Began));
		Host.Step(2);
		// A slide to (300,400) is 500 away and is scaled to the 50 radius, giving (30,40); the
		// second finger is ignored.
		Near(new Vector3(30, 40, 0), knob.localPosition);
		Host.Reset();
		(_, knob, _) = Stick(typeof(JoyStick2), 0, 3);
		Host.SetTouches(Tc(5, 0, 80, TouchPhase.Moved));
		Host.Step();
		Host.SetTouches(Tc(5, 300, 400, TouchPhase.Moved));
		Host.Step();
		// JoyStick2 recentres its knob once the finger slides off the base.
		Near(Vector3.zero, knob.localPosition);
		Host.Reset();
		(_, knob, _) = Stick(typeof(JoyStick3), 0, 3);
		Host.SetTouches(Tc(5, 0, -80, TouchPhase.Moved));
		Host.Step();
		Host.SetTouches();
		Host.Step(2);
		// When every touch disappears, JoyStick3 keeps its knob at the edge and logs no exception.
		Near(new Vector3(0, -50, 0), knob.localPosition);
		Assert.DoesNotContain(Host.Log, l => l.Contains("Exception"));
	}

	static (PinchEvent pe, Transform target, Func<int> fired) PinchScene()
	{
		Cam();
		// The 400-wide collider lies under the pinch, so both fingers land on it.
		Box("Hit", 0, 400, typeof(Collider)).SetActive(true);
		var pe = Go("Pinch", typeof(PinchEvent)).GetComponent<PinchEvent>();
		pe.pinch_target = Go("Target");
		pe.clear_value = 0.1f;
		int n = 0;
		// n counts the times the event fires; the returned lambda reads it.
		Host.SetField(pe, "pitch_event", StageScene.Ev(() => n++));
		pe.gameObject.SetActive(true);
		return (pe, pe.pinch_target.transform, () => n);
	}

	[Fact] // J54
	public void PinchEventScalesTargetAndFiresAtClearValue()
	{
		var (_, target, fired) = PinchScene();
		Two(20, TouchPhase.Began);
		Two(30, TouchPhase.Moved);
		// Opening the spread from 20 to 30 scales the target to 50 without firing; 120 scales it
		// to 80 and fires once.
		Near(new Vector3(50, 50, 50), target.localScale);
		Assert.Equal(0, fired());
		Two(120, TouchPhase.Moved);
		Near(new Vector3(80, 80, 80), target.localScale);
		Assert.Equal(1, fired());
	}

	[Fact] // J54: closing floors at 25, one finger does nothing
	public void PinchEventClosingFloorsAndOneTouchIgnored()
	{
		var (_, target, fired) = PinchScene();
		Two(100, TouchPhase.Began);
		Two(40, TouchPhase.Moved);
		// Closing from 100 to 40 stops at a scale of 25, not lower.
		Near(new Vector3(25, 25, 25), target.localScale);
		Host.SetTouches(Tc(0, 0, 0, TouchPhase.Moved));
		// With one finger, the hand-set scale must survive the frame.
		target.localScale = new Vector3(2, 2, 2);
		Host.Step();
		Near(new Vector3(2, 2, 2), target.localScale);
		Assert.Equal(0, fired());
	}

	[Fact] // J54
	public void PinchZoomFollowsSpreadPerFrame()
	{
		var p = Go("Pinch", typeof(Pinch)).GetComponent<Pinch>();
		p.gameObject.SetActive(true);
		Two(20, TouchPhase.Began);
		Assert.Equal(0f, p.zoom_value);
		// zoom_value is the spread's change this frame divided by 100: (120-20)/100 = 1 and
		// (70-120)/100 = -0.5.
		Two(120, TouchPhase.Moved);
		Assert.Equal(1f, p.zoom_value, 3);
		Two(70, TouchPhase.Moved);
		Assert.Equal(-0.5f, p.zoom_value, 3);
		// With a single finger, zoom_value goes back to 0.
		Host.SetTouches(Tc(0, 0, 0, TouchPhase.Moved));
		Host.Step();
		Assert.Equal(0f, p.zoom_value);
	}

	static Transform Roll(int axis, string tag)
	{
		Cam();
		GameObject dial = Box("Dial", 0, 100, typeof(Collider), typeof(DrugRoll)), roll = Go("Roll");
		dial.tag = tag;
		var dr = dial.GetComponent<DrugRoll>();
		// The integer is cast straight to DrugRoll.Coordinate; the tests use 0, 1 and 2.
		dr.Select_Axis = (DrugRoll.Coordinate)axis;
		dr.roll_obj = roll;
		dr.move_speed = 1;
		roll.SetActive(true);
		dial.SetActive(true);
		return roll.transform;
	}

	[Fact] // J55
	public void DrugRollTurnsByTheDragOverTouchCollider()
	{
		Transform roll = Roll(0, "Touch");
		Mouse(0, 0, true);
		Mouse(10, 0, true, 2);
		Mouse(10, 0, false, 2);
		// A 10-pixel drag across the Touch-tagged dial turns it 20° about x.
		Near(new Vector3(20, 0, 0), roll.localEulerAngles);
	}

	[Fact] // J55: untagged collider, no axis
	public void DrugRollNeedsTouchTagAndStepsThirtyWithNoAxis()
	{
		Transform roll = Roll(1, "Untagged");
		Mouse(0, 0, true);
		Mouse(0, 10, true, 2);
		// On an untagged dial the drag does nothing.
		Near(Vector3.zero, roll.localEulerAngles);
		Host.Reset();
		roll = Roll(2, "Touch");
		for (int i = 0; i < 2; i++) {
			Mouse(0, 0, true);
			Mouse(0, 0, false);
		}
		// Two taps without dragging leave z at 300, that is -60 wrapped into 0 to 360.
		Near(new Vector3(0, 0, 300), roll.eulerAngles);
	}

	[Fact] // J55
	public void DrugMovesWithinItsLimits()
	{
		Cam();
		var d = Box("Drug", 0, 1, typeof(Collider), typeof(Drug)).GetComponent<Drug>();
		d.limit_min = new Vector3(-1, -1, 0);
		d.limit_max = new Vector3(10, 2, 10);
		d.gameObject.SetActive(true);
		Mouse(0, 0, true);
		Mouse(5, 300, true);
		// The z of 5 is the box's own; the drag clamps y at the 2 maximum.
		Near(new Vector3(5, 2, 5), d.transform.localPosition);
		Mouse(-50, 0, true);
		// Dragging left stops at the -1 minimum on x.
		Near(new Vector3(-1, 0, 5), d.transform.localPosition);
	}

	[Fact] // J59
	public void MultiTouchOptionNamesTouchedObjectsAndClearsThem()
	{
		Cam();
		foreach (var (n, x) in new[] { ("A", -100f), ("B", 100f) }) Box(n, x, 50, typeof(Collider)).SetActive(true);
		var m = Go("M", typeof(MultiTouchOption)).GetComponent<MultiTouchOption>();
		m.gameObject.SetActive(true);
		Host.SetTouches(Tc(0, -100, 0, TouchPhase.Began), Tc(1, 100, 0, TouchPhase.Began));
		Host.Step();
		// touch_names holds each touched object's name; CheckTouchObject returns the touch index,
		// or -1 if no touch is on that name.
		Assert.Equal(("A", 1, -1), (m.touch_names[0], m.CheckTouchObject("B"), m.CheckTouchObject("C")));
		Near(Px(-100, 0), m.touch_positions[0]);
		Host.SetTouches(Tc(0, 0, 300, TouchPhase.Moved), Tc(1, 100, 0, TouchPhase.Ended));
		Host.Step();
		// Moving off the box and lifting the finger both clear the entry, and the stored position
		// resets to zero.
		Assert.Equal((-1, -1), (m.CheckTouchObject("A"), m.CheckTouchObject("B")));
		Near(Vector3.zero, m.touch_positions[0]);
	}
}
