/*
 * Builds Google Mobile Ads interstitial and banner objects from a context and unit ID. The
 * CustomBuild extensions then start loading each ad with a default request and return the same
 * instance, so creating and loading can be chained.
 */
using Android.Content;
using Android.Gms.Ads;

namespace AnimalSounds.Ad
{
    public static class AdWrapper
    {
        public static InterstitialAd ConstructFullPageAd(Context con, string UnitID)
        {
            return new InterstitialAd(con) { AdUnitId = UnitID };
        }
        public static InterstitialAd CustomBuild(this InterstitialAd ad)
        {
            // The request has no extra settings, and the ad is not ready to show when this
            // returns.
            var adRequest = new AdRequest.Builder();
            ad.LoadAd(adRequest.Build());
            return ad;
        }
        public static AdView ConstructStandardBanner(Context con, AdSize adsize, string UnitID)
        {
            return new AdView(con) { AdSize = adsize, AdUnitId = UnitID };
        }
        public static AdView CustomBuild(this AdView ad)
        {
            var adRequest = new AdRequest.Builder();
            ad.LoadAd(adRequest.Build());
            return ad;
        }
    }
}
