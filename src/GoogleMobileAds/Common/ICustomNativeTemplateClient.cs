using System.Collections.Generic;

// A NativeAd interface for a custom format ad type. 
namespace GoogleMobileAds.Common {
    // Your custom format must adhere to the following interface to
    // work with the Google Mobile Ads Unity Plugin. 
    internal interface ICustomNativeTemplateClient {
        string GetTemplateId();

        /// <summary>
        /// Asset names from GetAvailableAssetNames are the keys for GetText, GetImageByteArray and
        /// PerformClick.
        /// </summary>
        byte[] GetImageByteArray(string key);

        List<string> GetAvailableAssetNames();

        string GetText(string key);

        void PerformClick(string assetName);

        /// <summary>
        /// This reports an impression for the custom ad. Clicks are reported separately, per asset,
        /// through PerformClick.
        /// </summary>
        void RecordImpression();
    }
}
