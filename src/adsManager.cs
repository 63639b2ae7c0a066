/*
 * Plain singleton wrapping Google Mobile Ads banner, interstitial and rewarded video, plus
 * AppLovin. intializeAllAds must run before visibleAdmob, hideAdmob, showAdmobIntertitial or
 * showRewardedVideoAd, since those use the objects it creates. The banner and interstitial are
 * destroyed and rebuilt on each request.
 */
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class adsManager
{
    private static adsManager instance;
    private BannerView banner;
    private InterstitialAd interstitial;
    private RewardBasedVideoAd Rewardedvideoad;
    private adsManager() { }

    public static adsManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new adsManager();
            }
            return instance;
        }
    }
    void Start()
    {
    }

    void Update()
    {

    }

    /// <summary>
    /// Creates a new banner, interstitial and rewarded video request each call, destroying the
    /// previous banner and interstitial; menus call this on every Start.
    /// </summary>
    public void intializeAllAds()
    {
        RequestAdmob();
        RequestInterstitial();
        RequestRewardBasedVideo();
        initializeAppLovin();
    }
    public void RequestAdmob()
    {
        Debug.Log("admob is shwoing");
        string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/BANNER_AD_UNIT_ID";
        if (banner != null)
        {
            banner.Destroy();
        }
        // The banner sits at the top at standard banner size and is shown straight after its load
        // request.
        banner = new BannerView(adUnitId, AdSize.Banner, AdPosition.Top);
        AdRequest request = new AdRequest.Builder().Build();
        banner.LoadAd(request);
        banner.Show();
    }

    public void RequestInterstitial()
    {
        Debug.Log("admob interstitial is showing");
        string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/INTERSTITIAL_AD_UNIT_ID";
        if (interstitial != null)
        {
            interstitial.Destroy();
        }
        interstitial = new InterstitialAd(adUnitId);
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
    }

    private void RequestRewardBasedVideo()
    {
        string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/REWARDED_AD_UNIT_ID";
        // Reuses the SDK's shared rewarded-video object, so nothing is destroyed before the new
        // load.
        Rewardedvideoad = RewardBasedVideoAd.Instance;
        AdRequest request = new AdRequest.Builder().Build();
        Rewardedvideoad.LoadAd(request, adUnitId);
    }

  
    public void visibleAdmob()
    {
        banner.Show();
    }
    public void hideAdmob()
    {
        banner.Hide();
    }

    /// <summary>
    /// Callers show right after requesting, so an interstitial not loaded yet is shown once it loads.
    /// </summary>
    public void showAdmobIntertitial()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        else
        {
            interstitial.OnAdLoaded += (sender, args) => interstitial.Show();
        }
    }

    public void showRewardedVideoAd()
    {
        Rewardedvideoad.Show();
    }
    private void initializeAppLovin()
    {
        // The AppLovin SDK is initialised again on every intializeAllAds call.
        AppLovin.InitializeSdk();
    }
    public void showAppLovin()
    {
        AppLovin.ShowInterstitial();
    }
	
}
