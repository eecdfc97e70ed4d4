/*
 * Runs the menu scenes on the console in place of the engine. Main loads saved prefs from a file,
 * ties Application.quitting to the end of the read loop, and opens build index 0 through Open.
 * Each later line goes to Command. Command snapshots Screen, performs one action through
 * EngineLoop or SceneManager, runs a frame, and then prints only the entries that are new or
 * changed. Open must run before any command, because it registers Scenes.Build as the way each
 * build index is made.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The console start: plays the engine's part. It opens the menu, then takes one command a line (a
/// handler's name is clicked; escape, wait N, load N), runs a frame and prints what changed.
/// </summary>
public static class Start
{
    /// <summary>
    /// Only Main sets this. While it is null, as when Open is called without Main, Screen lists no
    /// prefs.
    /// </summary>
    static string prefsFile;

    public static void Main()
    {
        prefsFile = "playerprefs.txt";
        PlayerPrefs.Load(prefsFile);
        var quit = false;
        // The loop checks this flag before reading each line, so a quit that a command triggers
        // stops input after that command.
        Application.quitting += () => quit = true;
        Open();
        while (!quit && Console.ReadLine() is string line) Command(line);
    }

    public static void Open()
    {
        EngineLoop.BuildScene = Scenes.Build;
        // LoadScene only marks the index as pending, so the scene is built by the frame that
        // Command runs afterwards.
        Command("load 0");
    }

    public static void Command(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        var before = Screen();
        switch (words[0])
        {
            case "escape": EngineLoop.Press(KeyCode.Escape); break;
            case "wait": EngineLoop.Wait(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
            case "load": SceneManager.LoadScene(int.Parse(words[1])); break;
            default:
                // Any other word is taken as a handler name. For example, "OnPlayButtonClicked"
                // runs that public method on each active script that has it. The message prints
                // only when no script has the method.
                if (!EngineLoop.Click(words[0])) Console.WriteLine("no button calls " + words[0]);
                break;
        }
        EngineLoop.Frame();
        // Keys that are missing from the snapshot, or that hold a different value, are printed.
        // Keys that vanished, such as the objects of an unloaded scene, print nothing.
        foreach (var shown in Screen().Where(p => !before.TryGetValue(p.Key, out var was) || was != p.Value))
            Console.WriteLine("  " + shown.Key + ": " + shown.Value);
    }

    /// <summary>What the screen shows: the scene, its objects and their parts, and the saved prefs.</summary>
    static Dictionary<string, string> Screen()
    {
        // The scene entry holds the active build index, so a load shows as a change of this one
        // key.
        var screen = new Dictionary<string, string> { ["scene"] = SceneManager.GetActiveScene().buildIndex.ToString() };
        foreach (var g in SceneManager.GetActiveScene().GetRootGameObjects())
        {
            screen[g.name] = g.activeSelf ? "shown" : "hidden";
            // Keys join the object's name and the part, so the Score object's Text appears as
            // "Score text".
            if (g.GetComponent<Text>() is Text text) screen[g.name + " text"] = text.text;
            if (g.GetComponent<AudioSource>() is AudioSource sound) screen[g.name + " sound"] = sound.enabled ? "on" : "off";
            if (g.GetComponent<Camera>() is Camera cam) screen[g.name + " view"] = $"field of view {cam.fieldOfView}, at {g.transform.position.x} {g.transform.position.y} {g.transform.position.z}";
            if (g.GetComponent<Button>() is Button button) screen[g.name + " button"] = (button.enabled ? "enabled" : "disabled") + (button.interactable ? ", interactable" : ", locked");
            // Each turntable model adds its own "unlocked" key, named after the model rather than
            // after the panel that holds the turntable.
            if (g.GetComponent<BikeRotate>() is BikeRotate turntable)
                foreach (var bike in turntable.bikes) screen[bike.model.name + " unlocked"] = bike.unlocked.ToString();
        }
        // The file holds tab-separated type, key and value, as PlayerPrefs writes it, so pref[1]
        // is the key and pref[2] the value. Ints and floats share one prefix.
        if (prefsFile != null && File.Exists(prefsFile))
            foreach (var pref in File.ReadAllLines(prefsFile).Select(l => l.Split('\t'))) screen["PlayerPrefs " + pref[1]] = pref[2];
        return screen;
    }
}
