// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): no ad network is reached.
// Loading is asynchronous as with a network: a requested ad is loaded from the next frame on,
// even while the game's time is stopped.
// Show prints which ad unit was shown.
using System;
using UnityEngine;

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
        private int? requestedAt;

        public InterstitialAd(string adUnitId) => this.adUnitId = adUnitId;

        public void LoadAd(AdRequest request) => requestedAt = request != null ? Engine.frame : null;

        public bool IsLoaded() => Engine.frame > requestedAt;

        public void Show() => Console.WriteLine("Interstitial shown: " + adUnitId);
    }

    public enum PurchaseResolutionType { }
}
