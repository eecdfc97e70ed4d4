// Stand-in for the ad SDKs and the ad managers around them: each request that the game makes is
// logged, and no ad or reward is ever served.
using System;
using UnityEngine;

public enum MoPubAdPosition { BottomCenter }

public static class MoPubAds
{
    public static string _bannerAdUnitId, _interstitialOnGpEndId, _interstitialOnExit, _interstitialOnSelectionId, _interstitialOnVideo;

    public static void request_addIDs()
    {
        _bannerAdUnitId = "banner";
        _interstitialOnGpEndId = "gameplay-end interstitial";
        _interstitialOnExit = "exit interstitial";
        _interstitialOnSelectionId = "selection interstitial";
        _interstitialOnVideo = "rewarded video";
        Debug.Log("(ads) ad ids set");
    }

    public static void initBanner(string adUnitId, MoPubAdPosition position) => Debug.Log("(ads) " + adUnitId + " set up at " + position);

    public static void loadAd(string adUnitId) => Debug.Log("(ads) load " + adUnitId);

    public static void initializeRewardVideo(string adUnitId) => Debug.Log("(ads) initialize " + adUnitId);

    public static void requestRewardVideo(string adUnitId) => Debug.Log("(ads) request " + adUnitId);

    public static void showAd(string adUnitId) => Debug.Log("(ads) show " + adUnitId + ": no ad served");
}

namespace PelderixAdSdk
{
    public static class MelrovikAds
    {
        public static bool AD_DisableMopub;
    }
}

public class AdsManagerMainMenu
{
    public static AdsManagerMainMenu instance = new AdsManagerMainMenu();
    public static object big_bannerView;
    public static bool IsBigBannerShowing;

    public void hide_Big_banner() => Debug.Log("(ads) hide big banner");

    public void hidebanner() => Debug.Log("(ads) hide banner");
}

public static class AdsMainManagerController
{
    public static EventHandler crossbtn;
}

public class AdsFBInterstitialController
{
    public static AdsFBInterstitialController instance = new AdsFBInterstitialController();
    public int fb_idSelector;
}

public static class NativeAdTest
{
    public static bool native_Start;
}

public static class FullInster_ImageController
{
    public static bool isLoadingScene;
}

/// <summary>No promotion images can be had here, so nothing sets the instance.</summary>
public class FuLLInster_ImageSaver
{
    public static FuLLInster_ImageSaver instance;
    public bool is_firstAvailable, is_iterationdone;
}
