namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Passed in to ICustomInAppPurchase.RecordResolution(), specifying the result of
    /// the in-app purchase flow.
    /// </summary>
    public enum PurchaseResolutionType
    {
        /// <summary>
        /// Indicates the purchase flow failed.
        /// </summary>
        Failure,

        /// <summary>
        /// Indicates the purchase flow succeeded.
        /// </summary>
        Success,

        /// <summary>
        /// Indicates the user cancelled the purchase flow.
        /// </summary>
        Cancelled,

        /// <summary>
        /// Indicates the product does not exist.
        /// </summary>
        InvalidProduct,
    }
}
