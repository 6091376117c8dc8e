/*
 * Counts calls in a static counter shared by every instance. On each eleventh call it resets the
 * counter and builds an interstitial through AdOperations.
 */
namespace AnimalSounds.Ad
{
    internal class InterstitialAdOperation
    {
        internal static int tickCount = 0;
        MainActivity mainActivity;
        public InterstitialAdOperation(MainActivity mainActivity)
        {
            this.mainActivity = mainActivity;
        }
        public void ShowInterstitialAd()
        {
            tickCount++;
            // Calls 1 to 10 only count; call 11 triggers the ad and starts over.
            if (tickCount == 11)
            {
                tickCount = 0;
                AdOperations.GetInstance(mainActivity).BuildInterstitialAd();
            }
        }
    }
}
