using UnityEngine;
using GoogleMobileAds.Api;

public class call : MonoBehaviour {

	private void RequestInterstitial()
	{
		// This placeholder ad unit id has to be replaced by a real id for ads to serve.
		string adUnitId = "YOUR_AD_UNIT_ID";
		
		InterstitialAd interstitial = new InterstitialAd(adUnitId);
		AdRequest request = new AdRequest.Builder().Build();
		
		interstitial.LoadAd(request);
		// Loading is asynchronous, so right after LoadAd the ad is usually not loaded yet and
		// nothing is shown.
		if (interstitial.IsLoaded ()) {
			interstitial.Show();
		}
	}

	void Start () {
		RequestInterstitial ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
