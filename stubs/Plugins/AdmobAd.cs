// Stand-in for the AdMob ad service: it shows nothing, only records the calls made to it.
using System.Collections.Generic;

public class AdmobAd
{
	public enum BannerAdType
	{
		SmartBanner
	}

	public enum AdLayout
	{
		BottomCenter,
		TOP_RIGHT,
		BOTTOM_LEFT
	}

	static AdmobAd instance;

	public List<string> Log = new List<string>();

	public static AdmobAd Instance()
	{
		if (instance == null)
		{
			instance = new AdmobAd();
		}
		return instance;
	}

	public void LoadBannerAd(BannerAdType type, AdLayout layout)
	{
		Log.Add("LoadBannerAd " + type + " " + layout);
	}

	public void ShowBannerAd()
	{
		Log.Add("ShowBannerAd");
	}

	public void HideBannerAd()
	{
		Log.Add("HideBannerAd");
	}

	public void RepositionBannerAd(AdLayout layout)
	{
		Log.Add("RepositionBannerAd " + layout);
	}

	public void DestroyBannerAd()
	{
		Log.Add("DestroyBannerAd");
	}

	public void LoadInterstitialAd(bool showWhenLoaded)
	{
		Log.Add("LoadInterstitialAd " + showWhenLoaded);
	}

	public void ShowInterstitialAd()
	{
		Log.Add("ShowInterstitialAd");
	}
}
