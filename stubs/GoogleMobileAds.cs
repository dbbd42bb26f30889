// Stand-in for the mobile-ads plug-in (not the ad service): no ad is fetched or drawn. A banner is
// shown and hidden, an interstitial is loaded and shown; each prints what it does.
using System;

namespace GoogleMobileAds.Api
{
	public class BannerView
	{
		readonly string adUnitId;

		public BannerView(string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public void Show()
		{
			Console.WriteLine("Ads: banner " + adUnitId + " shown");
		}

		public void Hide()
		{
			Console.WriteLine("Ads: banner " + adUnitId + " hidden");
		}
	}

	public class InterstitialAd
	{
		readonly string adUnitId;
		bool loaded;

		public InterstitialAd(string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public void LoadAd()
		{
			loaded = true;
			Console.WriteLine("Ads: interstitial " + adUnitId + " loaded");
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		public void Show()
		{
			Console.WriteLine("Ads: interstitial " + adUnitId + " shown");
		}
	}
}
