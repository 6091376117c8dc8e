/*
 * Turns the SDK's loaded, opened and closed callbacks into C# events, so callers attach plain
 * handlers instead of subclassing AdListener. Each override raises its event only when a handler
 * is attached, then runs the base method.
 */
using Android.Gms.Ads;

namespace AnimalSounds.Ad
{
    internal class MyAdListener : AdListener
    {
        public event AdLoadedEvent AdLoaded;

        public event AdClosedEvent AdClosed;

        public event AdOpenedEvent AdOpened;

        public override void OnAdLoaded()
        {
            if (AdLoaded != null)
            {
                AdLoaded();
            }
            base.OnAdLoaded();
        }

        public override void OnAdClosed()
        {
            if (AdClosed != null)
            {
                AdClosed();
            }
            base.OnAdClosed();
        }

        public override void OnAdOpened()
        {
            if (AdOpened != null)
            {
                AdOpened();
            }
            base.OnAdOpened();
        }

        /// <summary>
        /// These delegates take no parameters because the overridden callbacks carry no data.
        /// </summary>
        public delegate void AdLoadedEvent();

        public delegate void AdClosedEvent();

        public delegate void AdOpenedEvent();
    }
}
