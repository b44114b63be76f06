// Stand-in for the maio video-ad SDK (static Maio): shows nothing, logs; a video plays to its end on the next frame.
using System;
using UnityEngine;

public static class Maio
{
	public enum FailReason { Unknown, AdStockOut, NetworkConnection, NetworkClient, NetworkServer, Sdk, DownloadCancelled, VideoPlayback }

	static bool started;

	public static event Action OnInitialized;
	public static event Action<string> OnStartAd;
	public static event Action<string, int, bool, string> OnFinishedAd;
	public static event Action<string> OnClosedAd;
	// Nothing is shown or fails, so these are never raised.
	public static event Action<string> OnClickedAd { add { } remove { } }
	public static event Action<string, FailReason> OnFailed { add { } remove { } }

	public static void Start(string mediaId)
	{
		Debug.Log("maio: Start " + mediaId);
		PluginRunner.Later(() => {
			started = true;
			if (OnInitialized != null) OnInitialized();
		});
	}

	public static bool CanShow() { return started; }

	public static bool CanShow(string zoneId) { return started; }

	public static void Show() { Show(null); }

	public static void Show(string zoneId)
	{
		Debug.Log("maio: Show " + zoneId);
		PluginRunner.Later(() => {
			if (OnStartAd != null) OnStartAd(zoneId);
			if (OnFinishedAd != null) OnFinishedAd(zoneId, 30, false, "");
			if (OnClosedAd != null) OnClosedAd(zoneId);
		});
	}
}
