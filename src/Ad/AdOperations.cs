/*
 * Decides once, when the single instance is first created, whether banner and interstitial ads may
 * appear: only when disableAds is false and the device has an active or connecting network. Later
 * GetInstance calls only swap the stored context, so a network that comes up afterwards does not
 * turn ads on. BuildAdView and BuildInterstitialAd both read that decision through GetInstance and
 * pick a unit ID, using the test constants when showTestBannerIDs is set. Each attaches a
 * MyAdListener that pauses playback on MainActivity when the ad opens and resumes it when the ad
 * closes, then hands the ad to AdWrapper.CustomBuild.
 */
using Android.Content;
using Android.Gms.Ads;
using Android.Net;

namespace AnimalSounds.Ad
{
    public class AdOperations
    {
        internal const string BANNER_ID_TEST = "ca-app-pub-3940256099942544/6300978111";
        internal const string BANNER_ID_TEST_INTERSTITIAL = "ca-app-pub-3940256099942544/1033173712";

        internal const string BANNER_ID_MAIN_ACTIVITY = "YOUR_ADMOB_BANNER_UNIT_ID";
        internal const string BANNER_ID_INTERSTITIAL = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";

        /// <summary>
        /// When true, the constructor switches both ad kinds off whatever the network state.
        /// </summary>
        private bool disableAds = false;
        /// <summary>
        /// When true, each builder replaces its unit ID with the matching BANNER_ID_TEST constant.
        /// </summary>
        private bool showTestBannerIDs = false;

        // Properties
        private bool showBannerAd { get; set; }
        private bool showInterstitialAd { get; set; }

        // Singleton
        protected static AdOperations adOperations;
        /// <summary>
        /// Replaced on every GetInstance call; IsNetworkConnected and BuildInterstitialAd read it.
        /// </summary>
        private Context context;

        // Constructor
        public static AdOperations GetInstance(Context context)
        {
            // Not thread-safe. The latest context passed is kept, so the ad listeners reach the
            // screen that shows the ad.
            if (adOperations == null)
            {
                adOperations = new AdOperations(context);
            }
            adOperations.context = context;

            return adOperations;
        }

        /// <summary>
        /// The constructor samples the network state only here, so both show flags keep the state
        /// they had at the first GetInstance call.
        /// </summary>
        private AdOperations(Context context)
        {
            this.context = context;

            if (!disableAds && IsNetworkConnected())
            {
                showBannerAd = true;
                showInterstitialAd = true;
            }
            else
            {
                showBannerAd = false;
                showInterstitialAd = false;
            }
        }

        // Status Operations
        private bool IsShowBannerAd()
        {
            // Reads the static instance rather than this; once GetInstance has run, they are the
            // same object.
            return adOperations.showBannerAd;
        }

        private bool IsShowInterstitialAd()
        {
            return adOperations.showInterstitialAd;
        }

        private bool IsNetworkConnected()
        {
            // ActiveNetworkInfo is null when no network is active, which gives false. The context
            // must already be set, which is why the constructor assigns it first.
            NetworkInfo networkInfo = ((ConnectivityManager)context.GetSystemService(Context.ConnectivityService)).ActiveNetworkInfo;
            return networkInfo != null && networkInfo.IsConnectedOrConnecting;
        }


        // AdView
        // For Banner
        internal AdView BuildAdView(Context context, string unitID)
        {
            // Try
            try
            {
                // Control
                if (!AdOperations.GetInstance(context).IsShowBannerAd())
                {
                    // Null means no banner for this run.
                    return null;
                }

                if (showTestBannerIDs)
                {
                    unitID = BANNER_ID_TEST;
                }

                // The context parameter, not the stored field, builds the banner and is captured
                // by the listener handlers, so it must be a MainActivity for the casts below.
                AdView adView = AdWrapper.ConstructStandardBanner(context, AdSize.SmartBanner, unitID);
                MyAdListener myAdListener = new MyAdListener();
                myAdListener.AdLoaded += () =>
                {
                };
                myAdListener.AdOpened += () =>
                {
                    ((MainActivity)context).PauseMediaPlayer();
                };
                myAdListener.AdClosed += () =>
                {
                    ((MainActivity)context).ResumeMediaPlayer();
                };
                adView.AdListener = myAdListener;

                return AdWrapper.CustomBuild(adView);
            }
            catch (System.Exception ex)
            {
                // A failure while building gives null, the same result as ads being off.
                return null;
            }
        }

        // Interstitial Ad
        public void BuildInterstitialAd()
        {
            // Control
            if (!AdOperations.GetInstance(this.context).IsShowInterstitialAd())
            {
                return;
            }

            // This path uses the stored context, so the most recent GetInstance caller must be a
            // MainActivity.
            string unitID = BANNER_ID_INTERSTITIAL;
            if (showTestBannerIDs)
            {
                unitID = BANNER_ID_TEST_INTERSTITIAL;
            }
            
            InterstitialAd interstitialAd = AdWrapper.ConstructFullPageAd(context, unitID);
            MyAdListener myAdListener = new MyAdListener();

            // Showing from the load handler means one call both requests and displays the ad. The
            // IsLoaded check skips Show when the load event fires without a ready ad.
            myAdListener.AdLoaded += () =>
            {
                // Full Page Ad Show
                if (interstitialAd.IsLoaded)
                {
                    interstitialAd.Show();
                }
            };
            myAdListener.AdOpened += () =>
            {
                ((MainActivity)context).PauseMediaPlayer();
            };
            myAdListener.AdClosed += () =>
            {
                ((MainActivity)context).ResumeMediaPlayer();
            };

            interstitialAd.AdListener = myAdListener;

            AdWrapper.CustomBuild(interstitialAd);
        }

        private void CloseInterstitialAd()
        {

        }
    }
}
