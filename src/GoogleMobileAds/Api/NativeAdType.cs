namespace GoogleMobileAds.Api
{
    /// The enum that specifies the native ad type.
	public enum NativeAdType
    {
		/// Native custom template ad. Only shows a specific image and no rendered text assets.
		CustomTemplate,
	}
}
