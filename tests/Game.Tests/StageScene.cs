/*
 * Build first names the scene in Host, then Make creates every shared object and links the
 * managers to one another, keeping the root objects in roots without activating them. The caller's
 * setup runs next, while the roots are still inactive, so it can add objects and set fields before
 * any component starts. After that, the roots are activated in creation order, and the GameManager
 * object, which is not in roots, is activated on its own at the end. Obj, Add and UpShot are the
 * helpers setup uses, and every tween they create is disabled and zeroed by Quiet.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// A stage scene as its scene file holds it: cameras, the manager (GameManager subclass + EventManager)
/// with its parts, the UI and UI_* parts, screens, close-up groups, item box, points, hint, audio and banner.
/// setup adds the stage's own objects and sets fields before everything is activated (the manager last).
/// </summary>
public class StageScene
{
	public GameManager Manager;
	public EventManager Events;
	public UIManager Ui;
	public BtnManager Btn;
	public ScreenManager Scr;
	public UpscreenManager Up;
	public ItemManager Item;
	public PointManager Point;
	public Hint Hint;
	public GameBanner Banner;
	public GameObject Blocker, Fade, Question;
	public List<GameObject> Screens = new List<GameObject>();
	/// <summary>
	/// Holds the root objects created as active, for Build to switch on. An inactive root is never
	/// added, so it stays off unless the test turns it on; children are not listed here.
	/// </summary>
	readonly List<GameObject> roots = new List<GameObject>();
	/// <summary>
	/// Counts the close-ups placed by UpShot. It is incremented before use, so the first sits at y
	/// 1000 and the second at 2000.
	/// </summary>
	int shots;

	public static StageScene Build(string sceneName, Type managerType, Action<StageScene> setup = null)
	{
		Host.SetScene(sceneName);
		StageScene s = new StageScene();
		s.Make(managerType);
		if (setup != null) setup(s);
		foreach (GameObject r in s.roots) r.SetActive(true);
		s.Manager.gameObject.SetActive(true);
		return s;
	}

	/// <summary>A new object under parent (a root when null), active unless told otherwise.</summary>
	/// <summary>Whether stage n has been saved as cleared.</summary>
	public static bool Cleared(int n) { return PlayerPrefs.GetString("StageClear" + n) == "Clear"; }

	/// <summary>An event that calls f, as a persistent listener set in the scene would.</summary>
	public static UnityEvent Ev(Action f) { UnityEvent e = new UnityEvent(); e.AddListener(f); return e; }

	/// <summary>
	/// A root is only queued in roots (when active) and is left for Build to activate. A child gets
	/// its own active flag at once.
	/// </summary>
	public GameObject Obj(string name, GameObject parent, bool active, params Type[] comps)
	{
		GameObject go = Host.Create(name, parent, comps);
		if (parent == null) { if (active) roots.Add(go); } else go.SetActive(active);
		// Only these three tween types are quieted; a lookup that finds nothing fails the Object
		// truth test and is skipped.
		foreach (UITweener t in new UITweener[] { go.GetComponent<TweenScale>(), go.GetComponent<TweenAlpha>(), go.GetComponent<TweenColor>() })
			if (t) Quiet(t);
		return go;
	}

	/// <summary>
	/// Defaulting active to true lets setup code pass component types right after the parent, as in
	/// Obj("Mission", null, col).
	/// </summary>
	public GameObject Obj(string name, GameObject parent = null, params Type[] comps) { return Obj(name, parent, true, comps); }

	/// <summary>
	/// T goes first in the component list and the extra types follow in order, so
	/// Add&lt;UILabel&gt;("x", p, ts) asks Obj for [UILabel, TweenScale] and returns the UILabel.
	/// </summary>
	public T Add<T>(string name, GameObject parent = null, params Type[] more) where T : Component
	{
		Type[] all = new Type[more.Length + 1];
		all[0] = typeof(T);
		more.CopyTo(all, 1);
		return Obj(name, parent, true, all).GetComponent<T>();
	}

	/// <summary>A close-up named name in the close-up group (made on first use), off screen until shown.</summary>
	public GameObject UpShot(string group, string name, params Type[] comps)
	{
		// The group is looked up by name among UpScreen's direct children and created under
		// UpScreen the first time. Each close-up is then placed at x 5000, on its own row at y =
		// 1000 × its count, and at z -1.
		Transform g = Up.transform.Find(group);
		GameObject go = Obj(name, g == null ? Obj(group, Up.gameObject) : g.gameObject, comps);
		go.transform.position = new Vector3(5000f, 1000f * ++shots, -1f);
		return go;
	}

	// Tweens in a scene wait to be played; scales and alphas go from 0 to 1.
	static void Quiet(UITweener t)
	{
		t.enabled = false;
		if (t is TweenScale ts) ts.from = Vector3.zero;
		if (t is TweenAlpha ta) ta.from = 0f;
	}

	/// <summary>
	/// Callers only pass objects made with a Collider2D, because the result is used without a null
	/// check.
	/// </summary>
	static Collider2D Off(GameObject go)
	{
		Collider2D c = go.GetComponent<Collider2D>();
		c.enabled = false;
		return c;
	}

	UILabel Label(string name, GameObject parent) { return Add<UILabel>(name, parent); }

	UI2DSprite Sprite(string name, GameObject parent, params Type[] more) { return Add<UI2DSprite>(name, parent, more); }

	void Make(Type managerType)
	{
		Type col = typeof(Collider2D), ts = typeof(TweenScale), ta = typeof(TweenAlpha), fade = typeof(ImageFade);
		GameObject cam = Obj("Main Camera", null, typeof(Camera));
		cam.tag = "MainCamera";
		GameObject uicam = Obj("UI Camera", null, typeof(Camera));

		GameObject ui = Obj("UI Root", null, typeof(UIManager), typeof(BtnManager));
		Ui = ui.GetComponent<UIManager>();
		Btn = ui.GetComponent<BtnManager>();
		// The blocker is created inactive under the UI root and shared by ScreenManager and
		// UI_Question below.
		Blocker = Obj("Blocker", ui, false, col);

		Ui.tool = Add<UI_Toolbar>("Toolbar", ui);
		// Both toolbars fade to white through their ImageFade, and the bottom bar also carries a
		// TweenAlpha.
		Ui.tool.top = new UI_Toolbar.TopToolbar { obj = Sprite("TopBar", Ui.tool.gameObject, fade).gameObject };
		Ui.tool.bottom = new UI_Toolbar.BottomToolbar { obj = Sprite("BottomBar", Ui.tool.gameObject, fade, ta).gameObject };
		Ui.tool.top.obj.GetComponent<ImageFade>().end_color = Color.white;
		Ui.tool.bottom.obj.GetComponent<ImageFade>().end_color = Color.white;

		Ui.menu = Add<UI_Menu>("Menu", ui);
		Ui.menu.obj = Obj("MenuPanel", Ui.menu.gameObject, false);
		Ui.menu.close = Obj("MenuClose", Ui.menu.obj, col);
		Ui.menu.st_num_10 = Label("StNum10", Ui.menu.obj);
		Ui.menu.st_num_01 = Label("StNum01", Ui.menu.obj);

		UI_Joint j = Ui.joint = Add<UI_Joint>("Joint", ui);
		j.obj = Obj("JointScreen", j.gameObject, false);
		j.st_num_10 = Label("JStNum10", j.obj);
		j.st_num_01 = Label("JStNum01", j.obj);
		j.title_anchor = Sprite("TitleAnchor", j.obj);
		j.btn_anchor = Sprite("BtnAnchor", j.obj);
		j.mask_anchor = Sprite("MaskAnchor", j.obj);
		j.episode = Label("Episode", j.obj);
		j.subtitle = Label("Subtitle", j.obj);
		j.title = Label("Title", j.obj);
		// Each array gets 36 numbered texts; index 3, for example, holds "Subtitle3" and "Title3",
		// so any index from 0 to 35 finds text.
		j.subtitle_text = new string[36];
		j.title_text = new string[36];
		for (int i = 0; i < 36; i++) {
			j.subtitle_text[i] = "Subtitle" + i;
			j.title_text[i] = "Title" + i;
		}

		UI_Clear c = Ui.clear = Add<UI_Clear>("Clear", ui);
		// The clear screen, its back and its button all start with their Collider2D off, so none
		// of them takes presses at first; the screen is also linked to the joint screen made
		// above.
		c.obj = Sprite("ClearScreen", c.gameObject, col, ta).gameObject;
		Off(c.obj);
		c.back = Sprite("ClearBack", c.obj, col, ta).gameObject;
		Off(c.back);
		c.btn_clear = Sprite("BtnClear", c.obj, col, ts, ta).gameObject;
		Off(c.btn_clear);
		c.btn_label = Add<TweenScale>("BtnClearLabel", c.btn_clear, typeof(UILabel));
		c.joint = j.obj;

		Ui.text = Add<UI_Text>("Text", ui);
		Ui.text.text_labels = Label("TextLabel", Ui.text.gameObject);

		Ui.chara = Add<UI_Character>("Character", ui);
		Ui.chara.setting = new List<UI_Character.Character>();
		// Two characters, each with left, right and center sprites named like "Jin_L", and with a
		// tag equal to the name.
		foreach (string n in new[] { "Jin", "Aya" }) {
			GameObject p = Ui.chara.gameObject;
			Ui.chara.setting.Add(new UI_Character.Character { name = n, tag = n,
				left = Sprite(n + "_L", p), right = Sprite(n + "_R", p), center = Sprite(n + "_C", p) });
		}

		Ui.fade = Add<UI_Fade>("Fade", ui);
		// The fade screen starts inactive, and its ImageFade runs from opaque black to transparent
		// black.
		Fade = Ui.fade.obj = Obj("FadeScreen", Ui.fade.gameObject, false, typeof(UI2DSprite), fade, col);
		Fade.GetComponent<ImageFade>().start_color = new Color(0f, 0f, 0f, 1f);
		Fade.GetComponent<ImageFade>().end_color = new Color(0f, 0f, 0f, 0f);

		Ui.question = Add<UI_Question>("Question", ui);
		Question = Obj("QuestionPanel", Ui.question.gameObject, ts);
		// The question panel's tween, its two colliders (turned off first) and the shared blocker
		// are written into UI_Question through Host.SetField.
		Host.SetField(Ui.question, "questionobj", Question.GetComponent<TweenScale>());
		Host.SetField(Ui.question, "base_col", Off(Obj("QuestionBase", Ui.question.gameObject, col)));
		Host.SetField(Ui.question, "close_btn", Off(Obj("QuestionClose", Question, col)));
		Host.SetField(Ui.question, "blocker", Blocker);

		Scr = Add<ScreenManager>("Screens");
		Scr.blocker = Blocker;
		Scr.screen_set = Screens;
		// Thirteen screens, Screen_00 to Screen_12, are spaced 2000 apart on x; Screen_05, for
		// example, sits at x 10000. ScreenManager gets the same Screens list the test sees.
		for (int i = 0; i <= 12; i++) {
			GameObject sc = Obj("Screen_" + i.ToString("00"), Scr.gameObject);
			sc.transform.localPosition = new Vector3(2000f * i, 0f, 0f);
			Screens.Add(sc);
		}

		Up = Add<UpscreenManager>("UpScreen");

		Item = Add<ItemManager>("ItemBox");
		Item.item_setting = new ItemSetting();
		Item.btn_item_sprite = Add<UISprite>("BtnItem", Item.gameObject);
		for (int i = 0; i < 3; i++) {
			// Three item boxes go into item_box in order, each with a Collider2D, a UseItem sprite
			// and an inactive ItemSelect child.
			GameObject box = Obj("Item_" + i, Item.gameObject, col);
			Obj("UseItem", box, typeof(UISprite));
			Obj("ItemSelect", box, false);
			Item.item_box.Add(box);
		}

		Point = Add<PointManager>("PointManager");
		Point.point_label = Label("PointLabel", Point.gameObject);

		Hint = Add<Hint>("Hint");
		Hint.pointmana = Point;
		// The hint panels start inactive and the base collider is turned off; the ads button sits
		// under point0.
		Hint.body = Obj("HintBody", Hint.gameObject, false, ts);
		Hint.before = Obj("HintBefore", Hint.gameObject, false, ts);
		Hint.point0 = Obj("HintPoint0", Hint.gameObject, false, ts);
		Hint.adsbtn = Obj("HintAds", Hint.point0, col);
		Hint.hintbase = Obj("HintBase", Hint.gameObject, col);
		Off(Hint.hintbase);
		Hint.messa = Label("HintMessage", Hint.body);

		Obj("AudioController", null, typeof(AudioController));
		Banner = Add<GameBanner>("GameBanner");

		// The manager object bypasses Obj, so it is not in roots and stays inactive until Build
		// turns it on last. GetComponent<GameManager> finds the managerType component, which
		// Build's callers give as a GameManager subclass.
		GameObject m = Host.Create("GameManager", null, managerType, typeof(EventManager));
		Manager = m.GetComponent<GameManager>();
		Events = m.GetComponent<EventManager>();
		Manager.main_camera = cam;
		Manager.ui_camera = uicam;
		Manager.ui = Ui;
		Manager.screen = Scr;
		Manager.up_screen = Up;
		Manager.item = Item;
		Manager.events = Events;
		Manager.point = Point;
		// Events also goes to the UI and button managers, so all three share the one EventManager
		// on the manager object.
		Ui.event_mana = Events;
		Btn.events = Events;
	}
}
