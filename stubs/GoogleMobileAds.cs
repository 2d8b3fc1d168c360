// Stand-in for the Google Mobile Ads plugin's types that the ad client interfaces name; nothing
// calls a member of them.
namespace GoogleMobileAds.Api
{
    public class AdSize
    {
    }

    public class AdRequest
    {
    }
}
