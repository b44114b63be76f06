// Stand-in for the studio's ad wrappers (Ad.Admob/Imobile/Zucks, AdDebug, UnityAdsUtility, AdType, AdRectBaseoObj, AdEscapeBaner): show nothing, log.
using System;
using UnityEngine;

namespace Ad.Extension
{
	public static class AdDebug
	{
		public static void Log(object message) { Debug.Log(message); }

		public static void LogWarning(object message) { Debug.LogWarning(message); }

		public static void LogError(object message) { Debug.LogError(message); }

		public static void LogException(Exception e) { Debug.LogException(e); }

		public static void LogFormat(string format, params object[] args) { Debug.Log(string.Format(format, args)); }
	}
}

namespace Ad.Admob
{
	using AdSettings.Admob;

	public class AdmobInterstitial : MonoBehaviour
	{
		public void Init(AdAdmobSettings.TestIDInfo testIds, AdAdmobSettings.InterstitialInfo info) { Debug.Log("Admob: Init interstitial"); }

		public void Show() { Debug.Log("Admob: Show interstitial"); }
	}
}

namespace Ad.Imobile
{
	using AdSettings.Imobile;

	public class ImobileAdFullScreen : MonoBehaviour
	{
		public enum AdType { Interstitial, TextPopup, BigInter }

		AdType type;

		public void SetSettings(AdType type, AdImobileSettings settings) { this.type = type; }

		public void Show() { Debug.Log("i-mobile: Show " + type); }
	}
}

namespace Ad.Zucks
{
	using AdSettings.Zucks;

	public class ZucksAdInterstitial : MonoBehaviour
	{
		public void Init(AdZucksSettings.SpotInfo info) { Debug.Log("Zucks: Init interstitial"); }

		public void Show() { Debug.Log("Zucks: Show interstitial"); }
	}
}

public static class AdType
{
	public enum AdMovieType { ImobileMovie }
}

// Unity Ads: a video plays to its end on the next frame, then the registered finished callback runs.
public static class UnityAdsUtility
{
	public static string zoneid;
	static Action finished;
	static PluginRunner playing;

	public static void SetUnityAdsEventFinished(Action finished) { UnityAdsUtility.finished = finished; }

	// Videos always play to their end here, so skipped and failed are never called.
	public static void SetUnityAdsEventSkipped(Action skipped) { }

	public static void SetUnityAdsEventFailed(Action failed) { }

	public static void UnityAdsShow() { Play("video"); }

	public static void UnityAdsShow_Rewarded() { Play("rewarded video, zone " + zoneid); }

	static void Play(string what)
	{
		Debug.Log("UnityAds: Show " + what);
		if (playing) {
			Debug.Log("UnityAds: already showing");
			return;
		}
		playing = PluginRunner.Later(() => {
			playing = null;
			Debug.Log("UnityAds: video finished");
			if (finished != null) finished();
		});
	}
}

public class AdRectBaseoObj : MonoBehaviour
{
	public void SetAdLayer() { Debug.Log("AdRect: SetAdLayer " + name); }
}

public class AdEscapeBaner : MonoBehaviour
{
	public void Show() { Debug.Log("AdEscapeBaner: Show"); }
}
