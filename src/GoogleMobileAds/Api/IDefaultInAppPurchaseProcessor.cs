namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The interface that manages the resolution of Google Mobile Ads in-app
    /// purchases.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary>
        ///  Callback to handle post-purchase actions when an in-app purchase
        ///  result is sent from the Google Mobile Ads SDK.
        /// </summary>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        /// <summary>
        ///  Synchronous callback that requests the current app to validate the
        ///  inapp purchase before the Mobile Ads SDK attempts to purchase it.
        /// </summary>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// Gets the Android Public Key for validating purchases with the Google
        /// Play Licensing service.
        /// </summary>
        string AndroidPublicKey {
            // Only a getter is required, so implementers may return a fixed or computed key.
            // IsValidPurchase is answered synchronously, before the purchase is attempted.
            get;
        }
    }
}
