namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Indicates the final resolution of the in-app purchase.
    /// </summary>
    public enum PurchaseResolutionType
    {
        /// <summary>
        /// The attempted purchase has failed.
        /// </summary>
        Failure,

        /// <summary>
        /// The attempted purchase has succeeded.
        /// </summary>
        Success,

        /// <summary>
        /// The attempted purchased is cancelled due to a user action.
        /// </summary>
        Cancelled,

        /// <summary>
        /// The ad mediation adapter does not recognize the product id of the
        /// attempted in-app purchase.
        /// </summary>
        InvalidProduct
    }
}
