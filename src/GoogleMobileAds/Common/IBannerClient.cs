using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common {
    // IBannerClient defines an interface for mobile ad banner views.
    internal interface IBannerClient {
        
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

        // Create a banner using an AdSize and AdPosition
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        // Create a banner using an AdSize and position coordinates
        void CreateBannerView(string adUnitId, AdSize adSize, int x, int y);

        // Loads an ad using the specified ad request.
        // Loads the banner with the specified AdRequest.
        void LoadAd(AdRequest request);

        // Present/Show the BannerView. 
        void ShowBannerView();

        // Hide/Remove the BannerView from view.
        void HideBannerView();

        // Destroys the BannerView.
        void DestroyBannerView();
    }
}
