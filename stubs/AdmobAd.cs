// Stand-in for the AdMob ad service: loads an interstitial, shows a loaded one once, and prints both.
using UnityEngine;

public class AdmobAd
{
	static AdmobAd instance;
	string adUnit;
	bool loaded;

	public static AdmobAd Instance() { return instance ?? (instance = new AdmobAd()); }

	/// <summary>No ad is loaded after a new start of the program.</summary>
	internal static void Reset() { instance = null; }

	public void Init(string adUnitId) { adUnit = adUnitId; }

	public void LoadInterstitialAd(bool show)
	{
		loaded = true;
		Engine.Print("ad: interstitial loaded (" + adUnit + ")");
	}

	public void ShowInterstitialAd()
	{
		if (!loaded) return;
		loaded = false;
		Engine.Print("ad: interstitial shown");
	}
}
