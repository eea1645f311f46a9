namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Types of native ad formats available.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Native ad template with custom format.
        /// </summary>
        CustomTemplate
    }
}
