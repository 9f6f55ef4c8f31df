namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The user's gender.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is first, so it is the default value of an unset field.
        /// </summary>
        Unknown,
        Male,
        Female
    }
}
