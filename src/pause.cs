using UnityEngine;

public class pause : MonoBehaviour {

	public GameObject karanlikwindow;
	public GameObject direksiyon;
	public GameObject pausewindow;
	public GameObject levelwindow;
	public GameObject closeButton;
	
	public void pauseclicked()
	{
        // Freezes physics and scaled time until Resumeclicked or Menuclicked.
        Time.timeScale = 0;
        NGUITools.SetActive(direksiyon, false);//disable it
        NGUITools.SetActive(karanlikwindow, true);
        NGUITools.SetActive(pausewindow, true);
		AdmobAd.Instance().LoadBannerAd(AdmobAd.BannerAdType.SmartBanner, AdmobAd.AdLayout.BottomCenter);
		AdmobAd.Instance().RepositionBannerAd(AdmobAd.AdLayout.BottomCenter);
		AdmobAd.Instance().ShowBannerAd();
	}

	/// <summary>
	/// The banner is hidden and loaded again at the bottom before being shown.
	/// </summary>
	public void Resumeclicked()
	{
		AdmobAd.Instance().HideBannerAd();
		AdmobAd.Instance().LoadBannerAd(AdmobAd.BannerAdType.SmartBanner, AdmobAd.AdLayout.BottomCenter);
		AdmobAd.Instance().RepositionBannerAd(AdmobAd.AdLayout.BottomCenter);
		AdmobAd.Instance().ShowBannerAd();
        Time.timeScale = 1;
        NGUITools.SetActive(direksiyon, true);//show the steering wheel
        NGUITools.SetActive(karanlikwindow, false);//close the shadow on the back
        NGUITools.SetActive(pausewindow, false);//close the pause window

		
	}
    /// <summary>
    /// timeScale stays 0 from the pause. Only the Truck and Trailer velocities are cleared, and
    /// objects with those tags must exist.
    /// </summary>
    public void Levelclicked()
    {
        NGUITools.SetActive(pausewindow, false);//close the pause window
        NGUITools.SetActive(levelwindow, true);//show the levelss window
        NGUITools.SetActive(closeButton, true);//show the x sign on top right to close level window
        UnityEngine.GameObject.FindWithTag("Truck").rigidbody.velocity = Vector3.zero;//set the speed of vehicles to zero to avoid any missing speeds
        UnityEngine.GameObject.FindWithTag("Trailer").rigidbody.velocity = Vector3.zero;
		AdmobAd.Instance().LoadBannerAd(AdmobAd.BannerAdType.SmartBanner, AdmobAd.AdLayout.BottomCenter);
		AdmobAd.Instance().RepositionBannerAd(AdmobAd.AdLayout.BottomCenter);
		AdmobAd.Instance().ShowBannerAd();
    }
	/// <summary>
	/// timeScale carries across scene loads, so it is reset to 1 before going to the menu. The
	/// banner is destroyed before the scene changes.
	/// </summary>
	public void Menuclicked()
	{
		AdmobAd.Instance().HideBannerAd();
		AdmobAd.Instance().DestroyBannerAd();
        Time.timeScale = 1;
        NGUITools.SetActive(pausewindow, false);
        Application.LoadLevel("menu");
	}
}
