/*
 * Lists the native ad types that can be requested; only custom templates exist.
 */
namespace GoogleMobileAds.Api
{
    /// <summary>
    /// An enum that defines the supported native ad types.
    /// </summary>
    public enum NativeAdType
    {
        CustomTemplate
    }
}
