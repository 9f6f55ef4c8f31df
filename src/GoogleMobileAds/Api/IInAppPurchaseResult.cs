namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The interface that represents an in-app purchase that was returned from
    /// a Google Mobile Ads SDK, and its callback to identify when the purchase
    /// has been completed.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Used to identify the product purchased.
        /// </summary>
        string ProductId { get; }

        /// <summary>
        /// The callback for the developer to indicate that the purchase has
        /// been verified and processed. Calling this method will trigger the
        /// developer's OnInAppPurchaseFinished implementation.
        /// </summary>
        void FinishPurchase();
    }
}
