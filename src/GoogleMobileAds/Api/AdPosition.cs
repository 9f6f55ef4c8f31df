namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The value used to indicate a banner ad's vertical and horizontal positions on the screen.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Values are passed to CreateBannerView and CreateNativeExpressAdView.
        /// </summary>
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center
    }
}
