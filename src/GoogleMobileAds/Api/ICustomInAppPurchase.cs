namespace GoogleMobileAds.Api
{
    // Implement the following interfaces to create a custom
    // in-app purchase ad format:
    //   ICustomNativeAd
    //   ICustomInAppPurchase

    /// <summary>
    /// Interface for a custom in-app purchase ad format ad.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// Gets the product ID that identifies the product being purchased.
        /// </summary>
        /// <value>The product ID.</value>
        string ProductId { get; }

        /// <summary>
        /// Records the resolution of the purchase.
        /// </summary>
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
