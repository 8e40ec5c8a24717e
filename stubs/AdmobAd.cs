// Stand-in for the AdMob plug-in: no ads are shown here, an interstitial asked for is only told.
using System;

public class AdmobAd
{
	static AdmobAd instance = new AdmobAd();
	
	public static AdmobAd Instance ()
	{
		return instance;
	}
	
	public void LoadInterstitialAd (bool show)
	{
		Console.WriteLine("ad: interstitial ad asked for");
	}
}
