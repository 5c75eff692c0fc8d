// Stand-in for Google Mobile Ads: an interstitial that loads on a later frame and, shown, closes on the next.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class InterstitialAd
    {
        bool loaded, destroyed;

        public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

        /// <summary>
        /// The ad unit id is ignored here; the real ad uses it to pick which ad unit to load.
        /// </summary>
        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request)
        {
            // The request is ignored and loading always succeeds, so AdFailedToLoad is never
            // raised. The real ad can fail to load.
            Later.Run(() => { loaded = !destroyed; Raise(AdLoaded); });
        }

        public bool IsLoaded() { return loaded; }

        /// <summary>One show per load.</summary>
        public void Show()
        {
            loaded = false;
            Console.WriteLine("[ad] interstitial shown");
            Raise(AdOpened);
            // The real interstitial stays open until the user closes it; here it closes by itself.
            Later.Run(() => { Raise(AdClosing); Raise(AdClosed); });
        }

        public void Destroy()
        {
            destroyed = true;
            loaded = false;
        }

        void Raise(EventHandler<EventArgs> handler)
        {
            if (!destroyed && handler != null) handler(this, EventArgs.Empty);
        }
    }
}
