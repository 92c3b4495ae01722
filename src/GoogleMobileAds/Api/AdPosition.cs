/*
 * Lists where a banner ad can sit: top or bottom edge, a corner, or the centre.
 */
namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the position of a banner ad.
    /// </summary>
    public enum AdPosition
    {
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center
    }
}
