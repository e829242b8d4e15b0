/*
 * Switches the game's full-screen UI panels and the overlays drawn over them, and bootstraps the
 * main scene. Start counts app launches in PlayerPrefs and runs a coroutine that loads scene 1
 * additively, waits three seconds, then asks WndCtrl to hide its loading overlay and open the
 * start window. SetScreen shows one exclusive screen at a time and remembers the one before it for
 * GoBackPrevious. AddOverlayScreen turns on named overlays and records their names for
 * IsOverlayVisible. Both methods set the stats bar and bottom ad and the screen-orientation lock
 * from the name they are given.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NGUI_ScreenManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the most recently awakened manager is the one other code reaches.
    /// </summary>
    public static NGUI_ScreenManager Instance;
	public GameObject Ingame;
	public GameObject MainMenu;
	public GameObject LevelSelection;
	public GameObject GamemodeSelection;
    public GameObject PlaneSelection;
	public GameObject Brief;
    public GameObject StolenGame;
	public GameObject Preclose;
	public GameObject IngamePause;
	public GameObject Loading;
    public GameObject ControlSelect;
    public GameObject HUD;
    public GameObject HUD_Cockpit;
    public GameObject LevelComplete;
    public GameObject LevelFailed;
    public GameObject Map;
    public GameObject LoadingAdvert;
    public GameObject LoadingIntro;
    
    public GameObject StatsBar;
    public GameObject BottomAd;

	/// <summary>
	/// Null when the last SetScreen name matched no screen.
	/// </summary>
	GameObject CurrentScreen;
	
	/// <summary>
	/// Changes only when a different name is set, so after MainMenu, LevelSelection, LevelSelection
	/// it still holds MainMenu.
	/// </summary>
	string PreviousScreen = string.Empty;
	string CurrentScreenName = string.Empty;
	
	void Awake ()
	{
		Instance = this;
		// Stops the device display from sleeping, and resets time scale in case a paused state was
		// left behind.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Time.timeScale = 1;
	}

    public bool IsNowBrief()
    {
        if (CurrentScreen == Brief) return true;
        return false;
    }

	public bool IsNowMainMenu() 
	{
		if(CurrentScreen == MainMenu) return true;
		return false;
	}

    public bool IsNowLevelSelection()
    {
        if (CurrentScreen == LevelSelection) return true;
        return false;
    }

    // Use this for initialization
    void Start ()
    {
        Debug.Log("NGUI_ScreenManager : Start");
        
		Time.timeScale = 1;

        // Launch counter kept in PlayerPrefs; on a first run the default 0 is read and 1 is
        // stored.
        int NumLoadsInt = PlayerPrefs.GetInt("numLoads", 0);
        PlayerPrefs.SetInt("numLoads", NumLoadsInt + 1);

        LoadingAdvert.SetActive(false);
        StartCoroutine(LoadMainGame());

        AdMob_Manager.Instance.LoadInterstitial(false);
    }

    IEnumerator LoadMainGame()
    {
        Debug.Log("NGUI_ScreenManager LoadMainGame...");
        if (WndCtrl.Instance)
        {
            WndCtrl.Instance.ShowLoadingOverlay(true);
        }
        else
        {
            Debug.LogError("LoadMainGame : WndCtrl.Instance == null");
        }

        Debug.Log("NGUI_ScreenManager LoadMainGame prepare load scene async");

        // Loads build index 1 on top of the current scene, so this manager and its panels stay
        // alive; yielding the operation suspends the coroutine until loading ends.
        AsyncOperation LoadAsync = Application.LoadLevelAdditiveAsync(1);

        yield return LoadAsync;

        Debug.Log("NGUI_ScreenManager scene loaded.........................................................");

        yield return new WaitForSeconds(3.0f);

        // If no WndCtrl exists at this point, the loading overlay is not hidden and only an error
        // is logged.
        if (WndCtrl.Instance)
        {
            WndCtrl.Instance.ShowLoadingOverlay(false);
			WndCtrl.Instance.ShowStartAppWnd();
        }
        else
        {
            Debug.LogError("LoadMainGame : WndCtrl.Instance == null");
        }
    }

	/// <summary>
	/// The old screen is turned off before the name is mapped, so an unknown name leaves no screen
	/// showing at all.
	/// </summary>
	public void SetScreen(string ScreenName)
	{
        if (CurrentScreen != null)
		{
			CurrentScreen.SetActive(false);
		}
		
		if (CurrentScreenName != ScreenName)
		{
			PreviousScreen = CurrentScreenName;
			CurrentScreenName = ScreenName;
		}
		
		switch (ScreenName)
		{
            case "LoadingIntro":
                CurrentScreen = LoadingIntro;
                break;
                
			case "Ingame":
                CurrentScreen = Ingame;
                break;

			case "MainMenu":
				CurrentScreen = MainMenu;
                break;
                
            case "LevelSelection":
                CurrentScreen = LevelSelection;
                break;
                
            case "Loading":
                CurrentScreen = Loading;
                break;

            case "GamemodeSelection":
                CurrentScreen = GamemodeSelection;
				break;

            case "PlaneSelection":
                CurrentScreen = PlaneSelection;
                break;

            case "Brief":
				CurrentScreen = Brief;
                break;

            // Names handled only as overlays, such as HUD, land here; Loading is accepted both as
            // a screen and as an overlay.
            default:
				CurrentScreen = null;
				break;
		}

        // The stats bar shows only on the three selection screens, the bottom ad on those and on
        // MainMenu, and every other name hides both.
        switch (ScreenName)
        {
            case "LevelSelection":
            case "GamemodeSelection":
            case "PlaneSelection":
                StatsBar.SetActive(true);
                BottomAd.SetActive(true);
                // Stats are refreshed only when the bar becomes visible.
                TopStatsManager.Instance.UpdateStats();
                break;

            case "MainMenu":
                StatsBar.SetActive(false);
                BottomAd.SetActive(true);
                break;

			default:
                StatsBar.SetActive(false);
                BottomAd.SetActive(false);
                break;
        }

        // Every screen change unlocks orientation; only AddOverlayScreen can lock it.
        Persistent.Instance.UnLockOrientation();

		if (CurrentScreen != null)
		{
			CurrentScreen.SetActive(true);
		}
	}

    /// <summary>
    /// Names of overlays switched on by ActivateOverlayScreen, read by IsOverlayVisible.
    /// </summary>
    List<string> ActiveOverlayScreens = new List<string>();
    void ActivateOverlayScreen (string ScreenName, GameObject OverlayScreen)
	{
        // The name is added only when the object was inactive in the hierarchy, so an overlay that
        // is already showing is not listed twice; one whose parent is inactive counts as inactive
        // and is added.
        if (OverlayScreen.activeInHierarchy)
        {
            return;
        }
		
		ActiveOverlayScreens.Add(ScreenName);
        OverlayScreen.SetActive(true);
	}

    /// <summary>
    /// Answers from the list of recorded names, not from whether the object is active now.
    /// </summary>
    public bool IsOverlayVisible(string ScreenName)
    {
        if (ActiveOverlayScreens.Count > 0 && ActiveOverlayScreens.IndexOf(ScreenName) != -1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// An unknown name activates nothing, yet still falls into both default branches, hiding the
    /// stats bar and ad and unlocking orientation.
    /// </summary>
    public void AddOverlayScreen(string ScreenName)
    {
		switch (ScreenName)
		{
            case "Preclose":
                ActivateOverlayScreen(ScreenName, Preclose);
				break;

            case "IngamePause":
                ActivateOverlayScreen(ScreenName, IngamePause);
				break;

            case "Loading":
                ActivateOverlayScreen(ScreenName, Loading);
				break;
            
            case "ControlSelect":
                ActivateOverlayScreen(ScreenName, ControlSelect);
				break;

            case "HUD":
                ActivateOverlayScreen(ScreenName, HUD);
                break;

            case "HUD_Cockpit":
                ActivateOverlayScreen(ScreenName, HUD_Cockpit);
                break;

            case "LevelComplete":
                ActivateOverlayScreen(ScreenName, LevelComplete);
                break;

            case "LevelFailed":
                ActivateOverlayScreen(ScreenName, LevelFailed);
                break;

            case "Map":
                ActivateOverlayScreen(ScreenName, Map);
                break;
		}

        switch (ScreenName)
        {
            // Pause, win and fail overlays show the stats bar and bottom ad; every other overlay
            // hides them.
            case "IngamePause":
            case "LevelComplete":
            case "LevelFailed":
                StatsBar.SetActive(true);
                BottomAd.SetActive(true);
                break;

            default:
                StatsBar.SetActive(false);
                BottomAd.SetActive(false);
                break;
        }

        switch (ScreenName)
        {
            case "HUD":
            case "HUD_Cockpit":
                // With accelerometer controls the HUD overlays lock orientation; with any other
                // controls, or any other overlay, orientation is unlocked.
                if (Persistent.Instance.isAccelerometerControls)
                {
                    Persistent.Instance.LockOrientation();
                }
                else
                {
                    Persistent.Instance.UnLockOrientation();
                }
                break;

            default:
                Persistent.Instance.UnLockOrientation();
                break;
        }
	}

	public void RemoveOverlayScreen (string ForceRemove = null)
	{
		Debug.Log ("Robin shit removed : RemoveOverlayScreen");
	}

    /// <summary>
    /// Going back makes the screen just left the new previous one, so repeated calls swap between
    /// two screens; MainMenu then LevelSelection, back, gives MainMenu with LevelSelection as
    /// previous.
    /// </summary>
    public void GoBackPrevious()
    {
        if(!string.IsNullOrEmpty(PreviousScreen)) SetScreen(PreviousScreen);
    }
}
