/*
 * Declares the calls a platform interstitial client provides: create it for an ad unit, load a
 * request, check whether it is loaded, then show or destroy it.
 */
using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    internal interface IGoogleMobileAdsInterstitialClient
    {
        void CreateInterstitialAd(string adUnitId);

        void LoadAd(AdRequest request);

        Boolean IsLoaded();

        void ShowInterstitial();

        void DestroyInterstitial();
    }
}
