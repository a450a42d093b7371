using UnityEngine;
using GoogleMobileAds.Api;

public class Interstitial : MonoBehaviour {

	// Admob Interstitial	
	private InterstitialAd interstitial;
	public string interstitialID;
    private static bool created = false;


	void Awake ()
	{
		// The static flag lasts for this run only, so the first object of each start persists across
		// scenes and loads an ad; later ones are destroyed.
		if (!created)
		{
			DontDestroyOnLoad (gameObject);
			RequestInterstitial ();
			created = true;

		}
		else DestroyImmediate(gameObject);
		Debug.Log("Awake");
	}
	
	void OnEnable () 
	{
	}




	public void RequestInterstitial(){
		// Create an interstitial.
		interstitial = new InterstitialAd(interstitialID);
		// Load an interstitial ad.
		AdRequest request = new AdRequest.Builder().Build();
		interstitial.LoadAd(request);
	}
	
	public void ShowAdmobInter(){
		Debug.Log ("Showing Admob Interstitial");
		// If no ad has finished loading, nothing is shown.
		if (interstitial.IsLoaded ()) {
			interstitial.Show();
		} else {
			Debug.Log("Not Loaded AdmobInter");
		}
	
	}

	void Start () 
	{
		Debug.Log ("Start");

		if (Application.loadedLevel == 1 || Application.loadedLevel == 2) {
			ShowAdmobInter();
		}
	}

	void Update () 
	{
	}

}
