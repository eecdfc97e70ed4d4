/*
 * Runs the main menu scene of a bike game. Button callbacks show and hide the menu, bike
 * selection, level selection, exit and privacy panels, and settings and progress are saved in
 * PlayerPrefs. Awake adds any claimed bonus to the saved score; Start then restores sound from
 * static flags and reapplies unlock-all purchases to the bike and level selectors. Update checks
 * the "checkbike" and "checklevel" keys every frame, so the unlock buttons hide as soon as either
 * key is written. Several buttons load build scene 3 to start play, and the static flags keep
 * their values when this menu is loaded again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using System;

/// <summary>
/// An attribute with no members whose constructor ignores the type it is given, so applying it only
/// marks a method.
/// </summary>
public sealed class MonoPInvokeCallbackAttribute : System.Attribute
{
    public MonoPInvokeCallbackAttribute(Type type) { }
}

public class MainScene_Bike591 : MonoBehaviour 
{

    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened menu.
    /// </summary>
    public static MainScene_Bike591 instance = null;
    /// <summary>
    /// Static, so the values outlast a scene reload; Start reads them to restore sound and reapply
    /// unlocks. If neither sound flag is true, Start leaves both AudioSources as the scene has
    /// them.
    /// </summary>
    public static bool soundOff, soundOn, UnlockAllBikes, UnlockAllLevels;
    public GameObject loading,mainBiker, PlayPanel, ExitPanel, MainMenuPanel, LevelSelection,SelectionPanel, PrivacySubPanel;
    public Button ContinueBtn;
    public GameObject Playbtn, RateBtn, Morebtn, ExitBtn, PrivacyBtn ;
    public GameObject[] Bikes ,Rider;
    public Text Score;
    public bool missionUnlock;
    /// <summary>
    /// Count the calls to OnOkay and OnLevelOk in this scene; the unlock offer panels open on
    /// certain counts.
    /// </summary>
    public int checkBikes, checkLevels;
    /// <summary>
    /// Starts at 0 each time the scene loads, so Awake always stores 100 as ClaimedBonus.
    /// </summary>
    int Bonus;
    public bool checkBike, checkLevel;
    public GameObject UnlockBickPanel;
    public GameObject UnlockLevelPanel, prmotionPanel, prmotionPanelCross;
    public GameObject unlckbikesBtn,unlocklvelBtn;
    public GameObject mainSound;
    public GameObject cam, testpoint,rateButton,rewardPanel,rewardPanelCanvas;

    public static bool adsalternative = false;

	/// <summary>
	/// Refreshes the score label from the saved "Score" value and logs it.
	/// </summary>
	public void shocoin()
	{
		Debug.Log ("SCORE:" + PlayerPrefs.GetInt ("Score"));

		Score.text = PlayerPrefs.GetInt("Score").ToString();
	}

    public void Awake ()
    {
        // The bonus is added to Score only while Elnovexlocal.claim is true, and the flag is then
        // cleared so a reload does not add it again. For example, Score 250 with claim true
        // becomes 350.
        if (PlayerPrefs.GetInt("Claimed") == 1)
        {
            Bonus += 100;
            PlayerPrefs.SetInt("ClaimedBonus", Bonus);
            if (Elnovexlocal.claim)
            {
                PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("ClaimedBonus") + PlayerPrefs.GetInt("Score")  );
            }
            Elnovexlocal.claim = false;
        }
        // Runs after the bonus is added, so the label shows the new total.
        Score.text = PlayerPrefs.GetInt("Score").ToString();
        instance = this;
        // Uses mission 0 when no mission has been saved.
        GlobalScripts.CurrLevelIndex = PlayerPrefs.GetInt("CurrentMission", 0);
    }

    public void Update(){

		// Checked every frame, so an unlock written by any method hides its button on the next
		// frame.
		if (PlayerPrefs.GetInt ("checkbike") == 1) {
			unlckbikesBtn.SetActive (false);
		} else {
			unlckbikesBtn.SetActive (true);
		}
		if (PlayerPrefs.GetInt ("checklevel") == 1) {
			unlocklvelBtn.SetActive (false);
		} else {
			unlocklvelBtn.SetActive (true);
		}
        // Escape opens the exit panel only while MainMenuIndex is 1 (Start and MainMenu set it,
        // OnOkay clears it) and only if the panel is not already open, so the exit ad is not shown
        // again on repeated presses.
        if (Input.GetKeyDown(KeyCode.Escape) && !ExitPanel.activeInHierarchy)
        {
            if(PlayerPrefs.GetInt("MainMenuIndex") == 1)
            {
                ExitPanel.SetActive(true);
                MoPubAds.showAd(MoPubAds._interstitialOnExit);
            }
        }
    }

    public void Start()
    {
        // Marks the main menu as the current view for the Escape handling in Update.
        PlayerPrefs.SetInt("MainMenuIndex", 1);
        PlayerPrefs.SetFloat("CheckPoint", 0);//For crash checkpoint "0" indicates no checkpoint
        PlayerPrefs.SetInt("videoRestart", 0); //0 is default (no video ads plays during restart)
        // When GameManager_591.lvlOpen is set, level selection opens directly instead of the main
        // menu.
        if (GameManager_591.lvlOpen)
        {
            mainBiker.SetActive(false);
            MainMenuPanel.SetActive(false);
            LevelSelection.SetActive(true);
        }
        // Only the Button component is disabled, so the rate button stays visible but stops
        // responding.
        if(PlayerPrefs.GetInt("Rated") == 1)
        {
            rateButton.GetComponent<Button>().enabled = false;
        }
        // SoundOn and SoundOff set these flags as an opposite pair, so at most one branch runs.
        if(soundOn)
        {
         
            mainSound.GetComponent<AudioSource>().enabled = true;
            GameObject.Find("ButtonClickSound").GetComponent<AudioSource>().enabled = true;
        }
        if (soundOff)
        {
         mainSound.GetComponent<AudioSource> ().enabled = false;
            GameObject.Find("ButtonClickSound").GetComponent<AudioSource>().enabled = false;
        }
        missionUnlock = false;
        // Bike models stay hidden until a selection screen turns them on.
        for (int i = 0; i < Bikes.Length; i++)
        {
            Bikes[i].SetActive(false);
        }
        // Reapplies a bike unlock set earlier in the session, in the same way as UnlockBikes.
        // Writing "checkbike" lets Update hide the unlock button.
        if (UnlockAllBikes)
        {
            UnlockAllBikes = true;
            PlayerPrefs.SetInt ("checkbike", 1);
            GameObject.Find("ButtonClickSound").GetComponent<AudioSource>().Play();
            for (int k = 0; k < SelectionPanel.GetComponent<BikeRotate>().bikes.Length; k++)
            {
                SelectionPanel.GetComponent<BikeRotate>().bikes[k].unlocked = true;
                PlayerPrefs.GetInt("Owned" + SelectionPanel.GetComponent<BikeRotate>().bikes[k], 1);
            }
        }
        // Reapplies a level unlock in the same way as UnlockEveryMission: every mission and level
        // button becomes clickable and every lock overlay is hidden.
        if(UnlockAllLevels)
        {
            UnlockAllLevels = true;
            PlayerPrefs.SetInt ("checklevel", 1);
			unlocklvelBtn.SetActive(false);
            GameObject.Find("ButtonClickSound").GetComponent<AudioSource>().Play();
            missionUnlock = true;
            for (int i = 0; i < LevelSelection.GetComponent<LevelSelection_Bike591>().Missions.Length; i++)
            {
                LevelSelection.GetComponent<LevelSelection_Bike591>().Missions[i].GetComponent<Button>().interactable = true;
            }
            for (int i = 0; i < LevelSelection.GetComponent<LevelSelection_Bike591>().MissionLocks.Length; i++)
            {
                LevelSelection.GetComponent<LevelSelection_Bike591>().MissionLocks[i].SetActive(false);
            }

            for (int i = 0; i < LevelSelection.GetComponent<LevelSelection_Bike591>().Levels.Length; i++)
            {
                LevelSelection.GetComponent<LevelSelection_Bike591>().Levels[i].GetComponent<Button>().interactable = true;
            }
            for (int i = 0; i < LevelSelection.GetComponent<LevelSelection_Bike591>().LevelLocks.Length; i++)
            {
                LevelSelection.GetComponent<LevelSelection_Bike591>().LevelLocks[i].SetActive(false);
            }

            PlayerPrefs.SetInt ("OwnedLevels", 1);
        }
    }

    public void Promotion()
    {
        // The close cross appears 2 seconds after the promotion opens, not at once.
        Invoke("ClosePromotionPanel", 2f);
    }

    public void ClosePromotionPanel()
    {
        prmotionPanelCross.SetActive(true);
    }
    /// <summary>
    /// ControlsOnButtons and ControlsOnAuto write the two keys as opposites, so only one control
    /// mode is on at a time.
    /// </summary>
    public void ControlsOnButtons()
    {
        PlayerPrefs.SetInt("Accelerate", 1);
        PlayerPrefs.SetInt("AutoAccelerate", 0);
    }

    public void ControlsOnAuto()
    {
        PlayerPrefs.SetInt("AutoAccelerate", 1);
        PlayerPrefs.SetInt("Accelerate", 0);
    }

    /// <summary>
    /// Turns off both the music and the button-click AudioSource, and records the choice in the
    /// static flags for the next Start.
    /// </summary>
    public void SoundOff()
    {

	    soundOff = true;
	    soundOn = false;
	    mainSound.GetComponent<AudioSource> ().enabled = false;
        GameObject.Find("ButtonClickSound").GetComponent<AudioSource>().enabled = false;




    }

    public void SoundOn()
    {

         soundOn = true;
	    soundOff = false;
	     mainSound.GetComponent<AudioSource> ().enabled = true;
        GameObject.Find("ButtonClickSound").GetComponent<AudioSource>().enabled = true;

	    


    }

    public void OnStore()
    {
        PlayPanel.SetActive(true);
        GameObject.Find("ButtonClickSound").GetComponent<AudioSource>().Play();
    }


    public void OnMainFromStore()
    {
        PlayPanel.SetActive(false);
        GameObject.Find("ButtonClickSound").GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Returns to the main menu view: the camera moves to testpoint at a field of view of 60, and
    /// the selector is reset to the first bike and respawned, so the next selection visit starts at
    /// bike 0.
    /// </summary>
    public void MainMenu()
    {
        PlayerPrefs.SetInt("MainMenuIndex", 1);
        cam.transform.position = testpoint.transform.position;
        SelectionPanel.GetComponent<BikeRotate>().currentBike = 0;
        SelectionPanel.GetComponent<BikeRotate>().carIndex = 0;
        SelectionPanel.GetComponent<BikeRotate>().SpawnCar();
        cam.GetComponent<Camera>().fieldOfView = 60;
        MainMenuPanel.SetActive(true);
        SelectionPanel.SetActive(false);
        for (int i = 0; i < Bikes.Length; i++)
        {
            Bikes[i].SetActive(false);
        }
        GameObject.Find("ButtonClickSound").GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Goes from level selection back to bike selection; 55 is the field of view used for the
    /// selection view.
    /// </summary>
    public void OnBackToMain()
    {
        cam.GetComponent<Camera>().fieldOfView = 55;
        SelectionPanel.SetActive(true);
        for (int i = 0; i < Bikes.Length; i++)
        {
            Bikes[i].SetActive(true);
        }
        LevelSelection.SetActive(false);
        GameObject.Find("ButtonClickSound").GetComponent<AudioSource>().Play();
    }

    public void OnOkay()
    {
        // Leaving the main menu clears MainMenuIndex, so Escape no longer opens the exit panel.
        PlayerPrefs.SetInt("MainMenuIndex", 0);
        if (PlayerPrefs.GetInt ("checkbike") != 1) {
            // checkBikes is tested before it is incremented, so from a start of 0 the offer
            // appears on the 2nd, 4th and 7th call, and only while bikes are still locked.
            if (checkBikes == 1 || checkBikes == 3 || checkBikes == 6) {
                UnlockBickPanel.SetActive (true);
            }
        }
        SelectionPanel.GetComponent<BikeRotate>().currentBike = 0;
        SelectionPanel.GetComponent<BikeRotate>().carIndex = 0;
        SelectionPanel.GetComponent<BikeRotate>().SpawnCar();
        for (int i = 0; i < Bikes.Length; i++)
        {
            Bikes[i].SetActive(true);
        }
        MainMenuPanel.SetActive(false);
        SelectionPanel.SetActive(true);
        cam.GetComponent<Camera>().fieldOfView = 55;
        PlayPanel.SetActive(false);
        checkBikes++;
        GameObject.Find("ButtonClickSound").GetComponent<AudioSource>().Play();
    }

    public void OnLevelOk()
    {
        if (PlayerPrefs.GetInt ("checklevel") != 1) {
            // Likewise, from 0 the level offer appears on the 3rd, 5th and 7th call.
            if (checkLevels == 2 || checkLevels == 4 || checkLevels == 6) {
                UnlockLevelPanel.SetActive (true);
            }
        }
        for (int i = 0; i < Bikes.Length; i++)
        {
            Bikes[i].SetActive(false);
        }
        cam.GetComponent<Camera>().fieldOfView = 60;
        SelectionPanel.SetActive(false);
        LevelSelection.SetActive(true);
        checkLevels++;
        GameObject.Find("ButtonClickSound").GetComponent<AudioSource>().Play();
    }

    public void OnPlayButtonClicked()
    {
        for (int i = 0; i < Bikes.Length; i++)
        {
            Bikes[i].SetActive(false);
        }
        PlayPanel.SetActive(true);
        MainMenuPanel.SetActive(false);
        GameObject.Find("ButtonClickSound").GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Cycles the saved rider index and wraps past the end; with 3 riders, 2 goes to 0.
    /// </summary>
    public void NextRider()
    {
        int tempVal = PlayerPrefs.GetInt("SelectedRider", 0);
        tempVal++;
        if (tempVal >= Rider.Length)
        {
            tempVal = 0;
        }
        PlayerPrefs.SetInt("SelectedRider", tempVal);
    }

    /// <summary>
    /// Wraps below zero to the last rider; with 3 riders, 0 goes to 2.
    /// </summary>
    public void PrevRider()
    {
        int tempVal = PlayerPrefs.GetInt("SelectedRider", 0);
        tempVal--;
        if (tempVal < 0)
        {
            tempVal = Rider.Length - 1;
        }
        PlayerPrefs.SetInt("SelectedRider", tempVal);
    }

    /// <summary>
    /// Same cycling as the rider methods, bounded by the Bikes array length.
    /// </summary>
    public void NextBike()
    {
        int tempVal = PlayerPrefs.GetInt("SelectedBike", 0);
        tempVal++;
        if (tempVal >= Bikes.Length)
        {
            tempVal = 0;
        }
        PlayerPrefs.SetInt("SelectedBike", tempVal);
    }


    public void PrevBike()
    {
        int tempVal = PlayerPrefs.GetInt("SelectedBike", 0);
        tempVal--;
        if (tempVal < 0)
        {
            tempVal = Bikes.Length - 1;
        }
        PlayerPrefs.SetInt("SelectedBike", tempVal);
    }



    public void OnMoreButtonClicked()
    {
        GameObject.Find("ButtonClickSound").GetComponent<AudioSource>().Play();
        AGameUtils.moreAppsLink();
    }


    /// <summary>
    /// Loads the scene at build index 3, the same scene the play buttons load.
    /// </summary>
    public void startScene()
    {
        SceneManager.LoadScene(3);
    }

    public void OnClickYes()
    {
        GameObject.Find("ButtonClickSound").GetComponent<AudioSource>().Play();
        Application.Quit();
    }

    public void OnExit()
    {
        ExitPanel.SetActive(true);
        GameObject.Find("ButtonClickSound").GetComponent<AudioSource>().Play();
    }

    public void OnClickNo()
    {
        
        GameObject.Find("ButtonClickSound").GetComponent<AudioSource>().Play();
        ExitPanel.SetActive(false);
    }

    /// <summary>
    /// Keeps the saved CurrentMission, so play resumes at the mission that Awake read.
    /// </summary>
    public void OnClickContinue()
    {
        // The loading panel is optional; Unity's GameObject truth check skips it when it is
        // unassigned.
        if (loading)
        {
            loading.SetActive(true);
        }

        GameObject.Find("ButtonClickSound").GetComponent<AudioSource>().Play();
        SceneManager.LoadScene(3);
    }

    public void OnClickNewGame()
    {
        if (loading)
        {
            loading.SetActive(true);
        }
        // Both the saved key and the static index are reset, so the next scene starts at mission 0
        // whichever one it reads.
        PlayerPrefs.SetInt("CurrentMission", 0);
        GlobalScripts.CurrLevelIndex = 0;
        GameObject.Find("ButtonClickSound").GetComponent<AudioSource>().Play();
        SceneManager.LoadScene(3);
      
    }

    /// <summary>
    /// Hides the main menu buttons while the privacy panel is open; OnClickCross shows them again
    /// in the same set.
    /// </summary>
    public void OnClickPrivacy()
    {
        
        GameObject.Find("ButtonClickSound").GetComponent<AudioSource>().Play();
        PrivacySubPanel.SetActive (true);
        RateBtn.SetActive (false);
        Morebtn.SetActive (false);
        PrivacyBtn.SetActive (false);
        ExitBtn.SetActive (false);
        Playbtn.SetActive (false);
    }

    public void OnClickCross()
    {
        GameObject.Find("ButtonClickSound").GetComponent<AudioSource>().Play();
        PrivacySubPanel.SetActive (false);
        RateBtn.SetActive (true);
        Morebtn.SetActive (true);
        PrivacyBtn.SetActive (true);
        ExitBtn.SetActive (true);
        Playbtn.SetActive (true);

    }

    /// <summary>
    /// Resets mission progress in the same way as OnClickNewGame, but without loading a scene.
    /// </summary>
    public void OnReset()
    {
        PlayerPrefs.SetInt("CurrentMission", 0);
        GlobalScripts.CurrLevelIndex = 0;
        GameObject.Find("ButtonClickSound").GetComponent<AudioSource>().Play();
    }

    public void OnOK()
    {
        GameObject.Find("ButtonClickSound").GetComponent<AudioSource>().Play();       
        if (loading)
        {
            loading.SetActive(true);
        }
        MainMenuPanel.SetActive(false);
        LevelSelection.SetActive(false);
        GameObject.Find("ButtonClickSound").GetComponent<AudioSource>().Play();
        // The scene loads 10 seconds later through Invoke, and the loading panel is shown while it
        // waits. The string must match the name of LoadTheScene.
        Invoke("LoadTheScene", 10);
    }

    /// <summary>
    /// Only starts the purchase through InApp_Manager.instance and unlocks nothing itself.
    /// </summary>
    public void PurchaseBikes()
    {
        InApp_Manager.instance.Buy_unlockall_Bikes();
    }

    /// <summary>
    /// Sets the static flag so Start reapplies the unlock after a reload, and marks every
    /// BikeRotate entry unlocked.
    /// </summary>
    public void UnlockBikes()
    {
        
        UnlockAllBikes = true;
        PlayerPrefs.SetInt("checkbike", 1);
        GameObject.Find("ButtonClickSound").GetComponent<AudioSource>().Play();
        for (int i = 0; i < SelectionPanel.GetComponent<BikeRotate>().bikes.Length; i++)
        {
            SelectionPanel.GetComponent<BikeRotate>().bikes[i].unlocked = true;
            PlayerPrefs.GetInt("Owned" + SelectionPanel.GetComponent<BikeRotate>().bikes[i], 1);
        }
        
    }

    public void UnlockAll()
    {
        InApp_Manager.instance.Buy_unlockall_ALL();
    }
    /// <summary>
    /// Writes both unlock keys before starting the mission and bike purchases, so Update hides both
    /// unlock buttons on the next frame.
    /// </summary>
    public void UnlockEveryThing()
    {
        
        PlayerPrefs.SetInt ("checkbike", 1);
        PlayerPrefs.SetInt ("checklevel", 1);
        GameObject.Find("ButtonClickSound").GetComponent<AudioSource>().Play();
        UnlockMissions ();
        PurchaseBikes ();
    }

    public void UnlockMissions()
    {
        InApp_Manager.instance.Buy_unlockall_Missions();
    }

    /// <summary>
    /// Makes every mission and level button clickable and hides all their lock overlays. The static
    /// flag and the "checklevel" and "OwnedLevels" keys record the unlock.
    /// </summary>
    public void UnlockEveryMission()
    {


        UnlockAllLevels = true;
        PlayerPrefs.SetInt ("checklevel", 1);
        GameObject.Find("ButtonClickSound").GetComponent<AudioSource>().Play();
        missionUnlock = true;
        for (int i = 0; i < LevelSelection.GetComponent<LevelSelection_Bike591>().Missions.Length; i++)
        {
            LevelSelection.GetComponent<LevelSelection_Bike591>().Missions[i].GetComponent<Button>().interactable = true;
        }
        for (int i = 0; i < LevelSelection.GetComponent<LevelSelection_Bike591>().MissionLocks.Length; i++)
        {
            LevelSelection.GetComponent<LevelSelection_Bike591>().MissionLocks[i].SetActive(false);
        }

        for (int i = 0; i < LevelSelection.GetComponent<LevelSelection_Bike591>().Levels.Length; i++)
        {
            LevelSelection.GetComponent<LevelSelection_Bike591>().Levels[i].GetComponent<Button>().interactable = true;
        }
        for (int i = 0; i < LevelSelection.GetComponent<LevelSelection_Bike591>().LevelLocks.Length; i++)
        {
            LevelSelection.GetComponent<LevelSelection_Bike591>().LevelLocks[i].SetActive(false);
        }
        PlayerPrefs.SetInt ("OwnedLevels", 1);


    }

    /// <summary>
    /// Called only by name through Invoke in OnOK, so renaming it breaks that delayed load.
    /// </summary>
    private void LoadTheScene()
    {
        SceneManager.LoadScene(3);
    }

}
