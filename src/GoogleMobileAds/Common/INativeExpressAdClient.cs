using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common {

    // NativeExpressAdView defines an interface for native express ad views.
    internal interface INativeExpressAdClient {

        // Called when an ad request has successfully loaded.
        event EventHandler<EventArgs> OnAdLoaded;

        // Called when an ad request failed to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Called when an ad opened an overlay that covers the screen.
        event EventHandler<EventArgs> OnAdOpening;
      
        // Called when the user is about to return to the application after clicking on an ad.
        event EventHandler<EventArgs> OnAdClosed;
        
        // Called when the ad click caused the user to leave the application.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Creates a NativeExpressAdView.
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position);
        
        // Creates a NativeExpressAdView given the desired position.
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, int x, int y);

        // Loads an ad using the specified ad request.
        void LoadAd(AdRequest request);
        
        // Shows the NativeExpressAdView to the user.
        void ShowNativeExpressAdView();

        // Hides the NativeExpressAdView from the view. Ads will continue to load in the background.
        void HideNativeExpressAdView();

        // Destroys the native express ad view.
        void DestroyNativeExpressAdView();
    }
}
