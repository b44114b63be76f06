using UnityEngine;

/// <summary>
/// Moves its object with the mouse drag, keeping the local position within limit_min..limit_max.
/// </summary>
public class Drug : MonoBehaviour {

	public Vector3 limit_min;
	public Vector3 limit_max;

	private Vector3 start_mouse;
	private Vector3 start_pos;

	void OnMouseDown() {
		start_mouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		start_pos = transform.position;
	}

	void OnMouseDrag() {
		// The move is measured from the press point in world space, then clamped locally.
		Vector3 now_mouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		transform.position = start_pos + (now_mouse - start_mouse);
		Vector3 pos = transform.localPosition;
		transform.localPosition = new Vector3(Limit(pos.x, limit_min.x, limit_max.x),
			Limit(pos.y, limit_min.y, limit_max.y),
			Limit(pos.z, limit_min.z, limit_max.z));
	}

	float Limit(float value, float min, float max) {
		if (value < min) return min;
		if (value > max) return max;
		return value;
	}
}
