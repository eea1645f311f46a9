namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Gender allows you to specify the publisher specified gender to use in ad serving.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown gender.
        /// </summary>
        Unknown,

        /// <summary>
        /// Male gender.
        /// </summary>
        Male,

        /// <summary>
        /// Female gender.
        /// </summary>
        Female
    }
}
