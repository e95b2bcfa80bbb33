/*
 * Declares the two screen edges, top and bottom, for ad placement.
 */
namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top,
        Bottom
    }
}
