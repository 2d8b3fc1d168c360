/*
 * Defines the two screen edges a banner ad can be placed at.
 */
namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top,
        Bottom
    }
}
