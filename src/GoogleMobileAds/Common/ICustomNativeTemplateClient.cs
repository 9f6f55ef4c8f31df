using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Interface for communicating with the platform-specific custom native template ad client.
    /// </summary>
    internal interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Gets the template ID for the custom native template ad loaded by the client.
        /// </summary>
        string GetTemplateId();

        /// <summary>
        /// Gets the bytes for the image mapped to key.
        /// </summary>
        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Gets all the available asset names that are mapped to images or strings in the loaded
        /// ad. Returns an empty list if no assets available.
        /// </summary>
        List<string> GetAvailableAssetNames();

        /// <summary>
        /// Gets the corresponding string mapped to the givek key.
        /// </summary>
        /// <returns>The text.</returns>
        string GetText(string key);

        /// <summary>
        /// Performs the click action for the corresponding asset.
        /// </summary>
        void PerformClick(string assetName);

        /// <summary>
        /// Records the impression for the loaded custom native ad.
        /// </summary>
        void RecordImpression();
    }
}
