/*
 * Lists ad networks with fixed numbers, used as keys and list entries in ad configuration.
 */
namespace TrollsModel.Ads
{
    public enum AdNetwork
    {
        Unknown = 0,
        Chartboost = 1,
        HeyZap = 2,
        Vungle = 3,
        SponsorPay = 4,
        SuperSonicAds = 5,
        AdMob = 6,
        UnityAds = 7,
        UnityEditor = 8,
        Microsoft = 9,
    }
}
