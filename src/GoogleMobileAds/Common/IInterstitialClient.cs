using System;

namespace GoogleMobileAds.Common {
    // IInterstitialClient defines an interface for interstitial ads.  
    internal interface IInterstitialClient {

        // Called when an ad request has successfully loaded.
        event EventHandler<EventArgs> OnAdLoaded;

        // Called when an ad request failed to load.
        event EventHandler<GoogleMobileAds.Api.AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Called when an ad opens an overlay that covers the screen.
        event EventHandler<EventArgs> OnAdOpening;

        // Called when the user is about to return to the application after clicking on an ad.
        event EventHandler<EventArgs> OnAdClosed;

        // Called when the ad click caused the user to leave the application.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Creates an InterstitialAd.
        void CreateInterstitialAd(string adUnitId);

        // Loads an ad using the specified ad request.
        void LoadAd(GoogleMobileAds.Api.AdRequest request);

        // Returns if the interstitial ad is loaded and ready to be displayed.
        bool IsLoaded();

        // Show the interstitial ad.
        void ShowInterstitial();

        // Destroys the interstitial ad.
        void DestroyInterstitial();
    }
}
