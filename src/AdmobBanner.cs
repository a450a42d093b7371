/*
 * Creates a banner for bannerID and loads it during Awake, so bannerID must be set before Awake
 * runs; ShowAdmobBanner and HideAdmobBanner then act on that banner.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdmobBanner : MonoBehaviour {

	// Admob Banner
	private BannerView bannerView;
	public string bannerID;


	void Awake ()
	{
		RequestBanner ();
	}

	public void RequestBanner(){
		// Create a banner.
		bannerView = new BannerView(bannerID);
		// Load a banner ad.
		AdRequest request = new AdRequest.Builder().Build();
		bannerView.LoadAd(request);
	}

	public void ShowAdmobBanner(){
		bannerView.Show();
	}

	public void HideAdmobBanner(){
		bannerView.Hide();
	}

}
