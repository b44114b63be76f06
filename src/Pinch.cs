using UnityEngine;

/// <summary>
/// zoom_value is the change in distance between the first two touches since the last frame,
/// divided by ZoomSpeed: positive while they spread, negative while they close, 0 otherwise.
/// Stages add it, times their own factor, to a scale every frame.
/// </summary>
public class Pinch : MonoBehaviour
{
	public float zoom_value;

	float ZoomSpeed = 100f;
	float BackDist = -1f;

	void Update ()
	{
		if (Input.touchCount < 2)
		{
			BackDist = -1f;
			zoom_value = 0f;
			return;
		}

		Touch Finger0 = Input.GetTouch(0);
		Touch Finger1 = Input.GetTouch(1);
		float NewDist = Vector2.Distance(Finger0.position, Finger1.position);

		// The frame a pinch starts only sets the baseline.
		if (BackDist < 0f || Finger0.phase == TouchPhase.Began || Finger1.phase == TouchPhase.Began)
		{
			zoom_value = 0f;
		}
		else
		{
			zoom_value = (NewDist - BackDist) / ZoomSpeed;
		}
		BackDist = NewDist;
	}
}
