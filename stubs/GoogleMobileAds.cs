// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): no ad network is reached.
// Loading a request makes the ad loaded, and Show prints which ad unit was shown.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class InterstitialAd
    {
        private readonly string adUnitId;
        private bool loaded;

        public InterstitialAd(string adUnitId) => this.adUnitId = adUnitId;

        public void LoadAd(AdRequest request) => loaded = request != null;

        public bool IsLoaded() => loaded;

        public void Show() => Console.WriteLine("Interstitial shown: " + adUnitId);
    }

    public enum PurchaseResolutionType { }
}
