// Stand-in for the Unity Ads helper: ad services are not rebuilt, so no ad is shown.
using UnityEngine;

public static class UnityAdsHelper
{
	public static void ShowAd(string zone, bool rewarded)
	{
		Debug.Log("UnityAds: no ad is shown for zone " + zone);
	}
}
