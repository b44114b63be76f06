// Stand-in for NGUI's tweens (Tasharen Entertainment): UITweener, TweenAlpha, TweenColor, TweenPosition, TweenRotation, TweenScale.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop }

	public Style style = Style.Once;
	public float duration = 1f;
	float factor;
	int dir = 1;
	EventDelegate.Callback finished;

	public void PlayForward() { dir = 1; enabled = true; }

	public void PlayReverse() { dir = -1; enabled = true; }

	public void ResetToBeginning()
	{
		factor = dir < 0 ? 1f : 0f;
		Sample(factor);
	}

	public void SetOnFinished(EventDelegate.Callback del) { finished = del; }

	protected void Update()
	{
		// Advances by Time.deltaTime alone, with no start delay and no unscaled-time option,
		// unlike NGUI's tweener, which honours delay and ignoreTimeScale.
		factor += duration > 0f ? dir * Time.deltaTime / duration : dir;
		if (factor >= 0f && factor <= 1f) {
			Sample(factor);
		} else if (style == Style.Loop) {
			factor -= (float)System.Math.Floor(factor);
			Sample(factor);
		} else {
			factor = factor < 0f ? 0f : 1f;
			Sample(factor);
			enabled = false;
			if (finished != null) finished();
		}
	}

	protected abstract void Sample(float t);
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void Sample(float t)
	{
		float a = PluginMath.Lerp(from, to, t);
		UIWidget w = GetComponent<UIWidget>();
		SpriteRenderer s = GetComponent<SpriteRenderer>();
		if (w) {
			Color c = w.color;
			c.a = a;
			w.color = c;
		} else if (s) {
			Color c = s.color;
			c.a = a;
			s.color = c;
		}
	}
}

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	protected override void Sample(float t)
	{
		Color c = PluginMath.Lerp(from, to, t);
		UIWidget w = GetComponent<UIWidget>();
		SpriteRenderer s = GetComponent<SpriteRenderer>();
		if (w) w.color = c;
		else if (s) s.color = c;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float t) { transform.localPosition = PluginMath.Lerp(from, to, t); }
}

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float t) { transform.localEulerAngles = PluginMath.Lerp(from, to, t); }
}

public class TweenScale : UITweener
{
	public Vector3 from = new Vector3(1f, 1f, 1f);
	public Vector3 to = new Vector3(1f, 1f, 1f);

	protected override void Sample(float t) { transform.localScale = PluginMath.Lerp(from, to, t); }
}
