using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Requests an interstitial when the level starts; ShowPlayer shows it once the level is won or lost.
/// </summary>
public class GoogleMobileAdsDemoScript : MonoBehaviour {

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

	public void ShowPlayer()
	{
		if (interstitial.IsLoaded ()) {
			interstitial.Show();
		}
	}
}
