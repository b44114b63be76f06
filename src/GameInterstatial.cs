/*
 * Shows a full-screen ad for every network whose flag is set in InterstitialType, so several
 * networks can show in one call.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class GameInterstatial : AdInterstitial {
//メソッドたち
	public override void FullScreenAdShow(){
		//Nendインタースティシャル
		if (InterstitialType.HasFlag(AdInterstitialType.Nend)){
			NendShow();
		}

		//imobileインタースティシャルまたはimobileインタースティシャル（テキスト）
		if (InterstitialType.HasFlag(AdInterstitialType.Imobile) && !InterstitialType.HasFlag(AdInterstitialType.ImobileText)){
			ImobileNormalShow();
		}
		// The imobile normal and text popups exclude each other: when both flags are set, neither
		// one shows.
		if (!InterstitialType.HasFlag(AdInterstitialType.Imobile) && InterstitialType.HasFlag(AdInterstitialType.ImobileText)){
			ImobileTextPopupShow();
		}

		//UnityAdsインタースティシャル
		if (InterstitialType.HasFlag(AdInterstitialType.UnityAds)){
			UnityAdsShow();
		}

		//Zucksインタースティシャル
		if (InterstitialType.HasFlag(AdInterstitialType.Zucks)){
			ZucksShow();
		}
	}
}
