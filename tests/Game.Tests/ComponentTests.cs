/*
 * Checks single game components in isolation. Each test starts from a fresh Host, builds objects
 * with the components under test and activates them. It then drives them by sending contact
 * messages, calling their methods or advancing frames and time through Host. Event-raising
 * components are observed by hooking every UnityEvent field through reflection and recording which
 * field fired, in order. Results are checked against velocities, texture offsets, colors formatted
 * as text, component flags and lines written to Host.Log.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class ComponentTests
{
	/// <summary>
	/// xUnit makes a new instance for each test, so this reset runs before every test and no
	/// objects, scene or log carry over between tests.
	/// </summary>
	public ComponentTests() { Host.Reset(); }

	/// <summary>
	/// Tests set fields on the returned object first and call SetActive(true) on it themselves
	/// afterwards.
	/// </summary>
	internal static GameObject Go(string name, params Type[] types) { return Host.Create(name, null, types); }

	/// <summary>
	/// The camera is tagged MainCamera so that a main-camera lookup finds it; its orthographic size
	/// of 568 pairs with the mapping in Px below.
	/// </summary>
	internal static Camera Cam()
	{
		GameObject g = Go("Cam", typeof(Camera));
		g.tag = "MainCamera";
		g.GetComponent<Camera>().orthographicSize = 568;
		g.SetActive(true);
		return g.GetComponent<Camera>();
	}

	// Screen point of world (x, y) for Cam(): one pixel per unit.
	internal static Vector3 Px(float x, float y) { return new Vector3(x + 320, y + 568, 0); }

	/// <summary>
	/// Passes when the two points are closer than 0.001; on failure the message shows the actual
	/// value as x,y,z.
	/// </summary>
	internal static void Near(Vector3 e, Vector3 a) { Assert.True(Vector3.Distance(e, a) < 1e-3f, a.x + "," + a.y + "," + a.z); }

	/// <summary>
	/// Each channel prints with at most two decimals and no trailing zeros, so opaque red reads
	/// "1,0,0,1" and a half alpha reads "0.5", which lets tests compare colors as exact strings.
	/// </summary>
	static string C(Color c) { return $"{c.r:0.##},{c.g:0.##},{c.b:0.##},{c.a:0.##}"; }

	/// <summary>
	/// Trigger messages carry the other object's Collider, and collision messages carry a Collision
	/// built from its transform; each call gets a new object with the given name, since the rows
	/// below differ only by that name.
	/// </summary>
	static object Contact(string msg, string name)
	{
		var g = new GameObject(name);
		return msg.Contains("Trigger") ? g.AddComponent<Collider>() : new Collision(g.transform);
	}

	/// <summary>
	/// Scans every instance field, public or not, and hooks those holding a UnityEvent or a
	/// subclass; null fields fail the pattern test and are skipped. Each listener appends its
	/// field's name, so the list shows which events fired and in what order.
	/// </summary>
	static List<string> Wire(Component c)
	{
		var fired = new List<string>();
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			if (f.GetValue(c) is UnityEvent e) { string n = f.Name; e.AddListener(() => fired.Add(n)); }
		return fired;
	}

	[Fact] // J56
	public void ContactRelaysFireOnTheirNamedContactOnly()
	{
		// Each row gives the component type, the message to send, an object name that must fire
		// the event and one that must not (null when any name fires), the expected event field,
		// and whether the object is gone one frame later.
		var rows = new (Type t, string msg, string hit, string miss, string ev, bool gone)[] {
			(typeof(UnityPhysicsTrigger), "OnTriggerEnter", "Key", "Other", "Enter_Event", false),
			(typeof(UnityPhysicsTrigger), "OnCollisionExit", "Key", "Other", "Exit_Event", false),
			(typeof(UnityPhysicsTrigger2), "OnTriggerStay", "Key", "Other", "Stay_Event", false),
			(typeof(Cone), "OnCollisionEnter", "pCylinder2", "pCylinder", "Enter_Event", false),
			(typeof(CubeBall), "OnCollisionEnter", "Floor", "Wall", "Enter_Event", true),
			(typeof(Dumbbell), "OnTriggerEnter", "ClearCol", "Clea", "Enter_Event", false),
			(typeof(St35Ball), "OnTriggerEnter", "GameObject", "Game", "Enter_Event", false),
			(typeof(St43Ball), "OnCollisionEnter", "Clear", "Clear2", "Enter_Event00", false),
			(typeof(St43Ball), "OnCollisionEnter", "GameObject", "Floor", "Enter_Event01", false),
			(typeof(Match), "OnTriggerEnter", "hit", "FirePoint", "Enter_Event", false),
			(typeof(Rabbit), "OnTriggerStay", "Higher", "Lower", "Stay_Event", false),
			(typeof(Rabbit), "OnTriggerExit", "Any", null, "Exit_Event", false),
			(typeof(RockLeft), "OnTriggerEnter", "CenterRock", "Rock", "Enter_Event", false),
			(typeof(RockRight), "OnTriggerExit", "Any", null, "Exit_Event", false),
			(typeof(TutorialBall), "OnCollisionEnter", "ClearFloor", "Floor", "Enter_Event", true),
			(typeof(IceCube), "OnCollisionEnter", "wCol", "Col", "Enter_Event", true),
			(typeof(Ball), "OnTriggerEnter", "Goal", "Floor", "Enter_Event01", false),
			(typeof(Ball), "OnCollisionEnter", "Floor", "Goal", "Enter_Event02", false),
			(typeof(BallMove), "OnCollisionEnter", "WallCol01", "Col1", "Enter_Event01", false),
			(typeof(BallMove), "OnCollisionEnter", "GoalCol", "Goal", "Enter_Event02", false),
			(typeof(St27Ball), "OnCollisionEnter", "Floor", "Floor2", "Enter_Event", true),
			(typeof(St29Ball), "OnCollisionEnter", "Cap01", "Cap02", "Enter_Event01", false),
			(typeof(St30Ball), "OnCollisionEnter", "Miss3", "Clear1", "Enter_Event01", false),
			(typeof(St36Ball), "OnTriggerEnter", "Wall2", "Wal", "Enter_Event", false),
			(typeof(St36BallAfter), "OnTriggerEnter", "Goal", "Goal2", "Enter_Event", false),
			(typeof(Extingusiher), "OnTriggerEnter", "Any", null, "Enter_Event", false),
		};
		foreach (var r in rows) {
			GameObject go = Go(r.t.Name, r.t, typeof(Rigidbody));
			Component c = go.GetComponent(r.t);
			// The "Key" object is handed only to the two UnityPhysicsTrigger types as their
			// target; the contact sent later is a separate object that merely shares the name.
			var key = new GameObject("Key");
			if (r.t == typeof(UnityPhysicsTrigger)) Host.SetField(c, "target", key);
			if (r.t == typeof(UnityPhysicsTrigger2)) Host.SetField(c, "target", new List<GameObject> { new GameObject("A"), key });
			List<string> fired = Wire(c);
			go.SetActive(true);
			// The miss is sent before the hit and the recorded events are captured in between, so
			// the empty expected "before" part proves the wrong name fired nothing.
			if (r.miss != null) go.SendMessage(r.msg, Contact(r.msg, r.miss));
			string before = string.Join(",", fired);
			go.SendMessage(r.msg, Contact(r.msg, r.hit));
			// One frame passes so that a relay that destroys its object has done so before go ==
			// null is read.
			Host.Step();
			// Both sides use one format, so a mismatch reports its row; the CubeBall row, for
			// example, expects "CubeBall.OnCollisionEnter: |Enter_Event|True".
			Assert.Equal($"{r.t.Name}.{r.msg}: |{r.ev}|{r.gone}", $"{r.t.Name}.{r.msg}: {before}|{string.Join(",", fired)}|{go == null}");
		}
	}

	[Fact] // J56: the mended LeftStick
	public void LeftStickFiresOnRotaCol()
	{
		GameObject go = Go("LeftStick", typeof(LeftStick));
		List<string> fired = Wire(go.GetComponent<LeftStick>());
		go.SetActive(true);
		// "Frame" must leave the relay silent, while "RotaCol02" fires Enter_Event exactly once.
		go.SendMessage("OnTriggerEnter", Contact("OnTriggerEnter", "Frame"));
		Assert.Empty(fired);
		go.SendMessage("OnTriggerEnter", Contact("OnTriggerEnter", "RotaCol02"));
		Assert.Equal(new[] { "Enter_Event" }, fired);
	}

	[Fact] // J56, J27: a pin contact that stays into the next frame still counts; the exit fires once none is left
	public void PinCountsContactsThatStay()
	{
		GameObject go = Go("PinCol", typeof(Pin));
		List<string> fired = Wire(go.GetComponent<Pin>());
		go.SetActive(true);
		// Trace: the enter on Pin0 fires once and the stay in the next frame fires again. After
		// two further frames with no contact, Exit_Event follows, giving three entries.
		go.SendMessage("OnTriggerEnter", Contact("OnTriggerEnter", "Pin0"));
		Host.Step();
		go.SendMessage("OnTriggerStay", Contact("OnTriggerStay", "Pin0"));
		Host.Step();
		Assert.Equal(new[] { "Enter_Event", "Enter_Event" }, fired);
		Host.Step(2);
		Assert.Equal(new[] { "Enter_Event", "Enter_Event", "Exit_Event" }, fired);
	}

	/// <summary>
	/// Rigidbody is listed before T, so the body already exists when T is added.
	/// </summary>
	static T Body<T>() where T : Component { return Go(typeof(T).Name, typeof(Rigidbody), typeof(T)).GetComponent<T>(); }

	[Fact] // J57
	public void MotionHelpersLaunchAndPushTheirBodies()
	{
		var a = Body<AirPlane>();
		a.first_speed = new Vector3(0, 0, 5);
		a.speed = 60;
		a.resistor_y = -60;
		// The 90° turn about y sends the plane's push along world x. The expected (3, -3, 5) after
		// three steps keeps first_speed's 5 on z and adds 3 from speed 60 and -3 from resistor_y
		// -60. That fits 60 × 3 / 60, the same rate that turns LocalGravity's -60 into -3.
		a.transform.localEulerAngles = new Vector3(0, 90, 0);
		var b = Body<Bowlling>();
		b.first_speed = new Vector3(1, 2, 3);
		var g = Body<LocalGravity>();
		g.localGravity = new Vector3(0, 0, -60);
		foreach (Component c in new Component[] { a, b, g }) c.gameObject.SetActive(true);
		Near(new Vector3(0, 0, 5), a.GetComponent<Rigidbody>().velocity);
		Host.Step(3);
		Near(new Vector3(3, -3, 5), a.GetComponent<Rigidbody>().velocity);
		Near(new Vector3(0, 0, -3), g.GetComponent<Rigidbody>().velocity);
		// The LocalGravity body has built-in gravity off, so only its own -60 acts.
		Assert.False(g.GetComponent<Rigidbody>().useGravity);
		var rb = b.GetComponent<Rigidbody>();
		Near(b.first_speed, rb.velocity);
		// Zeroing the velocity and toggling enabled checks that the launch velocity is applied
		// again each time the component is enabled, not only once.
		rb.velocity = Vector3.zero;
		b.enabled = false;
		b.enabled = true;
		Near(b.first_speed, rb.velocity);
	}

	[Fact] // J58
	public void OffsetsScrollAndWrapSpritesAndMapSwitch()
	{
		var t = Go("T", typeof(MeshRenderer), typeof(TextureOffset)).GetComponent<TextureOffset>();
		t.speed = new Vector2(2400, -600);
		var gt = Go("G", typeof(MeshRenderer), typeof(GlobalTextureOffset)).GetComponent<GlobalTextureOffset>();
		// The speed field of GlobalTextureOffset is written through Host.SetField rather than
		// assigned.
		Host.SetField(gt, "speed", new Vector2(-2400, 0));
		var sc = Go("S", typeof(SpriteRenderer), typeof(SpriteController)).GetComponent<SpriteController>();
		sc.sprite = new List<Sprite>();
		foreach (string n in new[] { "a", "b" }) {
			Sprite s = Sprite.Create(null, new Rect(0, 0, 1, 1), Vector2.zero);
			s.name = n;
			sc.sprite.Add(s);
		}
		foreach (Component c in new Component[] { t, gt, sc }) c.gameObject.SetActive(true);
		// The offset of gt is 0.8 in x after two frames and back to 0 after a third, so the value
		// wraps instead of growing without end.
		Host.Step(2);
		Near(new Vector3(0.8f, 0, 0), gt.GetComponent<Renderer>().material.GetTextureOffset("_MainTex"));
		Host.Step();
		Near(Vector3.zero, gt.GetComponent<Renderer>().material.GetTextureOffset("_MainTex"));
		// The offset of t is also advanced by direct Run calls: y goes from 0.2 to 0.3 while x
		// goes from -0.8 back to 0.
		t.Run();
		t.Run();
		Near(new Vector3(-0.8f, 0.2f, 0), t.GetComponent<Renderer>().material.GetTextureOffset("_MainTex"));
		t.Run();
		Near(new Vector3(0, 0.3f, 0), t.GetComponent<Renderer>().material.GetTextureOffset("_MainTex"));
		sc.Change("b");
		Assert.Equal(("b", 1), (sc.GetNowSprite(), sc.GetNowSpriteNum()));
		sc.ChangeNum(0);
		// An unknown name leaves the current sprite and index unchanged and writes "Error: zzz is
		// not." to the log.
		sc.Change("zzz");
		Assert.Equal(("a", 0), (sc.GetNowSprite(), sc.GetNowSpriteNum()));
		Assert.Contains("Error: zzz is not.", Host.Log);
		var map = Go("Map", typeof(UI_Map)).GetComponent<UI_Map>();
		map.obj = Go("Root");
		// MapChange shows or hides obj according to its argument.
		map.MapChange(true);
		Assert.True(map.obj.activeSelf);
		map.MapChange(false);
		Assert.False(map.obj.activeSelf);
	}

	[Fact] // J58
	public void ShakeLoopsForItsTimeAndFadesGoThereAndBack()
	{
		var sh = Go("Shake", typeof(ShakeScreen)).GetComponent<ShakeScreen>();
		var tp = sh.GetComponent<TweenPosition>();
		// The tweens are disabled first, so only the calls below start them.
		tp.enabled = false;
		sh.transform.localPosition = new Vector3(1, 2, 3);
		sh.shake_position = new Vector3(10, 0, 0);
		var red = new Color(1, 0, 0, 1);
		var fade = Go("Fade", typeof(UI2DSprite), typeof(ImageFade)).GetComponent<ImageFade>();
		fade.GetComponent<TweenColor>().enabled = false;
		fade.start_color = red;
		fade.end_color = new Color(0, 0, 1, 0);
		var ui = Go("UIC", typeof(UI_Color)).GetComponent<UI_Color>();
		ui.obj = Go("Obj", typeof(UI2DSprite), typeof(TweenColor), typeof(Collider2D));
		ui.obj.GetComponent<TweenColor>().enabled = false;
		ui.obj.GetComponent<UI2DSprite>().color = red;
		ui.change_color = Color.white;
		foreach (Component c in new Component[] { sh, fade, ui, ui.obj.transform }) c.gameObject.SetActive(true);
		// ShakeStart(0.5, 0.1): during the shake the position tween runs looped and the object
		// sits right of its start x of 1. After 0.6 s the tween is off and no longer looped, and
		// the position is the start plus shake_position, (11, 2, 3).
		sh.StartCoroutine(sh.ShakeStart(0.5f, 0.1f));
		Host.Step(9);
		Assert.True(tp.enabled && tp.style == UITweener.Style.Loop && sh.transform.localPosition.x > 1);
		Host.Run(0.6f);
		Assert.False(tp.enabled || tp.style == UITweener.Style.Loop);
		Near(new Vector3(11, 2, 3), sh.transform.localPosition);
		UI2DSprite fs = fade.GetComponent<UI2DSprite>();
		// FadeStart moves the sprite to end_color within 0.5 s and FadeReverse moves it back to
		// start_color; FadeReset then gives plain white, neither of the two.
		fade.StartCoroutine(fade.FadeStart(0.5f));
		Host.Run(0.6f);
		Assert.Equal("0,0,1,0", C(fs.color));
		fade.StartCoroutine(fade.FadeReverse(0.5f));
		Host.Run(0.6f);
		Assert.Equal("1,0,0,1", C(fs.color));
		fade.FadeReset();
		Assert.Equal("1,1,1,1", C(fs.color));
		// Init runs before the coroutines and before the checks on ui.sprite and ui.col2d. The
		// collider is on while the color changes and off once white is reached, and ColorReturn
		// restores the red.
		ui.Init();
		ui.StartCoroutine(ui.ColorChange(0.5f));
		Host.Step();
		Assert.True(ui.col2d.enabled);
		Host.Run(0.6f);
		Assert.Equal(("1,1,1,1", false), (C(ui.sprite.color), ui.col2d.enabled));
		ui.StartCoroutine(ui.ColorReturn(0.5f));
		Host.Run(0.6f);
		Assert.Equal("1,0,0,1", C(ui.sprite.color));
	}

	[Fact] // J60
	public void AdRectBaseLaysOutAdChildrenInNameOrderAndInstallCheckAsksDevice()
	{
		GameObject root = Go("Ads", typeof(AdRectBase));
		foreach (string n in new[] { "C", "A" }) Host.Create(n, root, typeof(AdRectBaseoObj)).SetActive(true);
		Host.Create("B", root).SetActive(true);
		root.SetActive(true);
		var ab = root.GetComponent<AdRectBase>();
		// SetUp runs twice to show that a repeat adds no duplicates. Only children carrying
		// AdRectBaseoObj are listed ("B" has none), and they are sorted by name even though "C"
		// was made before "A".
		ab.SetUp();
		ab.SetUp();
		Assert.Equal(new[] { "A", "C" }, ab.BaseObjList.ConvertAll(o => o.name));
		Assert.Contains("AdRect: SetAdLayer A", Host.Log);
		var ic = Go("IC", typeof(InstallCheckPlugin)).GetComponent<InstallCheckPlugin>();
		// The install check returns false here, and the Android Java call it makes shows up in the
		// log.
		Assert.False(ic.isInstalled("com.example.app"));
		Assert.Contains("AndroidJavaObject com.selnono.unityplugin.InstallCheck.isInstalled(com.example.app)", Host.Log);
	}
}
