// Stand-in for the ad services: Unity Ads (UnityEngine.Advertisements), where no placement is ever
// ready here, and Google Mobile Ads (GoogleMobileAds.Api), whose ads load and show at once with no
// network and no real ad.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool IsReady() { return false; }

        /// <summary>No placement is ready here, so a show fails at once.</summary>
        public static void Show(ShowOptions options) { options.resultCallback?.Invoke(ShowResult.Failed); }
    }
}

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class CustomNativeEventArgs : EventArgs { }

    /// <summary>
    /// What the ad kinds share here: LoadAd marks the ad loaded and raises OnAdLoaded; Show raises
    /// OnAdOpening, then OnAdClosed, and the ad is spent.
    /// </summary>
    public abstract class Ad
    {
        bool loaded;
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            if (!loaded)
                return;
            loaded = false;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId) { }
    }

    public class BannerView : Ad
    {
        // The position's enum, AdPosition, is in the game's own copy of the plug-in (src/GoogleMobileAds).
        public BannerView(string adUnitId, AdSize adSize, Enum position) { }
    }

    public class RewardBasedVideoAd : Ad { }
}
