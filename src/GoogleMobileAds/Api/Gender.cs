/*
 * Lists user gender values; Unknown is first, so it is the default value.
 */
namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the user's gender.
    /// </summary>
    public enum Gender
    {
        Unknown,
        Male,
        Female
    }
}
