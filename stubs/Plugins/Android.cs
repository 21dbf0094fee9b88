// Stand-in for the Android plugin's share sheet and AdMob banners: no ad is fetched; each
// keeps whether it is shown and prints a line when that changes or an interstitial shows.
using System;
using UnityEngine;

public static class AndroidSocialGate
{
	public static void StartShareIntent (string caption, string message, Texture2D texture, string packageNamePattern)
	{
		Console.WriteLine("Share: " + caption + " / " + message);
	}
}

public class AndroidAdMobBanner : MonoBehaviour
{
	public bool shown;

	public void ShowBanner () { Change(true); }
	public void HideBanner () { Change(false); }

	void Change (bool show)
	{
		if (shown == show) return;
		shown = show;
		Console.WriteLine(show ? "Banner shown" : "Banner hidden");
	}
}

public class AndroidAdMobBannerInterstitial : MonoBehaviour
{
	public void ShowBanner () { Console.WriteLine("Interstitial shown"); }
}
