// Stand-in for the MoPub ad service: logs what the game asks of it and shows no ad.
using UnityEngine;

public enum MoPubAdPosition { pos_Bottom }

public static class MoPubAds {

	public static string _bannerAdUnitId = "banner";
	public static string _interstitialOnStartId = "interstitial-on-start";
	public static string _interstitialOnExitId = "interstitial-on-exit";

	public static void createBanner(string adUnitId, MoPubAdPosition position) {
		Debug.Log("ads: create banner " + adUnitId + " at " + position);
	}

	public static void requestInterstitalAd(string adUnitId) {
		Debug.Log("ads: request interstitial " + adUnitId);
	}

	public static void hideBanner(bool hide) {
		Debug.Log("ads: hide banner " + hide);
	}
}
