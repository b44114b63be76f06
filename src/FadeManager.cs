using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

/// <summary>
/// Darkens the boot screen and then loads the next scene. The caller runs Darkly on its own object,
/// and nothing after the load uses this fader, so it is not kept across scenes.
/// </summary>
public class FadeManager : Singleton<FadeManager> {

	// 暗くする画面（任意）
	public SpriteRenderer curtain;

	// 0 = 明るい, 1 = 真っ暗
	float level;

	public IEnumerator Darkly(string scene, float interval) {
		float time = 0f;
		while (time < interval) {
			time += Time.deltaTime;
			SetLevel(time / interval);
			yield return null;
		}
		SetLevel(1f);
		SceneManager.LoadScene(scene);
	}

	void SetLevel(float value) {
		level = value > 1f ? 1f : value;
		if (curtain != null) curtain.color = new Color(0f, 0f, 0f, level);
	}
}
