// Stand-in for Unity's Transform (engine not available here).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 lpos;
		Quaternion lrot = Quaternion.identity;
		Vector3 lscale = new Vector3(1, 1, 1);
		Vector3? eulerHint;

		internal Transform() { }

		public Transform parent
		{
			get { return parentT; }
			set { SetParent(value, true); }
		}

		internal void SetParent(Transform p, bool keepWorld)
		{
			if (p == parentT) return;
			for (Transform t = p; t != null; t = t.parentT) if (t == this) return;
			bool before = go.ActiveInHierarchy;
			Vector3 wpos = position, wscale = LossyScale;
			Quaternion wrot = Rotation;
			if (parentT != null) parentT.children.Remove(this);
			parentT = p;
			if (p != null) p.children.Add(this);
			if (keepWorld) {
				position = wpos;
				Rotation = wrot;
				Vector3 ps = p == null ? new Vector3(1, 1, 1) : p.LossyScale;
				lscale = new Vector3(Div(wscale.x, ps.x), Div(wscale.y, ps.y), Div(wscale.z, ps.z));
			}
			bool after = go.ActiveInHierarchy;
			if (before != after) {
				if (after) Engine.Activate(go); else Engine.Deactivate(go);
			}
		}

		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

		internal Quaternion Rotation
		{
			get { return parentT == null ? lrot : parentT.Rotation * lrot; }
			set {
				lrot = parentT == null ? value : Quaternion.Inverse(parentT.Rotation) * value;
				eulerHint = null;
			}
		}

		internal Vector3 LossyScale
		{
			get { return parentT == null ? lscale : Vector3.Scale(parentT.LossyScale, lscale); }
		}

		internal Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = lpos + lrot * Vector3.Scale(lscale, p);
			return parentT == null ? v : parentT.TransformPoint(v);
		}

		internal Vector3 InverseTransformPoint(Vector3 w)
		{
			Vector3 v = (parentT == null ? w : parentT.InverseTransformPoint(w)) - lpos;
			v = Quaternion.Inverse(lrot) * v;
			return new Vector3(Div(v.x, lscale.x), Div(v.y, lscale.y), Div(v.z, lscale.z));
		}

		public Vector3 position
		{
			get { return parentT == null ? lpos : parentT.TransformPoint(lpos); }
			set { lpos = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}

		public Vector3 localPosition
		{
			get { return lpos; }
			set { lpos = value; }
		}

		public Vector3 localScale
		{
			get { return lscale; }
			set { lscale = value; }
		}

		public Vector3 eulerAngles
		{
			get { return parentT == null ? localEulerAngles : Rotation.ToEuler(); }
			set { Rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles
		{
			get { return eulerHint ?? lrot.ToEuler(); }
			set {
				lrot = Quaternion.Euler(value);
				eulerHint = new Vector3(Mathf.Repeat360(value.x), Mathf.Repeat360(value.y), Mathf.Repeat360(value.z));
			}
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			lrot = lrot * Quaternion.Euler(new Vector3(xAngle, yAngle, zAngle));
			eulerHint = null;
		}

		// The old overload: world axis through the own position, angle in radians (as Unity 5 did).
		public void RotateAround(Vector3 axis, float angle)
		{
			Rotation = Quaternion.AngleAxis(angle, axis) * Rotation;
		}

		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/')) {
				Transform next = null;
				foreach (Transform c in t.children)
					if (c.go.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		/// <summary>
		/// Enumerates a copy of the children taken at the start, so reparenting during a foreach
		/// does not change which children are visited; Unity's enumerator reads the live child list
		/// by index.
		/// </summary>
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
}
