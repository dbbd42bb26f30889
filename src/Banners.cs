/*
 * Shows or hides the banner view of the BannersControl object found by tag when the scene starts,
 * and can show it only after delay seconds.
 */
using UnityEngine;

public class Banners : MonoBehaviour
{	
	public bool showBanner;
	public float delay;
	private BannersControl banners;
	
	void Start ()
	{
		#region BannersControl Find...
		GameObject objBannersControl = GameObject.FindWithTag ("BannersControl");
		
		if (objBannersControl != null)
			banners = objBannersControl.GetComponent<BannersControl> ();
		#endregion
		
		if (showBanner)
		{
			if (delay > 0)
			{
				// The banner is hidden first so it stays off during the delay; Invoke then calls
				// ShowBanner by name.
				HideBanner();
				Invoke ("ShowBanner", delay);
			}
			else
				ShowBanner();
		}
		else
			HideBanner();
	}
	
	private void ShowBanner()
	{
		if (banners.bannerView !=null)
		{
			banners.bannerView.Show ();
		}
	}
	
	private void HideBanner()
	{
		if (banners.bannerView != null)
		{
			banners.bannerView.Hide ();
		}
	}
}
