// Stand-in for Google Mobile Ads (GoogleMobileAds.Api) and Unity Ads (UnityEngine.Advertisements).
// No ad network is reached: each ad prints what it would show, and a rewarded video is always
// ready and always watched to the end.
using System;

namespace GoogleMobileAds.Api
{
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

    public enum AdPosition { Top }

    public class BannerView
    {
        readonly string adUnitId;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) => this.adUnitId = adUnitId;

        public void LoadAd(AdRequest request) => Console.WriteLine("Banner ad " + adUnitId + " shown");
        public void Hide() => Console.WriteLine("Banner ad " + adUnitId + " hidden");
        public void Destroy() => Console.WriteLine("Banner ad " + adUnitId + " removed");
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId) => this.adUnitId = adUnitId;

        public void LoadAd(AdRequest request) => loaded = true;
        public bool IsLoaded() => loaded;

        public void Show()
        {
            Console.WriteLine("Interstitial ad " + adUnitId + " shown");
            loaded = false;
            // Closing happens inside Show, so handlers run before Show returns; with Google Mobile
            // Ads the event comes later, when the user closes the ad.
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy() => loaded = false;
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool IsReady() => true;

        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("Video ad " + placementId + " shown");
            options.resultCallback(ShowResult.Finished);
        }
    }
}
