// Stand-in for the FIVE ad SDK (FiveAd, FiveAdConfig, FiveAdInterstitial, FiveAdListener, ...): shows nothing, logs.
using System.Collections.Generic;
using UnityEngine;

public enum FiveAdErrorCode { NETWORK_ERROR, NO_CACHED_AD, NO_FILL, BAD_APP_ID, STORAGE_ERROR, INTERNAL_ERROR, UNSUPPORTED_OS_VERSION, INVALID_STATE, BAD_SLOT_ID, SUPPRESSED }

public enum FiveAdFormat { }

// 0 = not loaded yet.
public enum FiveAdState { LOADED = 1, ERROR = 2 }

public interface FiveAdInterface
{
}

public interface FiveAdListener
{
	void OnFiveAdLoad(FiveAdInterface f);
	void OnFiveAdError(FiveAdInterface f, FiveAdErrorCode errorCode);
	void OnFiveAdClick(FiveAdInterface f);
	void OnFiveAdClose(FiveAdInterface f);
	void OnFiveAdStart(FiveAdInterface f);
	void OnFiveAdPause(FiveAdInterface f);
	void OnFiveAdResume(FiveAdInterface f);
	void OnFiveAdViewThrough(FiveAdInterface f);
	void OnFiveAdReplay(FiveAdInterface f);
}

public class FiveAdConfig
{
	public bool isTest;
	public HashSet<FiveAdFormat> formats = new HashSet<FiveAdFormat>();

	public FiveAdConfig(string appId) { }
}

public static class FiveAd
{
	public static void Initialize(FiveAdConfig config, GameObject gameObject) { Debug.Log("FIVE: Initialize test=" + config.isTest); }

	public static void EnableLoading(bool enable) { Debug.Log("FIVE: EnableLoading " + enable); }
}

public class FiveAdObject : MonoBehaviour
{
}

public class FiveAdInterstitial : FiveAdInterface
{
	string slot;
	FiveAdState state;
	FiveAdListener listener;

	public FiveAdInterstitial(string slotId) { slot = slotId; }

	public void SetListener(FiveAdListener listener) { this.listener = listener; }

	public void LoadAd()
	{
		Debug.Log("FIVE: LoadAd " + slot);
		PluginRunner.Later(() => {
			state = FiveAdState.LOADED;
			if (listener != null) listener.OnFiveAdLoad(this);
		});
	}

	public FiveAdState GetState() { return state; }

	/// <summary>
	/// Returns true once loaded, yet never calls the listener's start, close or view-through
	/// methods, which the FIVE SDK calls as a shown ad plays and is closed.
	/// </summary>
	public bool Show()
	{
		Debug.Log("FIVE: Show " + slot);
		return state == FiveAdState.LOADED;
	}
}
