using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Persistent holder of the ads: the banner that Banners and BtnPause show and hide, and the
/// interstitial that Loading shows.
/// </summary>
public class BannersControl : MonoBehaviour
{
	public string bannerID;
	public string interstitialID;
	[HideInInspector] public BannerView bannerView;
	private InterstitialAd interstitial;
	
	private static bool created = false;
	
	void Awake ()
	{
		if (created)
		{
			// A copy in a reloaded scene destroys itself, keeping the first instance.
			Destroy(gameObject);
			return;
		}
		created = true;
		
		DontDestroyOnLoad (gameObject);
		
		bannerView = new BannerView (bannerID);
	}
	
	public void RequestInterstitial ()
	{
		interstitial = new InterstitialAd (interstitialID);
		interstitial.LoadAd ();
	}
	
	public void ShowInterstitial ()
	{
		if (interstitial != null && interstitial.IsLoaded ())
			interstitial.Show ();
	}
}
