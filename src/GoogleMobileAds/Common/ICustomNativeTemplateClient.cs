using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    // A list of CustomNativeAd properties that are exposed by the Google Mobile Ads SDK.
    // IMPORTANT: custom native ad API is still experimental and is subject to change.
    internal interface ICustomNativeTemplateClient
    {
        // Gets the template id of the custom native ad.
        string GetTemplateId();

        // Gets the image in byte[] form of the image asset corresponding to the key.
        byte[] GetImageByteArray(string key);

        // Gets the names of assets that are currently available.
        List<string> GetAvailableAssetNames();

        // Gets the string value of the custom named asset corresponding to the key.
        string GetText(string key);

        // Performs the click action corresponding to the custom named asset.
        void PerformClick(string assetName);

        // Records impression.
        void RecordImpression();
    }
}
