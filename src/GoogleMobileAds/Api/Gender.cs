/*
 * Defines gender values for an ad request, with Unknown first.
 */
namespace GoogleMobileAds.Api
{
    public enum Gender
    {
        Unknown,
        Male,
        Female
    }
}
