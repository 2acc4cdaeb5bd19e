// Stand-in for ConsoliAds, the ad service: it shows no ads and logs each call.
using UnityEngine;

public class ConsoliAds
{
	public static ConsoliAds Instance = new ConsoliAds();
	public bool hideAds;

	public void HideBanner() { Debug.Log("Ads: banner hidden"); }
	public void HideNativeAd() { Debug.Log("Ads: native ad hidden"); }
	public void LogScreen(string screen) { Debug.Log("Ads: screen " + screen); }
	public void ShowInterstitial(int sceneIndex) { Debug.Log("Ads: interstitial " + sceneIndex); }
}
