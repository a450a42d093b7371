/*
 * Passes ad calls from other scripts to an AdmobBanner on this object and a persistent
 * Interstitial, reachable through the static instance set in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdsController : MonoBehaviour {

	public static AdsController instance;

	private Interstitial inter;
	private AdmobBanner banner;

	void Awake ()
	{
		instance = this;
	}


	void Start ()
	{
		banner = GetComponent<AdmobBanner> ();
		// Requires an active object named Interstitial when Start runs.
		inter = GameObject.Find("Interstitial").GetComponent<Interstitial>();
		switch (Application.loadedLevel) {
		case 0:
			//splash
			break;
		case 1:
			//Level Page
			break;
		case 2:
			//choose a photo
			break;
		case 3:
			break;
		case 4:
			//give up page
			break;
		
		}

	}
	void ShowHeyZap(){
	}
	public void HideAdmobBanner(){
		if(banner != null){
			banner.HideAdmobBanner ();
		}
	}
	public void showAdmobInter(){
		inter.ShowAdmobInter ();
		// Reloading right after showing readies the next ad.
		inter.RequestInterstitial ();
	}

	public void ShowAdmobBanner(){
		if(banner != null){
			banner.ShowAdmobBanner ();
		}
	}

}
