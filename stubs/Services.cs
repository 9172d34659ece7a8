// Plain stand-ins for the phone's services that are not rebuilt here: AdsManager, the ad service
// (it shows no ads), and SocialNetworks, the share sheet. Each writes what it was asked to the log.
using UnityEngine;

public static class AdsManager
{
	public static void ShowBanner() { Debug.Log("Ads: banner shown (stand-in, no ads)"); }
	public static void HideBanner() { Debug.Log("Ads: banner hidden (stand-in, no ads)"); }
}

public static class SocialNetworks
{
	public static void ShareURL(string title, string url) { Debug.Log("Share: " + title + " " + url); }
}
