/*
 * Builds the objects of a scene when EngineLoop asks for a build index. Index 3 gives the race,
 * and any other index gives the menu. Every object made through Create joins the scene being built
 * through the GameObject constructor. The menu's public fields are filled by name through
 * reflection, so each string in the lists must match a public field of MainScene_Bike591. Objects
 * start shown or hidden before any script receives Awake or Start, because the loader enables
 * scripts only after the build returns.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scenes from the real classes, as the Unity scenes would: the race at build
/// index 3, and the menu for any other index. Objects start as the menu shows them.
/// </summary>
public static class Scenes
{
    public static void Build(int index)
    {
        if (index == 3) Race();
        else Menu();
    }

    static GameObject Create(string name, bool shown)
    {
        var g = new GameObject(name);
        // This runs no script messages, because the object is not yet in EngineLoop.scene. The
        // loader enables the shown objects once building ends.
        g.SetActive(shown);
        return g;
    }

    /// <summary>
    /// Names are numbered from 1, so Objects("Bike", false) gives Bike1, Bike2 and Bike3, all
    /// hidden.
    /// </summary>
    static GameObject[] Objects(string name, bool shown) => Enumerable.Range(1, 3).Select(i => Create(name + i, shown)).ToArray();

    /// <summary>A Button each, all but the first locked.</summary>
    static GameObject[] Locked(string name, out GameObject[] locks)
    {
        // The test i > 1 leaves Lock1 hidden and Lock2 and Lock3 shown, which matches the buttons
        // below, where only index 0 is interactable.
        locks = Enumerable.Range(1, 3).Select(i => Create(name + "Lock" + i, i > 1)).ToArray();
        var buttons = Objects(name, true);
        for (int i = 0; i < buttons.Length; i++) buttons[i].AddComponent<Button>().interactable = i == 0;
        return buttons;
    }

    static void Menu()
    {
        var menu = Create("Menu", true).AddComponent<MainScene_Bike591>();
        // These are the hidden panels. GetField(name) searches only public members, so each name
        // must be a public field of the menu script.
        foreach (var panel in "loading PlayPanel ExitPanel LevelSelection SelectionPanel PrivacySubPanel UnlockBickPanel UnlockLevelPanel prmotionPanelCross".Split(' '))
            typeof(MainScene_Bike591).GetField(panel).SetValue(menu, Create(panel, false));
        // These objects start shown. rateButton, cam, testpoint and mainSound get their parts
        // below, once the fields are set.
        foreach (var shown in "mainBiker MainMenuPanel Playbtn RateBtn Morebtn ExitBtn PrivacyBtn unlckbikesBtn unlocklvelBtn rateButton cam testpoint mainSound".Split(' '))
            typeof(MainScene_Bike591).GetField(shown).SetValue(menu, Create(shown, true));
        menu.rateButton.AddComponent<Button>();
        menu.cam.AddComponent<Camera>();
        menu.testpoint.transform.position = new Vector3(0, 2, -8);
        menu.mainSound.AddComponent<AudioSource>();
        // No field holds this click sound, so it is reached by its name as a root object.
        Create("ButtonClickSound", true).AddComponent<AudioSource>();
        menu.Score = Create("Score", true).AddComponent<Text>();
        menu.Bikes = Objects("Bike", false);
        menu.Rider = Objects("Rider", false);

        var turntable = menu.SelectionPanel.AddComponent<BikeRotate>();
        // The Select index makes only model 0 start unlocked.
        turntable.bikes = Objects("BikeModel", false).Select((model, i) => new BikeRotate.Bike { model = model, unlocked = i == 0 }).ToArray();

        var levels = menu.LevelSelection.AddComponent<LevelSelection_Bike591>();
        // The out argument writes the lock objects straight into the panel's field, while the
        // buttons are returned into the other field.
        levels.Missions = Locked("Mission", out levels.MissionLocks);
        levels.Levels = Locked("Level", out levels.LevelLocks);

        var exitIcons = menu.ExitPanel.AddComponent<ExitAdiconManager>();
        exitIcons.FBnative = Create("FBnative", false);
        exitIcons.Rate = Create("Rate", false);
        exitIcons.fullscreenAdicon = Create("fullscreenAdicon", false);

        Create("MainMenuPrefab", true).AddComponent<MainMenuPrefab>();
    }

    static void Race()
    {
        // The race holds only the five parts of each of three bikes, and all of them start hidden.
        Create("Race", true).AddComponent<BikeSelection>().bikes = Enumerable.Range(1, 3).Select(i => new BikeSelection.BikeSelect
        {
            BikeBody = Create("BikeBody" + i, false),
            BikeFrontFolk = Create("BikeFrontFolk" + i, false),
            BikeRearFolk = Create("BikeRearFolk" + i, false),
            BikeFrontWheel = Create("BikeFrontWheel" + i, false),
            BikeRearWheel = Create("BikeRearWheel" + i, false),
        }).ToArray();
    }
}
