// The host's side of the engine stand-in: what Unity's player loop, scene loader and inspector do, and the members only a host uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

[assembly: InternalsVisibleTo("Game.Tests")]

namespace UnityEngine
{
	public static class Host
	{
		public static List<string> Log { get; } = new List<string>();

		public static List<string> OpenedURLs { get; } = new List<string>();

		// Destroys everything at once (no messages), clears prefs, input, time, scene (and sceneLoaded subscribers), logs, URLs, screen, microphone.
		public static void Reset()
		{
			foreach (GameObject go in Engine.objects) {
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			Engine.Clear();
			PlayerPrefs.prefs.Clear();
			Input.held = Input.wasHeld = Input.down = Input.up = false;
			Input.mousePosition = Vector3.zero;
			Input.acceleration = Vector3.zero;
			Input.touchList = new Touch[0];
			Time.frameCount = 0;
			SceneManager.active = "";
			SceneManager.pending = null;
			SceneManager.Unsubscribe();
			Log.Clear();
			OpenedURLs.Clear();
			SetScreen(640, 1136, 326);
			Application.systemLanguage = SystemLanguage.Japanese;
			Microphone.clip = null;
			Random.rng = new System.Random(0);
			string dir = Application.persistentDataPath;
			if (Directory.Exists(dir)) Directory.Delete(dir, true);
			Directory.CreateDirectory(dir);
		}

		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++) Engine.Frame();
		}

		public static void Run(float seconds)
		{
			Step(Math.Max(0, (int)Math.Ceiling(seconds * 60 - 1e-3)));
		}

