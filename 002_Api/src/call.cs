using UnityEngine;
using GoogleMobileAds.Api;

public class call : MonoBehaviour {

	private InterstitialAd interstitial;

	private void RequestInterstitial()
	{
		// This placeholder ad unit id has to be replaced by a real id for ads to serve.
		string adUnitId = "YOUR_AD_UNIT_ID";
		
		interstitial = new InterstitialAd(adUnitId);
		AdRequest request = new AdRequest.Builder().Build();
		
		interstitial.LoadAd(request);
	}

	void Start () {
		RequestInterstitial ();
	}
	
	// Update is called once per frame; loading is asynchronous, so the ad is shown once it has loaded
	void Update () {
		if (interstitial != null && interstitial.IsLoaded ()) {
			interstitial.Show();
			interstitial = null;
		}
	}
}
