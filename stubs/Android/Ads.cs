// Stand-in for Google Mobile Ads: no network and no real ad. A load reports OnAdLoaded on the
// phone's main queue after the call returns; an interstitial's Show opens a full-screen ad on the
// phone, and the phone's back closes it.
using Android.Content;
using Android.Views;

namespace Android.Gms.Ads
{
    public class AdListener : Java.Lang.Object
    {
        public virtual void OnAdLoaded()
        {
        }

        public virtual void OnAdOpened()
        {
        }

        public virtual void OnAdClosed()
        {
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdView : View
    {
        bool loaded;

        public AdView(Context context) : base(context)
        {
        }

        public AdSize AdSize { get; set; }
        public string AdUnitId { get; set; }
        public AdListener AdListener { get; set; }

        public void LoadAd(AdRequest request)
        {
            Phone.Require("android.permission.INTERNET");
            Phone.Post(() =>
            {
                loaded = true;
                AdListener?.OnAdLoaded();
            });
        }

        internal override string Describe() => loaded ? "banner ad " + AdUnitId : null;
    }

    public class InterstitialAd : Java.Lang.Object
    {
        readonly Phone phone;

        public InterstitialAd(Context context)
        {
            phone = context.Phone;
        }

        public string AdUnitId { get; set; }
        public AdListener AdListener { get; set; }
        public bool IsLoaded { get; private set; }

        public void LoadAd(AdRequest request)
        {
            phone.Require("android.permission.INTERNET");
            phone.Post(() =>
            {
                IsLoaded = true;
                AdListener?.OnAdLoaded();
            });
        }

        public void Show()
        {
            phone.Ad = this;
            AdListener?.OnAdOpened();
        }
    }
}