		public static void SetScene(string name) { SceneManager.active = name; }

		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour b in Engine.behaviours.ToArray())
				if (b.live) Engine.Send(b, "OnApplicationPause", paused);
		}

		public static void SetMouse(Vector3 position, bool held)
		{
			Input.mousePosition = position;
			Input.held = held;
		}

		public static void SetTouches(params Touch[] touches) { Input.touchList = touches == null ? new Touch[0] : (Touch[])touches.Clone(); }

		public static void SetAcceleration(Vector3 value) { Input.acceleration = value; }

		public static void SetScreen(int width, int height, float dpi)
		{
			Screen.width = width;
			Screen.height = height;
			Screen.dpi = dpi;
		}

		public static void FeedMicrophone(float[] samples)
		{
			AudioClip clip = Microphone.clip;
			if (clip == null) return;
			foreach (float s in samples) {
				clip.data[clip.pos] = s;
				clip.pos = (clip.pos + 1) % clip.data.Length;
			}
		}

		public static void SetField(object target, string name, object value)
		{
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = target.GetType(); t != null; t = t.BaseType) {
				FieldInfo f = t.GetField(name, all);
				if (f != null) { f.SetValue(target, To(value, f.FieldType)); return; }
				PropertyInfo p = t.GetProperty(name, all);
				if (p != null && p.SetMethod != null) { p.SetValue(target, To(value, p.PropertyType)); return; }
			}
			throw new ArgumentException("no field or property " + name + " on " + target.GetType());
		}

		static object To(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value)) return value;
			return type.IsEnum ? Enum.ToObject(type, value) : Convert.ChangeType(value, type);
		}

		public static GameObject Create(string name, GameObject parent = null, params Type[] components)
		{
			var go = new GameObject(name, false);
			if (parent != null) go.transform.SetParent(parent.transform, false);
			foreach (Type t in components) go.AddComponent(t);
			return go;
		}
	}

	public sealed partial class GameObject
	{
		public string tag { get; set; } = "Untagged";

		public bool activeSelf { get { return active; } }

		// To every MonoBehaviour of an active object, enabled or not; the method may take the value or nothing.
		public void SendMessage(string methodName, object value = null)
		{
			// A component without the method is skipped silently here, unlike Unity, whose default
			// SendMessage logs an error when nothing receives the message.
			if (!ActiveInHierarchy) return;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour b && !b.destroyed) Engine.Send(b, methodName, value);
		}
	}

	public partial class Camera
	{
		public float orthographicSize { get; set; } = 5;
	}

	public partial struct Color
	{
		public float r, g, b, a;
	}

	public partial class Collision
	{
		public Collision(Transform other) { transform = other; }
	}

	public partial class Material
	{
		public Vector2 GetTextureOffset(string name) { return offsets.TryGetValue(name, out Vector2 v) ? v : Vector2.zero; }
	}

	public partial class Texture2D
	{
		public Color[] GetPixels() { return (Color[])pixels.Clone(); }

		/// <summary>
		/// An array of the wrong length is copied only as far as it fits, unlike Unity, which
		/// rejects a SetPixels array whose length does not match the texture.
		/// </summary>
		public void SetPixels(Color[] colors) { Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length)); }

		public bool Resize(int width, int height)
		{
			w = width;
			h = height;
			pixels = new Color[w * h];
			return true;
		}
	}

	// The player loop: one frame is 1/60 s of game time.
	internal static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		static readonly List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static GameObject mouseTarget;

		internal static void Clear()
		{
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			pendingDestroy.Clear();
			startQueue.Clear();
			mouseTarget = null;
		}

		// The most derived method of that name, of any access, with at most one parameter.
		static MethodInfo Method(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && (found == null || found.GetParameters().Length == 0)) found = m;
			methods[(type, name)] = found;
			return found;
		}

		internal static void Send(MonoBehaviour b, string name, object arg = null)
		{
			MethodInfo m = Method(b.GetType(), name);
			if (m == null) return;
			object r;
			try {
				r = m.Invoke(b, m.GetParameters().Length == 1 ? new[] { arg } : null);
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
				return;
			}
			if (r is IEnumerator it) StartCoroutine(b, it);
		}

		// Serialized UnityEvent fields are never null in Unity: the loader creates them.
		internal static void InitSerialized(Component c)
		{
			for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (f.FieldType == typeof(Events.UnityEvent) && f.GetValue(c) == null && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
						f.SetValue(c, new Events.UnityEvent());
		}

		internal static void Activate(GameObject go)
		{
			if (!go.ActiveInHierarchy) return;
			foreach (Component c in go.components.ToArray()) {
				if (!go.ActiveInHierarchy) return;
				Activate(c);
			}
			foreach (Transform t in go.transform.children.ToArray())
				if (t.go.active) Activate(t.go);
		}

		internal static void Activate(Component c)
		{
			if (!(c is MonoBehaviour b) || b.destroyed) return;
			if (!b.awoken) {
				b.awoken = true;
				Send(b, "Awake");
			}
			if (b.enabled && !b.destroyed && b.go.ActiveInHierarchy) Enable(b);
		}

		static void Enable(MonoBehaviour b)
		{
			if (b.live) return;
			b.live = true;
			Send(b, "OnEnable");
			if (!b.started && !b.startQueued) {
				b.startQueued = true;
				startQueue.Add(b);
			}
		}

		static void Disable(MonoBehaviour b)
		{
			if (!b.live) return;
			b.live = false;
			Send(b, "OnDisable");
		}

		internal static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour b) {
					Disable(b);
					StopAll(b);
				}
			foreach (Transform t in go.transform.children.ToArray()) Deactivate(t.go);
		}

		internal static void EnabledChanged(Behaviour bh)
		{
			if (!(bh is MonoBehaviour b) || !b.awoken || b.destroyed || !b.go.ActiveInHierarchy) return;
			if (b.enabled) Enable(b); else Disable(b);
		}

		static void StopAll(MonoBehaviour b)
		{
			foreach (Coroutine co in coroutines)
				if (co.owner == (object)b) co.done = true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine)
		{
			if (!b.go.ActiveInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + b.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = b, root = routine };
			co.stack.Push(routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			while (!co.done) {
				IEnumerator top = co.stack.Peek();
				bool more;
				try {
					more = top.MoveNext();
				} catch (Exception e) {
					Debug.LogException(e);
					co.done = true;
					return;
				}
				if (co.done) return;
				if (!more) {
					co.stack.Pop();
					if (co.stack.Count > 0) continue;
					co.done = true;
					foreach (Coroutine p in coroutines.ToArray())
						if (!p.done && p.wait == (object)co) Advance(p);
					return;
				}
				object y = top.Current;
				if (y is IEnumerator nested) {
					co.stack.Push(nested);
					continue;
				}
				co.wait = y;
				co.frame = Time.frameCount;
				if (y is WaitForSeconds w) co.until = Time.Now + w.seconds;
				return;
			}
		}

		static bool Ready(Coroutine co)
		{
			object w = co.wait;
			if (w is WaitForEndOfFrame || co.frame >= Time.frameCount) return false;
			if (w is WaitForSeconds) return Time.Now + 1e-6 >= co.until;
			if (w is Coroutine c) return c.done;
			if (w is WWW www) return www.isDone;
			return true;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToArray()) {
				if (co.done) continue;
				if (co.owner.destroyed || !co.owner.go.ActiveInHierarchy) { co.done = true; continue; }
				if (endOfFrame ? co.wait is WaitForEndOfFrame : Ready(co)) Advance(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		static void Each(string message, bool needStarted)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.live && !b.destroyed && (b.started || !needStarted)) Send(b, message);
		}

		internal static void Frame()
		{
			Time.frameCount++;
			Input.down = Input.held && !Input.wasHeld;
			Input.up = !Input.held && Input.wasHeld;
			Input.wasHeld = Input.held;
			for (int i = 0; i < startQueue.Count; i++) {
				MonoBehaviour b = startQueue[i];
				b.startQueued = false;
				if (b.live && !b.destroyed && !b.started) {
					b.started = true;
					Send(b, "Start");
				}
			}
			startQueue.Clear();
			// Exactly one FixedUpdate per frame and no LateUpdate message, unlike Unity, which
			// runs FixedUpdate on its own fixed timestep, zero or more times a frame, and sends
			// LateUpdate after Update.
			Each("FixedUpdate", true);
			MouseEvents();
			Each("Update", true);
			RunCoroutines(false);
			RunCoroutines(true);
			while (pendingDestroy.Count > 0 || SceneManager.pending != null) {
				Object[] list = pendingDestroy.ToArray();
				pendingDestroy.Clear();
				foreach (Object o in list) DestroyNow(o);
				if (SceneManager.pending != null) SwitchScene();
			}
			Input.down = Input.up = false;
		}

		// Button 0 going down picks the collider under the mouse (3D first, then 2D) through Camera.main.
		static void MouseEvents()
		{
			if (Input.down) {
				mouseTarget = null;
				Camera cam = Camera.main;
				if (cam != null) {
					if (Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out RaycastHit hit, Mathf.Infinity)) mouseTarget = hit.collider.gameObject;
					else {
						Collider2D c2 = Physics2D.OverlapPoint(cam.ScreenToWorldPoint(Input.mousePosition));
						if (c2 != null) mouseTarget = c2.gameObject;
					}
				}
				if (mouseTarget != null) mouseTarget.SendMessage("OnMouseDown");
			} else if (Input.up) {
				if (mouseTarget != null) mouseTarget.SendMessage("OnMouseUp");
				mouseTarget = null;
			} else if (Input.held && mouseTarget != null) {
				mouseTarget.SendMessage("OnMouseDrag");
			}
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject go) {
				if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
				DestroyTree(go);
			} else if (o is Component c) {
				// Destroying a Transform is ignored without a message here, while Unity logs an
				// error.
				if (c is Transform) return;
				DestroyComponent(c);
				c.go.components.Remove(c);
			} else {
				o.destroyed = true;
			}
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Transform t in go.transform.children.ToArray()) DestroyTree(t.go);
			foreach (Component c in go.components.ToArray()) DestroyComponent(c);
			go.destroyed = true;
			objects.Remove(go);
		}

		static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour b) {
				Disable(b);
				StopAll(b);
				if (b.awoken) Send(b, "OnDestroy");
				behaviours.Remove(b);
			}
			c.destroyed = true;
		}

		static void SwitchScene()
		{
			string name = SceneManager.pending;
			SceneManager.pending = null;
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parentT == null && !go.dontDestroy) DestroyTree(go);
			SceneManager.active = name;
			SceneManager.Loaded(name);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single }

	public static partial class SceneManager
	{
		// Raised at the end of the frame after LoadScene; a host builds the scene here. Reset clears the subscribers.
		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		internal static void Loaded(string name) { sceneLoaded?.Invoke(new Scene(name), LoadSceneMode.Single); }

		internal static void Unsubscribe() { sceneLoaded = null; }
	}
}

namespace UnityEngine.Events
{
	public partial class UnityEvent
	{
		public void AddListener(Action call) { calls.Add(call); }
	}
}
