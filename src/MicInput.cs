using UnityEngine;

/// <summary>
/// Records the default microphone into a looping one-second clip. GetLoudness is the peak of the
/// latest samples times 100: about 0 in silence, far above 30 when blown into.
/// </summary>
public class MicInput : MonoBehaviour {

	const int sample_window = 128;
	AudioClip clip;
	float[] samples = new float[sample_window];

	void Start() {
		clip = Microphone.Start(null, true, 1, 44100);
	}

	public float GetLoudness() {
		if (clip == null) return 0f;
		// The window ends just before the record position and wraps to the end of the looping clip.
		int pos = Microphone.GetPosition(null) - sample_window;
		if (pos < 0) pos += clip.samples;
		clip.GetData(samples, pos);
		float peak = 0f;
		for (int i = 0; i < sample_window; i++) {
			float level = samples[i] < 0f ? -samples[i] : samples[i];
			if (level > peak) peak = level;
		}
		return peak * 100f;
	}
}
