/*
 * Checks the menu from the outside by capturing console output and driving Start.Command, the same
 * path that a console user takes. The constructor resets the statics that the menu, stubs and
 * store read, wipes PlayerPrefs, and then opens build index 0, so each test starts from a freshly
 * loaded menu. Assertions either read object state through MainScene_Bike591.instance and scene
 * lookups, or count the log lines printed by the sound, ad and store stubs.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test opens the menu as the start does and drives it with the start's commands. The tests
/// share static state, so they stay in this one class, which xunit runs one test at a time.
/// </summary>
public class MenuTests
{
    /// <summary>
    /// Every line from Debug.Log or from the start's change list lands here.
    /// </summary>
    readonly StringWriter log = new StringWriter();

    public MenuTests()
    {
        // Output is redirected before Open, so the ad setup lines of the first menu load are
        // counted as well, which the last test relies on.
        Console.SetOut(log);
        PlayerPrefs.DeleteAll();
        MainScene_Bike591.soundOn = MainScene_Bike591.soundOff = false;
        MainScene_Bike591.UnlockAllBikes = MainScene_Bike591.UnlockAllLevels = false;
        MainMenuPrefab.mainmenufirst = true;
        GameManager_591.lvlOpen = Elnovexlocal.claim = Elnovexlocal.Ads_purchase = false;
        GlobalScripts.CurrLevelIndex = 0;
        FuLLInster_ImageSaver.instance = null;
        InApp_Manager.PurchasesGoThrough = false;
        // Clearing crossbtn lets the first load's handler count start from none.
        AdsMainManagerController.crossbtn = null;
        Start.Open();
    }

    static MainScene_Bike591 Menu => MainScene_Bike591.instance;

    static void Do(params string[] commands)
    {
        foreach (var command in commands) Start.Command(command);
    }

    /// <summary>
    /// Single throws when the name is absent or repeated, so each lookup also checks that the scene
    /// holds exactly one such object.
    /// </summary>
    static GameObject Named(string name) => SceneManager.GetActiveScene().GetRootGameObjects().Single(g => g.name == name);

    static bool[] Shown(params GameObject[] objects) => objects.Select(g => g.activeSelf).ToArray();

    /// <summary>
    /// Whole lines are compared after trimming, so the start's two-space indent does not matter,
    /// and a line that only contains the text is not counted.
    /// </summary>
    int Count(string line) => log.ToString().Split('\n').Count(l => l.Trim() == line);

    [Fact]
    public void MenuOpensWithTheSavedScoreAndResetsTheRaceKeys()
    {
        // Score 250 with a claim pending is expected to read 350 after the reload, so the bonus is
        // 100.
        PlayerPrefs.SetInt("Score", 250);
        PlayerPrefs.SetInt("Claimed", 1);
        Elnovexlocal.claim = true;
        PlayerPrefs.SetInt("CurrentMission", 2);
        PlayerPrefs.SetFloat("CheckPoint", 5);
        PlayerPrefs.SetInt("videoRestart", 1);
        PlayerPrefs.SetInt("Rated", 1);
        GameManager_591.lvlOpen = true;
        // The reload at index 0 runs the menu's start-up again with the prefs and statics set
        // above.
        Do("OnOkay", "load 0");

        Assert.Equal("350", Menu.Score.text);
        Assert.Equal(2, GlobalScripts.CurrLevelIndex);
        Assert.Equal(1, PlayerPrefs.GetInt("MainMenuIndex"));
        Assert.Equal(0, PlayerPrefs.GetFloat("CheckPoint"));
        Assert.Equal(0, PlayerPrefs.GetInt("videoRestart"));
        // Because lvlOpen is set, the reload opens on level selection, and the main panel and the
        // biker stay hidden.
        Assert.Equal(new[] { true, false, false }, Shown(Menu.LevelSelection, Menu.MainMenuPanel, Menu.mainBiker));
        Assert.False(Menu.rateButton.GetComponent<Button>().enabled);
        Assert.All(Menu.Bikes, bike => Assert.False(bike.activeSelf));

        PlayerPrefs.SetInt("Score", 400);
        // shocoin rereads the saved score into the Text without a reload.
        Do("shocoin");
        Assert.Equal("400", Menu.Score.text);
    }

    [Fact]
    public void ClaimedBonusIsAddedOnlyOnce()
    {
        PlayerPrefs.SetInt("Score", 50);
        PlayerPrefs.SetInt("Claimed", 1);
        Do("load 0");
        Assert.Equal("50", Menu.Score.text);

        // Claimed at 1 without a claim added nothing, so 50 stayed 50. With the claim set, two
        // loads give 150, so the first load adds 100 and the second adds none.
        Elnovexlocal.claim = true;
        Do("load 0", "load 0");
        Assert.Equal("150", Menu.Score.text);
    }

    [Fact]
    public void SoundChoiceIsAppliedAndKeptForTheNextMenuLoad()
    {
        // The choice is kept in prefs and applied on the next load, to both the menu music and the
        // click sound found by name.
        Do("SoundOff", "load 0");
        Assert.False(Menu.mainSound.GetComponent<AudioSource>().enabled);
        Assert.False(Named("ButtonClickSound").GetComponent<AudioSource>().enabled);

        Do("SoundOn", "load 0");
        Assert.True(Menu.mainSound.GetComponent<AudioSource>().enabled);
        Assert.True(Named("ButtonClickSound").GetComponent<AudioSource>().enabled);
    }

    [Fact]
    public void MovingThroughTheMenuShowsEachPanelWithAClick()
    {
        var camera = Menu.cam.GetComponent<Camera>();
        Do("OnPlayButtonClicked");
        Assert.Equal(new[] { true, false }, Shown(Menu.PlayPanel, Menu.MainMenuPanel));

        Do("OnOkay");
        // All three Bikes objects show, but of the turntable models only BikeModel1 shows, which
        // is the model at the turntable's starting index 0.
        Assert.Equal(new[] { false, true, true, true, true, true, false, false }, Shown(Menu.PlayPanel, Menu.SelectionPanel,
            Menu.Bikes[0], Menu.Bikes[1], Menu.Bikes[2], Named("BikeModel1"), Named("BikeModel2"), Named("BikeModel3")));
        // The field of view goes from 55 on bike selection to 60 on level selection and back to
        // 55.
        Assert.Equal(55, camera.fieldOfView);
        Assert.Equal(0, PlayerPrefs.GetInt("MainMenuIndex"));

        Do("OnLevelOk");
        Assert.Equal(new[] { true, false, false }, Shown(Menu.LevelSelection, Menu.SelectionPanel, Menu.Bikes[0]));
        Assert.Equal(60, camera.fieldOfView);

        Do("OnBackToMain");
        Assert.Equal(new[] { false, true, true }, Shown(Menu.LevelSelection, Menu.SelectionPanel, Menu.Bikes[0]));
        Assert.Equal(55, camera.fieldOfView);

        Do("MainMenu");
        Assert.Equal(new[] { true, false, false }, Shown(Menu.MainMenuPanel, Menu.SelectionPanel, Menu.Bikes[0]));
        // testpoint was placed at 0 2 -8 by the scene builder, so the camera returns there.
        Assert.Equal(Menu.testpoint.transform.position, Menu.cam.transform.position);
        Assert.Equal(1, PlayerPrefs.GetInt("MainMenuIndex"));

        Do("OnStore");
        Assert.True(Menu.PlayPanel.activeSelf);
        Do("OnMainFromStore");
        Assert.False(Menu.PlayPanel.activeSelf);
        // Seven handlers run in this test, and the click sound is logged seven times in all.
        Assert.Equal(7, Count("(sound) ButtonClickSound"));
    }

    bool[] PanelByCall(string handler, GameObject panel)
    {
        // The panel is hidden before each of the seven calls, so each entry shows only what that
        // call did.
        return Enumerable.Range(1, 7).Select(call =>
        {
            panel.SetActive(false);
            Do(handler);
            return panel.activeSelf;
        }).ToArray();
    }

    [Fact]
    public void UpsellPanelsShowOnTheirCalls()
    {
        // The bike upsell shows on calls 2, 4 and 7 of OnOkay, and the level upsell on calls 3, 5
        // and 7 of OnLevelOk.
        Assert.Equal(new[] { false, true, false, true, false, false, true }, PanelByCall("OnOkay", Menu.UnlockBickPanel));
        Assert.Equal(new[] { false, false, true, false, true, false, true }, PanelByCall("OnLevelOk", Menu.UnlockLevelPanel));
    }

    [Fact]
    public void UpsellPanelsStayHiddenOnceUnlocked()
    {
        PlayerPrefs.SetInt("checkbike", 1);
        PlayerPrefs.SetInt("checklevel", 1);
        Assert.DoesNotContain(true, PanelByCall("OnOkay", Menu.UnlockBickPanel));
        Assert.DoesNotContain(true, PanelByCall("OnLevelOk", Menu.UnlockLevelPanel));
    }

    [Fact]
    public void BikeAndRiderStepAndWrapAtBothEnds()
    {
        // With three bikes and three riders, stepping back from 0 wraps to 2, forward from 2 wraps
        // to 0, and forward again gives 1.
        Do("PrevBike", "PrevRider");
        Assert.Equal(2, PlayerPrefs.GetInt("SelectedBike"));
        Assert.Equal(2, PlayerPrefs.GetInt("SelectedRider"));
        Do("NextBike", "NextRider");
        Assert.Equal(0, PlayerPrefs.GetInt("SelectedBike"));
        Assert.Equal(0, PlayerPrefs.GetInt("SelectedRider"));
        Do("NextBike", "NextRider");
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedBike"));
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedRider"));
    }

    [Fact]
    public void RaceShowsTheChosenBike()
    {
        // NextBike picks index 1, so in the race only the parts numbered 2 show.
        Do("NextBike", "load 3");
        foreach (var part in new[] { "BikeBody", "BikeFrontFolk", "BikeRearFolk", "BikeFrontWheel", "BikeRearWheel" })
            Assert.Equal(new[] { false, true, false }, Shown(Named(part + 1), Named(part + 2), Named(part + 3)));
    }

    [Fact]
    public void ControlsKeepExactlyOneModeOn()
    {
        // The two keys always hold opposite values, 1 and 0 and then 0 and 1.
        Do("ControlsOnAuto");
        Assert.Equal((1, 0), (PlayerPrefs.GetInt("AutoAccelerate"), PlayerPrefs.GetInt("Accelerate")));
        Do("ControlsOnButtons");
        Assert.Equal((0, 1), (PlayerPrefs.GetInt("AutoAccelerate"), PlayerPrefs.GetInt("Accelerate")));
    }

    [Fact]
    public void EachStartButtonLoadsTheRace()
    {
        PlayerPrefs.SetInt("CurrentMission", 4);
        // Continue keeps CurrentMission at 4, while NewGame sets both it and CurrLevelIndex back
        // to 0.
        Do("OnClickContinue");
        Assert.Equal((3, 4), (SceneManager.GetActiveScene().buildIndex, PlayerPrefs.GetInt("CurrentMission")));

        Do("load 0", "OnClickNewGame");
        Assert.Equal((3, 0, 0), (SceneManager.GetActiveScene().buildIndex, PlayerPrefs.GetInt("CurrentMission"), GlobalScripts.CurrLevelIndex));

        Do("load 0", "startScene");
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);

        // The mission start shows loading and schedules the race. After 9.9 seconds index 0 is
        // still active, and the extra 0.1 reaches 10 seconds. The frame that each command runs
        // then performs the pending load.
        Do("load 0", "OnLevelOk", "OnOK", "wait 9.9");
        Assert.Equal(new[] { true, false, false }, Shown(Menu.loading, Menu.MainMenuPanel, Menu.LevelSelection));
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Do("wait 0.1");
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void ResetSendsProgressBackToTheFirstMission()
    {
        PlayerPrefs.SetInt("CurrentMission", 5);
        // Loading index 0 first lets the menu read the saved mission 5 before OnReset runs.
        Do("load 0", "OnReset");
        Assert.Equal((0, 0), (PlayerPrefs.GetInt("CurrentMission"), GlobalScripts.CurrLevelIndex));
    }

    [Fact]
    public void ExitPanelOpensWithItsIconsAndQuitsOrCloses()
    {
        // Application.quitting is static, so the local counter is removed in finally and does not
        // outlive this test.
        var quits = 0;
        Action quit = () => quits++;
        Application.quitting += quit;
        try
        {
            Do("OnExit");
            // With the reset statics, opening shows FBnative and Rate but not fullscreenAdicon.
            Assert.Equal(new[] { true, true, true, false }, Shown(Menu.ExitPanel, Named("FBnative"), Named("Rate"), Named("fullscreenAdicon")));
            Do("OnClickNo");
            Assert.False(Menu.ExitPanel.activeSelf);

            // Escape opens the panel and asks for the exit interstitial, which the ad stub logs as
            // not served.
            Do("escape");
            Assert.True(Menu.ExitPanel.activeSelf);
            Assert.Equal(1, Count("(ads) show exit interstitial: no ad served"));
            Do("OnClickYes");
            Assert.Equal(1, quits);
        }
        finally
        {
            Application.quitting -= quit;
        }
    }

    [Fact]
    public void EscapeIsIgnoredDuringSelectionAndWhileTheExitPanelIsOpen()
    {
        // Escape during selection does nothing. On the main menu a second escape, while the panel
        // is open, requests no second ad.
        Do("OnOkay", "escape");
        Assert.False(Menu.ExitPanel.activeSelf);

        Do("MainMenu", "escape", "escape");
        Assert.True(Menu.ExitPanel.activeSelf);
        Assert.Equal(1, Count("(ads) show exit interstitial: no ad served"));
    }

    [Fact]
    public void ExitIconsFollowTheAdsAndTheRating()
    {
        var icons = Menu.ExitPanel.GetComponent<ExitAdiconManager>();
        // Opens and closes the exit panel and returns which icons showed while it was open.
        bool[] Open()
        {
            Do("OnExit");
            var shown = Shown(icons.FBnative, icons.Rate, icons.fullscreenAdicon);
            Do("OnClickNo");
            return shown;
        }

        // With the promotion images done and the game rated, only the full-screen icon shows. Once
        // the images are not done, only FBnative shows.
        FuLLInster_ImageSaver.instance = new FuLLInster_ImageSaver { is_firstAvailable = true, is_iterationdone = true };
        PlayerPrefs.SetInt("Rated", 1);
        Assert.Equal(new[] { false, false, true }, Open());

        FuLLInster_ImageSaver.instance.is_iterationdone = false;
        Assert.Equal(new[] { true, false, false }, Open());

        // With Ads_purchase set and Rate shown by hand beforehand, opening leaves Rate on and
        // FBnative still shows.
        Elnovexlocal.Ads_purchase = true;
        icons.Rate.SetActive(true);
        Assert.Equal(new[] { true, true, false }, Open());
    }

    [Fact]
    public void PrivacyPanelSwapsWithTheMainButtons()
    {
        var buttons = new[] { Menu.RateBtn, Menu.Morebtn, Menu.PrivacyBtn, Menu.ExitBtn, Menu.Playbtn };
        // OnClickPrivacy hides all five main buttons, and OnClickCross shows them all again.
        Do("OnClickPrivacy");
        Assert.True(Menu.PrivacySubPanel.activeSelf);
        Assert.DoesNotContain(true, Shown(buttons));
        Do("OnClickCross");
        Assert.False(Menu.PrivacySubPanel.activeSelf);
        Assert.DoesNotContain(false, Shown(buttons));
    }

    [Fact]
    public void PromotionCrossAppearsTwoSecondsLater()
    {
        // The cross is due 2 seconds after Promotion, so it is hidden at 1.9 and shown once
        // another 0.1 passes.
        Do("Promotion", "wait 1.9");
        Assert.False(Menu.prmotionPanelCross.activeSelf);
        Do("wait 0.1");
        Assert.True(Menu.prmotionPanelCross.activeSelf);
    }

    [Fact]
    public void MoreAppsAsksTheStoreForThePublishersPage()
    {
        Do("OnMoreButtonClicked");
        Assert.Equal(1, Count("(store) the publisher's page is asked for"));
    }

    [Fact]
    public void UnpaidPurchasesUnlockNothing()
    {
        // Unpaid, only the first bike stays unlocked and both unlock buttons stay shown.
        Do("PurchaseBikes", "UnlockMissions", "UnlockAll");
        Assert.Equal(new[] { true, false, false }, Menu.SelectionPanel.GetComponent<BikeRotate>().bikes.Select(b => b.unlocked));
        Assert.Equal(new[] { true, true }, Shown(Menu.unlckbikesBtn, Menu.unlocklvelBtn));

        // UnlockEveryThing sets both upsell keys, yet MissionLock2 stays shown. Five not-paid
        // store lines are logged over the four commands.
        Do("UnlockEveryThing");
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("checkbike"), PlayerPrefs.GetInt("checklevel")));
        Assert.True(Named("MissionLock2").activeSelf);
        Assert.Equal(5, Count("(store) unlock all bikes: not paid") + Count("(store) unlock all missions: not paid") + Count("(store) unlock everything: not paid"));
    }

    [Fact]
    public void PaidPurchasesUnlockAndStayUnlockedOnTheNextLoad()
    {
        // The unlocks are checked right after buying and again after a reload, so they must come
        // back from saved prefs such as OwnedLevels.
        InApp_Manager.PurchasesGoThrough = true;
        Do("UnlockAll");
        for (var load = 0; load < 2; load++)
        {
            var levels = Menu.LevelSelection.GetComponent<LevelSelection_Bike591>();
            Assert.All(Menu.SelectionPanel.GetComponent<BikeRotate>().bikes, bike => Assert.True(bike.unlocked));
            Assert.All(levels.Missions.Concat(levels.Levels), g => Assert.True(g.GetComponent<Button>().interactable));
            Assert.DoesNotContain(true, Shown(levels.MissionLocks.Concat(levels.LevelLocks).ToArray()));
            Assert.Equal(new[] { false, false }, Shown(Menu.unlckbikesBtn, Menu.unlocklvelBtn));
            Assert.Equal(1, PlayerPrefs.GetInt("OwnedLevels"));
            Do("load 0");
        }
    }

    [Fact]
    public void FirstMenuLoadSetsUpTheAdsAndLaterLoadsShowTheSelectionAd()
    {
        // Each ad setup request is logged exactly once by the first menu load.
        foreach (var request in new[] { "banner set up at BottomCenter", "load gameplay-end interstitial", "load exit interstitial", "load selection interstitial", "initialize rewarded video", "request rewarded video" })
            Assert.Equal(1, Count("(ads) " + request));
        Assert.Single(AdsMainManagerController.crossbtn.GetInvocationList());

        // A second load hides the banner and shows the selection interstitial instead of setting
        // the banner up again, and it keeps crossbtn at a single handler.
        Do("load 0");
        Assert.Equal(1, Count("(ads) hide banner"));
        Assert.Equal(1, Count("(ads) show selection interstitial: no ad served"));
        Assert.Equal(1, Count("(ads) banner set up at BottomCenter"));
        Assert.Single(AdsMainManagerController.crossbtn.GetInvocationList());

        // Loading the race leaves crossbtn with no handlers at all.
        Do("load 3");
        Assert.Null(AdsMainManagerController.crossbtn);
    }
}
