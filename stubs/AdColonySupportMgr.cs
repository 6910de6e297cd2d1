// Stand-in for the AdColony support manager: ad services are not rebuilt, so no video is shown.
using UnityEngine;

public static class AdColonySupportMgr
{
	public static void ShowVideo()
	{
		Debug.Log("AdColony: no video is shown");
	}
}
