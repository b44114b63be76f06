// Stand-in for the ClockStone Audio Toolkit (AudioController, SingletonMonoBehaviour<T>): a device stand-in keeping state, no sound.
using System.Collections.Generic;
using UnityEngine;

public abstract class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	static T instance;

	public static T Instance
	{
		get {
			if (!instance) instance = FindObjectOfType(typeof(T)) as T;
			return instance;
		}
	}
}

public class AudioController : SingletonMonoBehaviour<AudioController>
{
	// Device state a test reads: volume per category, the music playing, the sounds played, paused or not.
	public static readonly Dictionary<string, float> CategoryVolumes = new Dictionary<string, float>();
	public static string Music;
	public static readonly List<string> Played = new List<string>();
	public static bool Paused;

	public static void SetCategoryVolume(string name, float volume) { CategoryVolumes[name] = volume; }

	public static void PlayMusic(string audioID) { Music = audioID; }

	public static void Play(string audioID) { Played.Add(audioID); }

	public static void PauseAll(float fadeOutTime) { Paused = true; }

	public static void UnpauseAll(float fadeInTime) { Paused = false; }
}
