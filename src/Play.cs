/*
 * On click, shows the dark overlay and the loading window and requests a bottom banner ad.
 */
using UnityEngine;

public class Play : MonoBehaviour {

	public GameObject karanlik;
	public GameObject loadingwindow;
   
	void OnClick()
	{
       
        NGUITools.SetActive(karanlik, true);
        NGUITools.SetActive(loadingwindow, true);
		AdmobAd.Instance().LoadBannerAd(AdmobAd.BannerAdType.SmartBanner, AdmobAd.AdLayout.BottomCenter);
	}
}
