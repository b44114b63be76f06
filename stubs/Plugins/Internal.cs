// Plugins' own helpers (no stand-in): a hidden runner that calls SDK callbacks on a later frame, and lerps.
using System;
using System.Collections;
using UnityEngine;

internal class PluginRunner : MonoBehaviour
{
	static PluginRunner runner;

	// Runs the action on the next frame; returns the runner doing it (a destroyed runner drops it).
	public static PluginRunner Later(Action action)
	{
		if (!runner) {
			GameObject go = new GameObject("PluginRunner");
			DontDestroyOnLoad(go);
			runner = go.AddComponent<PluginRunner>();
		}
		runner.StartCoroutine(Next(action));
		return runner;
	}

	static IEnumerator Next(Action action)
	{
		yield return null;
		action();
	}
}

internal static class PluginMath
{
	public static float Lerp(float a, float b, float t) { return a + (b - a) * t; }
	public static Color Lerp(Color a, Color b, float t) { return new Color(Lerp(a.r, b.r, t), Lerp(a.g, b.g, t), Lerp(a.b, b.b, t), Lerp(a.a, b.a, t)); }
	public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return new Vector3(Lerp(a.x, b.x, t), Lerp(a.y, b.y, t), Lerp(a.z, b.z, t)); }
}
