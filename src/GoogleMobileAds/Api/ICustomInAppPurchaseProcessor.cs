namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The interface that receives the post-product purchase events for the
    /// specified custom ad mediation adapter.
    /// </summary>
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary>
        ///  Callback to handle post-purchase actions when an in-app purchase
        ///  result is returned from an ad mediation adapter.
        /// </summary>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }
}
