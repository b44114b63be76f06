// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour, attributes, UnityEvent (engine not available here).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objName = "";

		internal virtual string Name { get { return objName; } set { objName = value; } }

		public string name { get { return Name; } set { Name = value; } }

		internal static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		public static implicit operator bool(Object o) { return Alive(o); }

		public static bool operator ==(Object a, Object b)
		{
			bool la = Alive(a), lb = Alive(b);
			if (!la || !lb) return la == lb;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other)
		{
			if (other is Object o) return this == o;
			return other == null && destroyed;
		}

		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object obj)
		{
			if (Alive(obj)) Engine.pendingDestroy.Add(obj);
		}

		/// <summary>
		/// The flag is set on any object whatever its parent; Unity only keeps root objects across
		/// scene loads and warns otherwise.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (target is Component c) go = c.gameObject;
			if (Alive(go)) go.dontDestroy = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.objects.ToArray()) {
				if (!go.ActiveInHierarchy) continue;
				if (type.IsInstanceOfType(go)) return go;
				foreach (Component c in go.components)
					if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			}
			return null;
		}
	}

	public sealed partial class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active;
		internal bool dontDestroy;
		readonly Transform tr;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool active)
		{
			this.name = name;
			this.active = active;
			tr = new Transform();
			tr.go = this;
			components.Add(tr);
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }

		public Transform transform { get { return tr; } }

		internal bool ActiveInHierarchy
		{
			get {
				if (destroyed) return false;
				for (Transform t = tr; t != null; t = t.parentT)
					if (!t.go.active) return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (active == value || destroyed) return;
			bool before = ActiveInHierarchy;
			active = value;
			if (before != ActiveInHierarchy) {
				if (value) Engine.Activate(this); else Engine.Deactivate(this);
			}
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		internal Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) AddComponent(r.type);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			Engine.InitSerialized(c);
			components.Add(c);
			if (c is MonoBehaviour mb) Engine.behaviours.Add(mb);
			if (ActiveInHierarchy) Engine.Activate(c);
			return c;
		}

		internal Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T t) return t;
			return default(T);
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			if (!includeInactive && !ActiveInHierarchy) return default(T);
			T found = GetComponent<T>();
			if (found != null) return found;
			foreach (Transform child in tr.children) {
				found = child.go.GetComponentInChildren<T>(includeInactive);
				if (found != null) return found;
			}
			return default(T);
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		internal override string Name { get { return go.name; } set { go.name = value; } }

		public GameObject gameObject { get { return go; } }

		public Transform transform { get { return go.transform; } }

		public string tag { get { return go.tag; } }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set {
				if (isEnabled == value) return;
				isEnabled = value;
				Engine.EnabledChanged(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, startQueued, live;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine co in Engine.coroutines)
				if (co.owner == this && co.root == routine) co.done = true;
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator root;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal int frame;
		internal double until;
		internal bool done;
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame
	{
		public WaitForEndOfFrame() { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
		public SerializeField() { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal Type type;

		public RequireComponent(Type t) { type = t; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}

namespace UnityEngine.Events
{
	public partial class UnityEvent
	{
		readonly List<Action> calls = new List<Action>();

		public void Invoke()
		{
			foreach (Action a in calls.ToArray()) a();
		}
	}
}

// Namespaces src only imports; a namespace exists for the compiler once it holds a type.
namespace UnityEngine.UI { internal static class Namespace { } }
namespace UnityEngine.EventSystems { internal static class Namespace { } }
namespace UnityEngine.Advertisements { internal static class Namespace { } }
namespace UnityEngine.SocialPlatforms.Impl { internal static class Namespace { } }
