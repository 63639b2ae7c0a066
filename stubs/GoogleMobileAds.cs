// Stand-in for the Google Mobile Ads plug-in, which is not rebuilt: no network and no ad; each call
// prints what it did and for which ad unit.
using System;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class BannerView
    {
        string adUnitId;

        /// <summary>
        /// Size and position are ignored, where the plug-in uses them to size and place the banner.
        /// </summary>
        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request) { Console.WriteLine("banner requested: " + adUnitId); }
        public void Show() { Console.WriteLine("banner shown: " + adUnitId); }
        public void Hide() { Console.WriteLine("banner hidden: " + adUnitId); }
        public void Destroy() { Console.WriteLine("banner destroyed: " + adUnitId); }
    }

    /// <summary>
    /// Loads on the frame after LoadAd, unless destroyed first; Show before that shows nothing.
    /// </summary>
    public class InterstitialAd
    {
        string adUnitId;
        bool loaded, destroyed;
        public event EventHandler<EventArgs> OnAdLoaded;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            Console.WriteLine("interstitial requested: " + adUnitId);
            // Loading always succeeds a frame later with no failure event, unlike a real network
            // request.
            UnityEngine.Engine.nextFrame += () =>
            {
                if (!destroyed)
                {
                    loaded = true;
                    OnAdLoaded?.Invoke(this, EventArgs.Empty);
                }
            };
        }

        public bool IsLoaded() { return loaded; }
        public void Show() { Console.WriteLine((loaded ? "interstitial shown: " : "interstitial not loaded, nothing shown: ") + adUnitId); }

        public void Destroy()
        {
            destroyed = true;
            loaded = false;
            Console.WriteLine("interstitial destroyed: " + adUnitId);
        }
    }

    public class RewardBasedVideoAd
    {
        public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();
        string adUnitId;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            this.adUnitId = adUnitId;
            Console.WriteLine("rewarded video requested: " + adUnitId);
        }

        public void Show() { Console.WriteLine("rewarded video shown: " + adUnitId); }
    }
}
