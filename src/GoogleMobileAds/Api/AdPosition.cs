namespace GoogleMobileAds.Api
{
    /// <summary>
    /// AdPosition specifies the positioning of a BannerView or NativeExpressAdView.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Position the view at the top.
        /// </summary>
        Top,

        /// <summary>
        /// Position the view at the bottom.
        /// </summary>
        Bottom,

        /// <summary>
        /// Position the view at the top-left.
        /// </summary>
        TopLeft,

        /// <summary>
        /// Position the view at the top-right.
        /// </summary>
        TopRight,

        /// <summary>
        /// Position the view at the bottom-left.
        /// </summary>
        BottomLeft,

        /// <summary>
        /// Position the view at the bottom-right.
        /// </summary>
        BottomRight,

        /// <summary>
        /// Position the view in the center.
        /// </summary>
        Center
    }
}
