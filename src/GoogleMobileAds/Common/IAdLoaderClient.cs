using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common {
    // AdLoader defines an interface for Ad Loaders.
    internal interface IAdLoaderClient {
        
        // Sent when an ad request failed.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Sent when a custom native template ad is received.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Loads an ad using the specified request.
        void LoadAd(AdRequest request);
    }
}
