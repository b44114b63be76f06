// Stand-in for Unity's Input, Touch and Camera (engine not available here).
namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Moved = 1, Ended = 3 }

	public struct Touch
	{
		public int fingerId { get; set; }

		public Vector2 position { get; set; }

		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		internal static bool held, wasHeld, down, up;
		internal static Touch[] touchList = new Touch[0];

		public static Vector3 mousePosition { get; internal set; }

		public static Vector3 acceleration { get; internal set; }

		/// <summary>
		/// Only button 0 can report a press in this stub; Unity also reports the right and middle
		/// mouse buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }

		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }

		public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }

		public static int touchCount { get { return touchList.Length; } }

		public static Touch GetTouch(int index) { return touchList[index]; }
	}

	// Orthographic: the screen's height spans 2 * orthographicSize world units around the camera.
	public partial class Camera : Behaviour
	{
		internal const float near = 0.3f;

		public static Camera main
		{
			get {
				foreach (GameObject go in Engine.objects)
					if (go.tag == "MainCamera" && go.ActiveInHierarchy) {
						Camera c = go.GetComponent<Camera>();
						if (c != null && c.enabled) return c;
					}
				return null;
			}
		}

		/// <summary>
		/// Every camera is treated as orthographic here; Unity maps screen points differently for
		/// perspective cameras.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float unit = 2 * orthographicSize / Screen.height;
			Quaternion r = transform.Rotation;
			Vector3 off = Vector3.Mul(r * Vector3.right, (position.x - Screen.width / 2f) * unit)
				+ Vector3.Mul(r * Vector3.up, (position.y - Screen.height / 2f) * unit)
				+ Vector3.Mul(r * Vector3.forward, position.z);
			return transform.position + off;
		}

		public Ray ScreenPointToRay(Vector3 pos)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(pos.x, pos.y, near)), transform.Rotation * Vector3.forward);
		}
	}
}
