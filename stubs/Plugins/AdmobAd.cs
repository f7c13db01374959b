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
	public bool BannerLoaded;
	public bool BannerShown;
	public AdLayout Layout;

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
		BannerLoaded = true;
		Layout = layout;
	}

	public void ShowBannerAd()
	{
		Log.Add("ShowBannerAd");
		BannerShown = true;
	}

	public void HideBannerAd()
	{
		Log.Add("HideBannerAd");
		BannerShown = false;
	}

	public void RepositionBannerAd(AdLayout layout)
	{
		Log.Add("RepositionBannerAd " + layout);
		Layout = layout;
	}

	public void DestroyBannerAd()
	{
		Log.Add("DestroyBannerAd");
		BannerLoaded = false;
		BannerShown = false;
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
