namespace GoogleMobileAds.Api
{
    /// <summary>
    /// This interface represents an in-app purchase that can be sent to the
    /// Google Mobile Ads SDK via the specified custom mediation adapter.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// Gets the product id of the attempted in-app purchase.
        /// </summary>
        string ProductId { get; }

        /// <summary>
        /// Records the resolution of the purchase with default processing.
        /// </summary>
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
