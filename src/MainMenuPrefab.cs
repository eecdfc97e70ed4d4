/*
 * Sets up and shows ads when the main menu loads. The static mainmenufirst flag survives scene
 * reloads and separates the first visit from later returns. On the first visit on Android, unless
 * MoPub is disabled, Awake requests MoPub IDs, sets up a bottom banner and preloads interstitials
 * and a rewarded video. On each later return, Start hides the banners and shows the selection
 * interstitial.
 */
using UnityEngine;
using UnityEngine.UI;
using EasyMobile;
using System;

public class MainMenuPrefab : MonoBehaviour
{
    bool deleteit = true;
    public static bool mainmenufirst = true;

 
    void Awake()
    {

        // Awake runs before Start, so on the first load mainmenufirst is still true here; Start
        // clears it afterwards.
        if (mainmenufirst&& Application.platform == RuntimePlatform.Android && (!PelderixAdSdk.MelrovikAds.AD_DisableMopub))
        {
            #region Mopub
            MoPubAds.request_addIDs();

            MoPubAds.initBanner(MoPubAds._bannerAdUnitId, MoPubAdPosition.BottomCenter);
            MoPubAds.loadAd(MoPubAds._interstitialOnGpEndId);
            MoPubAds.loadAd(MoPubAds._interstitialOnExit);
            MoPubAds.loadAd(MoPubAds._interstitialOnSelectionId);

            MoPubAds.initializeRewardVideo(MoPubAds._interstitialOnVideo);
            MoPubAds.requestRewardVideo(MoPubAds._interstitialOnVideo); 
            #endregion
        }
    }

    void Update()
    {
        
       
    }


    void adaggain()
    {
        deleteit = true;
    }


    void Start()
    {

        NativeAdTest.native_Start = true;
        FullInster_ImageController.isLoadingScene = false;

        if (AdsManagerMainMenu.big_bannerView != null)
            AdsManagerMainMenu.instance.hide_Big_banner();

        Debug.Log("99999999999999999   MainMenuEnable    9999999999999999999*");

        

        AdsMainManagerController.crossbtn += OnCrossBtn_loadBanner;
        
        // Restores normal game speed in case a previous scene changed Time.timeScale.
        Time.timeScale = 1.0f;
        if (!mainmenufirst)
        {
            print("9999999999     Rowan 9999999999999999999");
            AdsFBInterstitialController.instance.fb_idSelector = 0;
            
            AdsManagerMainMenu.instance.hidebanner();
            AdsManagerMainMenu.IsBigBannerShowing = false;

            MoPubAds.showAd(MoPubAds._interstitialOnSelectionId);
        }

        mainmenufirst = false;

    }

    private void OnCrossBtn_loadBanner(object obj, EventArgs args)
    {
    }

    private void OnDisable()
    {
        // Matches the += in Start so the static event keeps no handler from a disabled menu.
        AdsMainManagerController.crossbtn -= OnCrossBtn_loadBanner;
    }

}
