// Stand-in for Google Mobile Ads (AdMob), which can't be had here: a request loads at once, and an
// ad "shows" by printing a line.
using UnityEngine;

namespace GoogleMobileAds.Api {

	public class AdRequest {
		public class Builder {
			public AdRequest Build () { return new AdRequest (); }
		}
	}

	public class InterstitialAd {
		string adUnitId;
		bool loaded;

		public InterstitialAd (string adUnitId) { this.adUnitId = adUnitId; }
		public void LoadAd (AdRequest request) { loaded = true; }
		public bool IsLoaded () { return loaded; }
		// A loaded ad shows once; the next needs a new load.
		public void Show () {
			if (loaded)
				Debug.Log ("AdMob interstitial shows: " + adUnitId);
			loaded = false;
		}
	}

	public class BannerView {
		string adUnitId;
		bool loaded;

		public BannerView (string adUnitId) { this.adUnitId = adUnitId; }
		public void LoadAd (AdRequest request) { loaded = true; }
		public void Show () {
			if (loaded)
				Debug.Log ("AdMob banner shows: " + adUnitId);
		}
		public void Hide () { Debug.Log ("AdMob banner hides: " + adUnitId); }
	}
}
