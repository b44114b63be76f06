// Stand-in for the nend SDK's interstitial (NendUnityPlugin): shows nothing, logs, reports a load on the next frame.
using System;
using UnityEngine;

namespace NendUnityPlugin.Common
{
	public enum NendAdInterstitialClickType { CLOSE, DOWNLOAD, EXIT }

	public enum NendAdInterstitialShowResult { AD_SHOW_SUCCESS, AD_LOAD_INCOMPLETE, AD_REQUEST_INCOMPLETE, AD_DOWNLOAD_INCOMPLETE, AD_FREQUENCY_NOT_RECHABLE, AD_SHOW_ALREADY }

	public enum NendAdInterstitialStatusCode { SUCCESS, INVALID_RESPONSE_TYPE, FAILED_AD_REQUEST, FAILED_AD_DOWNLOAD }
}

namespace NendUnityPlugin.AD
{
	using NendUnityPlugin.Common;

	public class NendAdInterstitialClickEventArgs : EventArgs
	{
		public NendAdInterstitialClickType ClickType { get; internal set; }
	}

	public class NendAdInterstitialLoadEventArgs : EventArgs
	{
		public NendAdInterstitialStatusCode StatusCode { get; internal set; }
	}

	public class NendAdInterstitialShowEventArgs : EventArgs
	{
		public NendAdInterstitialShowResult ShowResult { get; internal set; }
	}

	public class NendAdInterstitial : MonoBehaviour
	{
		public static NendAdInterstitial Instance { get; private set; }

		public event EventHandler<NendAdInterstitialLoadEventArgs> AdLoaded;
		public event EventHandler<NendAdInterstitialShowEventArgs> AdShown;
		// Nothing is shown, so nothing is ever clicked.
		public event EventHandler<NendAdInterstitialClickEventArgs> AdClicked { add { } remove { } }

		public void Init()
		{
			Instance = this;
			Debug.Log("nend: Init");
		}

		public void Load(string apiKey, string spotId)
		{
			Debug.Log("nend: Load " + apiKey + " " + spotId);
			PluginRunner.Later(() => {
				if (AdLoaded != null) AdLoaded(this, new NendAdInterstitialLoadEventArgs { StatusCode = NendAdInterstitialStatusCode.SUCCESS });
			});
		}

		/// <summary>
		/// Raises AD_SHOW_SUCCESS whether or not Load ran or finished, where the nend SDK gives a
		/// result such as AD_LOAD_INCOMPLETE when no ad is ready.
		/// </summary>
		public void Show(string spotId)
		{
			Debug.Log("nend: Show " + spotId);
			PluginRunner.Later(() => {
				if (AdShown != null) AdShown(this, new NendAdInterstitialShowEventArgs { ShowResult = NendAdInterstitialShowResult.AD_SHOW_SUCCESS });
			});
		}
	}
}
