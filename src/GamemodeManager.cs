/*
 * Drives the level lifecycle for the game modes. PrepareLevel picks the level and mode, and
 * LoadLevel shows the loading overlay. Over the next frames it switches the scene level, spawns
 * the player, points the camera at the controller matching the mode's PlaneType and starts play.
 * LevelComplete, LevelCompleteVSCPU and LevelFailed end play, count stars or failures, and show
 * result windows and interstitial adverts. ClearLevel resets the scene singletons before a reload.
 * IsPlaying and IsLoading gate the completion timer and the end-of-level handlers, and StarManager
 * save data answers the unlock and progress queries.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// One entry per mode in ModeInfo, indexed by mode ID. TotalLevels bounds NextLevel and
/// GetTotalLevelsComplete, and a value of 1 makes LoadLevelPrefabs always switch to level 0.
/// </summary>
[System.Serializable]
public class GamemodeInfo
{
    public string LocalizationName;
    public string Description;
    public int TotalLevels;
    /// <summary>
    /// Selects the player controller: 1 means Motorcycle_Controller and 2 means
    /// Cockpit_PlaneScript, in ClearLevel, camera setup and star counting. Other values match
    /// neither branch.
    /// </summary>
    public int PlaneType = 1;
};

public class GamemodeManager : MonoBehaviour 
{
    /// <summary>
    /// Assigned in Awake, so a later Awake on another instance overwrites it.
    /// </summary>
    public static GamemodeManager Instance;
    public List<GamemodeInfo> ModeInfo = new List<GamemodeInfo>();
    /// <summary>
    /// Stays -1 until the first PrepareLevel, so that first call never matches the previous mode
    /// and always starts the interstitial coroutine.
    /// </summary>
    private int LastModeIDPlayed = -1;
    /// <summary>
    /// Seconds of play in the current level. It is reset in BeginLevelLoadNextFrame and shown
    /// rounded up in LevelComplete.
    /// </summary>
    private float CurLevelCompleteTime = 0.0f;
    /// <summary>
    /// Counts every restart and is never reset, so it drives the advert reload on every third
    /// restart.
    /// </summary>
    private int TotalLevelFails;
    /// <summary>
    /// Raised by LevelFailed and zeroed by any pass or by ControlsSelected. At 10 or more, the next
    /// load forces the settings window.
    /// </summary>
    private int TotalFailsWithoutPass;

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        // Loading frames are excluded, so the time between LoadLevel and the end of
        // LoadLevelPrefabs adds nothing.
        if(IsPlaying == true && IsLoading == false)
            CurLevelCompleteTime += Time.deltaTime;
    }
    
    public int CurrentGamemode
    {get;private set;}
	
    public int CurrentLevel
    {get;private set;}

    public bool IsPlaying
    {get; private set;}

    public bool IsLoading
    {get; private set;}

	//
	// Restart the level
	//
    public void RestartLevel()
    {
   		Debug.Log("GamemodeManager : RestartLevel...");

		// ClearLevel runs before a LoadLevel call with no argument, so the same CurrentLevel is
		// reloaded on a clean scene.
		ClearLevel();		
        LoadLevel();

        // increase total level fail count
        TotalLevelFails++;

        // reload the admob advert after every 3 level fails
        if(TotalLevelFails % 3 == 0 && TotalLevelFails >= 3) 
        {
            // The counter is incremented before the check, so the 3rd, 6th and 9th restarts reload
            // the advert while the 1st, 2nd and 4th do not.
            AdMob_Manager.Instance.LoadInterstitial(true);
        }
    }

    public void NextLevel()
    {
        // Advances only while the next index stays below TotalLevels. E.g. with TotalLevels 5,
        // level 4 is the last and does not advance.
        if(CurrentLevel + 1 >= ModeInfo[CurrentGamemode].TotalLevels)
            return;

        ClearLevel();

        LoadLevel(CurrentLevel + 1);
    }

	/// <summary>
	/// Optional singletons are checked before use so this can run when some are absent.
	/// NGUI_ScreenManager, TutorialManager and Persistent are used without a check and must exist.
	/// </summary>
	public void ClearLevel()
	{
        Debug.Log("GamemodeManager : ClearLevel...");				
		
		//
		// ResetPlayer
		//
        if(CtrlGamePlayCatchStar.Instance)
            CtrlGamePlayCatchStar.Instance.Reset();

        if(CtrlPlayerSelect.Ins)
            CtrlPlayerSelect.Ins.DestroyOldPlane();

        if(CtrlCpuPlayer.Instance)
            CtrlCpuPlayer.Instance.CleanAll();

        if(GamePlayLineMessagesCtrl.Instance)
            GamePlayLineMessagesCtrl.Instance.HideAllForce();

        if(NewMiniMapCtrl.Instance)
            NewMiniMapCtrl.Instance.CleanUp();

        if(CameraFollow.Instance != null)
			CameraFollow.Instance.SetMenuMode(true);
			
        // FindGameObjectWithTag returns a single object, so only one Player-tagged object is
        // removed per call.
        GameObject playerObject = GameObject.FindGameObjectWithTag("Player");
        if(playerObject)
            Destroy(playerObject);

		if(MapIconManager.Instance != null)
			MapIconManager.Instance.ResetMarkers();

		// reset the hints for the next run
		if(CurrentGamemode >=0 && ModeInfo[CurrentGamemode].PlaneType == 2)
		{
			if(Cockpit_PlaneScript.Instance != null)
			{
				// Hint state is zeroed only on the controller that matches the current mode's
				// PlaneType.
				Cockpit_PlaneScript.Instance.curLvHintsShown =  0;
				Cockpit_PlaneScript.Instance.curHintTimer = 0;
				Cockpit_PlaneScript.Instance.hasShownLv3SpecialHint = false;
			}
		}

		if(CurrentGamemode >=0 && ModeInfo[CurrentGamemode].PlaneType == 1)
        {
			if(Motorcycle_Controller.Instance != null)
			{
				Motorcycle_Controller.Instance.curLvHintsShown =  0;
				Motorcycle_Controller.Instance.curHintTimer = 0;
			}
		}

        if(MeshRadar.Instance != null) 
        {
            // clear this for next landing
            MeshRadar.Instance.ClearBlips();           
        }

        if(BodyTrigger.Instance != null)
        {
            BodyTrigger.Instance.inLandingArea = false;
        }

        NGUI_ScreenManager.Instance.RemoveOverlayScreen("ALL");

        TutorialManager.Instance.ClearTutorials(-1);

        // Clears the collected loops that LevelComplete reads through HasGotAllLoops, so star
        // counting must happen before this runs.
        Persistent.Instance.ResetLoops();
	}

    // Called By : LevelSelectController ~ OnClick()
    public void PrepareLevel(int LevelID)
    {
        GamePlayLineMessagesCtrl.Instance.Show("please CHECK!");

        // destroy cur ad chache it for next level
        AdMob_Manager.Instance.HideBanner(false);

        // The previous level and mode are captured before being overwritten so that a replay of
        // the same level can be detected.
        int PrevLevel = CurrentLevel;
        int PrevModeID = LastModeIDPlayed;

        // store for next level ad check
        CurrentLevel = LevelID;
        // PrepareLevel always selects mode 0, replacing any value set earlier through SetMode.
        CurrentGamemode = 0;     //基本モード 
        LastModeIDPlayed = CurrentGamemode;
        
        // The interstitial refresh runs only when the level or mode differs from the previous
        // PrepareLevel. For example, choosing level 2 twice in a row runs it once.
        if(!(LevelID == PrevLevel && PrevModeID == CurrentGamemode))
        {
            // this is ad mob interstitial -> with ad count
            StartCoroutine(BriefTextThenInterstitial());
        }
        else
        {
            Debug.Log("SetBriefText disabled");
        }
    }


    /// <summary>
    /// Waits a frame, requests a fresh interstitial, then waits another frame. Both branches of the
    /// readiness check only log.
    /// </summary>
    private IEnumerator BriefTextThenInterstitial()
    {
        if(AdMob_Manager.Instance.IntIsReady)
        {
            Debug.Log("SetBriefText disabled");
        }
        else
        {
            Debug.Log("SetBriefText disabled");
        }

        yield return new WaitForEndOfFrame();
        
        // try to make sure we have a new one in case of gamemode change
        AdMob_Manager.Instance.LoadInterstitial(true);
        yield return new WaitForEndOfFrame();                        

        Debug.Log("SetBriefText disabled");                    
    }

	//
	// の レベルデータを取る
	//
	public void LoadLevel(int LevelID = -1)
	{
        // Only flags loading and shows the overlay; the real work starts a frame later in
        // BeginLevelLoadNextFrame, so IsLoading is already true when this returns.
        Debug.Log("GamemodeManager : LoadLevel  :" + LevelID.ToString());

        if(CtrlTutorial.Instance)
            CtrlTutorial.Instance.HideAll();

        // Any negative ID, including the default -1, reloads the current level.
        if(LevelID < 0)
        {
            LevelID = CurrentLevel;
        }
        
        if(WndCtrl.Instance)
        {
            WndCtrl.Instance.ShowLoadingOverlay(true);
        }

        IsLoading = true;

        StartCoroutine(BeginLevelLoadNextFrame(LevelID));
	}

    // gives the UI a chance to refresh
    private IEnumerator BeginLevelLoadNextFrame(int LevelID)
    {
        yield return new WaitForEndOfFrame();

        // The requested level becomes current here and the completion timer restarts from zero.
        CurrentLevel = LevelID;
        CurLevelCompleteTime = 0;
        
        AdMob_Manager.Instance.HideBanner(false);
        AdMob_Manager.Instance.CancelInterstitial();

        if(Joystick_NGUI.Instance)
        {
            Joystick_NGUI.Instance.SetPosition(Vector2.zero, true);
        }

        IAS_Manager.Instance.ResetMainBanners();

        // Started but not awaited. StartCoroutine runs it only up to its first yield, so the
        // attempt count below is saved while the level is still loading.
        StartCoroutine(LoadLevelPrefabs(LevelID));

        // track attempts on this level
        StarManager.Instance.SaveData[CurrentGamemode].LevelData[CurrentLevel].LevelAttempts++;
        StarManager.Instance.SaveGameState();
    }
				
    /// <summary>
    /// Shows the gameplay window and switches scene content. A frame later it spawns the player,
    /// then hands the camera to the mode's controller before clearing IsLoading and setting
    /// IsPlaying.
    /// </summary>
    public IEnumerator LoadLevelPrefabs(int LevelID)
    {       
		if(WndCtrl.Instance)
		{
			WndCtrl.Instance.ShowGamePlayWnd();	
		}

		if(CamerasCtrl.Instance)
		{
			CamerasCtrl.Instance.SetViewGame();
		}

        // only have the one level
        if(Instance.ModeInfo[Instance.CurrentGamemode].TotalLevels == 1)
        {
            // This override is local to the switch and leaves CurrentLevel unchanged.
            LevelID = 0;
        }
		
        if(SceneLevelsSwitcher.Ins)
        {
            // Waiting on the switch means the level content is in place before the player plane is
            // instanced.
            yield return StartCoroutine(SceneLevelsSwitcher.Ins.Switch(LevelID));            
        }

        yield return new WaitForEndOfFrame();
		
		// destroy player and replace with the new one
		if(CtrlPlayerSelect.Ins)
			CtrlPlayerSelect.Ins.InstancePlane();
			
		// enable the camera update
		yield return new WaitForEndOfFrame();

        // The controller for the mode's PlaneType must exist by this point, because its body
        // transform is read without a null check.
        CameraFollow.Instance.SetMenuMode(false);

        if(ModeInfo[CurrentGamemode].PlaneType == 1)
        {
            CameraFollow.Instance.SetThirdPersonView(Motorcycle_Controller.Instance.body.transform);
			CameraFollow.Instance.CurCameraMode = 0;
        }
        if(ModeInfo[CurrentGamemode].PlaneType == 2)
        {
            CameraFollow.Instance.SetThirdPersonView(Cockpit_PlaneScript.Instance.body.transform);
        }
        
        // start the level
        IsLoading = false;
        IsPlaying = true;

        if(WndCtrl.Instance)
		{
			WndCtrl.Instance.ShowLoadingOverlay(false);
		}
		
        // PlayerPrefs returns 0 when controls_2 was never stored, so first runs open the settings
        // window with the game paused until ControlsSelected resumes it. A streak of 10 or more
        // fails without a pass also triggers this.
        if(PlayerPrefs.GetInt("controls_2", 0) <= 0 || TotalFailsWithoutPass >= 10)
        {
            if(WndCtrl.Instance)
            {
                WndCtrl.Instance.ShowSettingsWnd(true);
            }
            
            PauseGame.Instance.PauseDo();
        }
        else
        {
            ControlsSelected();            
        }   
    }

    /// <summary>
    /// Called By : ControlSelectScreen ~ OnClick()
    /// </summary>
    public void ControlsSelected()
    {
        // Resumes play and clears the fail streak, so the settings prompt is not forced again on
        // the next load.
        Debug.Log("GamemodeManager : ControlsSelected ");

        PauseGame.Instance.UnPause();

        // reset this counter
        TotalFailsWithoutPass = 0;
                
    }

    private void ShowAdmob()
    {
        StartCoroutine(wait_advert());
    }

    /// <summary>
    /// Shows the loading panel for 2 s and then the interstitial. It hides the panel 1 s later and
    /// requests the next advert after 3 s more, about 6 s in all.
    /// </summary>
    private IEnumerator wait_advert()
    {
        NGUI_ScreenManager.Instance.LoadingAdvert.SetActive(true);
        yield return new WaitForSeconds(2);

        AdMob_Manager.Instance.ShowInterstitial();

        yield return new WaitForSeconds(1);
        NGUI_ScreenManager.Instance.LoadingAdvert.SetActive(false);
        yield return new WaitForSeconds(3);

        AdMob_Manager.Instance.LoadInterstitial(false);

    }
    
    /// <summary>
    /// Ends a run with up to three stars: one for the caught star, one for all loops or
    /// forceAllLoops, and one for time left on the mode's controller.
    /// </summary>
    public void LevelComplete(bool forceAllLoops)
	{
        // IsPlaying is cleared further down, so repeated calls for the same run award stars only
        // once.
        if(IsPlaying == false) 
            return;

        if(AdMob_Manager.Instance.IntIsReady)
        {
            ShowAdmob();
        }
        else
        {
            // try again
            AdMob_Manager.Instance.LoadInterstitial(false);
        }

        TotalFailsWithoutPass = 0;

        // CeilToInt rounds up, so 12.2 s is reported as 13 seconds.
        if(Persistent.Instance.ShowTime)
            MessagePop.Instance.DisplayMessage("Time taken", "Level completed in " + Mathf.CeilToInt(CurLevelCompleteTime).ToString() + " seconds!");

        IsPlaying = false;
        BodyTrigger.Instance.finished = true;

        if(Motorcycle_Controller.Instance != null) 
        {
            Motorcycle_Controller.Instance.isControllable = false;
        }

        if(Cockpit_PlaneScript.Instance != null) 
        {
            Cockpit_PlaneScript.Instance.isControllable = false;
        }

        if(GoogleAnalytics.Instance != null)
            GoogleAnalytics.Instance.LogEvent("Level Passed", "Gamemode " + CurrentGamemode, "Level " + CurrentLevel, 0);
        string Reason = string.Empty;

		//
		// Find out how many stars to award player
		//
		int StarCount = 0;

		if(CtrlGamePlayCatchStar.Instance && CtrlGamePlayCatchStar.Instance.GetStarCatched())
		{
			StarCount++;
		}

		if(Persistent.Instance.HasGotAllLoops())
		{
			StarCount++;
		}
		else if(forceAllLoops)
		{
			StarCount++;	
		}
			
		// a star for finishing with time left
		if(ModeInfo[CurrentGamemode].PlaneType == 1)
		{
			// For example, a caught star, missed loops without forceAllLoops and timeLeft 4 give a
			// StarCount of 2.
			if(Motorcycle_Controller.Instance.timeLeft > 0)
			{
				StarCount++;
			}
		}
		else if(ModeInfo[CurrentGamemode].PlaneType == 2)
		{
			if(Cockpit_PlaneScript.Instance.timeLeft > 0)
			{
				StarCount++;
			}
		}

        // send win or not and stars to the passed screen
        PassRewardScreen.Instance.SetReward(StarCount, Reason);
		
			
		// show new stars
        if(GameData.Instance)
            GameData.Instance.SetStarsOnCurrentLevel(StarCount);
        else
            Debug.LogError("GameData.Instance == null");

        // Update with Gamemode Support
        StarManager.Instance.UpdateStarRating(CurrentGamemode, CurrentLevel, StarCount);
		
        // track stars
		int Mode = CurrentGamemode;
        int starCount = StarManager.Instance.TotalCollectedStarCountMode[Mode];
        Debug.Log("GamemodeManager: LevelComplete: in cur mode allStars =" + starCount);

        // unlock next level
        GameData.Instance.UnlockLevel(CurrentLevel + 1);

        // ClearLevel comes after the stars are counted and saved, because it resets the catch-star
        // state and the loops those counts read.
        ClearLevel();

        if(WndCtrl.Instance)
            WndCtrl.Instance.ShowLevelPassedWndWnd();

        if(CtrlSnd.Instance)
            CtrlSnd.Instance.PlayLevelComplited();
   
	}

    /// <summary>
    /// Same flow as LevelComplete, except the third star is for beating the CPU instead of time
    /// left, and there is no forceAllLoops override.
    /// </summary>
    public void LevelCompleteVSCPU(bool playerWin)
    {
        if(IsPlaying == false)
            return;

        TotalFailsWithoutPass = 0;

        if(AdMob_Manager.Instance.IntIsReady)
        {
            ShowAdmob();
        }
        else
        {
            // try again
            AdMob_Manager.Instance.LoadInterstitial(false);
        }

        IsPlaying = false;
        BodyTrigger.Instance.finished = true;

        if(Motorcycle_Controller.Instance != null) 
        {
            Motorcycle_Controller.Instance.isControllable = false;
        }

        if(Cockpit_PlaneScript.Instance != null) 
        {
            Cockpit_PlaneScript.Instance.isControllable = false;
        }

        if(GoogleAnalytics.Instance != null)
            GoogleAnalytics.Instance.LogEvent("Level Passed", "Gamemode " + CurrentGamemode, "Level " + CurrentLevel, 0);
        string Reason = string.Empty;

        //
        // Find out how many stars to award player
        //
        int StarCount = 0;

        if(CtrlGamePlayCatchStar.Instance && CtrlGamePlayCatchStar.Instance.GetStarCatched())
        {
            StarCount++;
        }

        if(Persistent.Instance.HasGotAllLoops())
        {
            StarCount++;
        }

        if(playerWin)
        {
            StarCount++;
        }

        // send win or not and stars to the passed screen
        PassRewardScreen.Instance.SetReward(StarCount, Reason);


        // show new stars
        if(GameData.Instance)
            GameData.Instance.SetStarsOnCurrentLevel(StarCount);
        else
            Debug.LogError("GameData.Instance == null");

        // Update with Gamemode Support
        StarManager.Instance.UpdateStarRating(CurrentGamemode, CurrentLevel, StarCount);

        // track stars
        int Mode = CurrentGamemode;
        int starCount = StarManager.Instance.TotalCollectedStarCountMode[Mode];
        Debug.Log("GamemodeManager: LevelComplete: in cur mode allStars =" + starCount);

        // unlock next level
        GameData.Instance.UnlockLevel(CurrentLevel + 1);

        ClearLevel();

        if(WndCtrl.Instance)
            WndCtrl.Instance.ShowLevelPassedWndWnd();

        if(CtrlSnd.Instance)
            CtrlSnd.Instance.PlayLevelComplited();

    }

    /// <summary>
    /// Unlike the pass handlers, this has no IsPlaying guard, so each call adds to the fail streak.
    /// It does not clear the level; RestartLevel does that.
    /// </summary>
    public void LevelFailed(int CrashReasonID = 0)
	{
        TotalFailsWithoutPass++;

        IsPlaying = false;

        if(AdMob_Manager.Instance.IntIsReady)
        {
            ShowAdmob();
        }
        else
        {
            // try again
            AdMob_Manager.Instance.LoadInterstitial(false);
        }

		if(Motorcycle_Controller.Instance != null) 
		{
			Motorcycle_Controller.Instance.isControllable = false;
		}

		if(Cockpit_PlaneScript.Instance != null) 
		{
			Cockpit_PlaneScript.Instance.isControllable = false;
		}

		if(WndCtrl.Instance)
			WndCtrl.Instance.ShowLevelFailedWndWnd();

		if(CtrlSnd.Instance)
			CtrlSnd.Instance.PlaySndLevelFail();
			
        if(GoogleAnalytics.Instance != null)
            GoogleAnalytics.Instance.LogEvent("Level Failed", "Gamemode " + CurrentGamemode, "Level " + CurrentLevel, 0);
        
        // blow up the player
        Debug.Log("Destroy player");
        // Only the motorcycle player is destroyed here; a cockpit plane just loses control above.
        if(Motorcycle_Controller.Instance)
            Motorcycle_Controller.Instance.DestroyPlayer();
		
	}
    
    /// <summary>
    /// No range check is done, and ModeInfo is later indexed by this value, so it must be a valid
    /// index.
    /// </summary>
    public void SetMode(int ModeID)
    {
        this.CurrentGamemode = ModeID;
    }

    // Fail / Pass and others.
    public void SetInLevel(bool IsInLevel)
    {
        // Passing false also clears the level state immediately through ClearLevel.
        this.IsPlaying = IsInLevel;

        if(IsPlaying == false)
        {
            this.ClearLevel();
        }
    }
    
    // Unlock Requirements
    public string GetModeStarsRequired(int ModeID)
    {
        // Stays empty for every mode other than 1 and 3.
        string t = string.Empty;

        switch(ModeID)
        {
            case 1: // Mode_Cockpit
                t = "gamemode" +
                    "Original";
                break;

            case 3: // Mode_CockpitChaos
                t = "gamemode" +
                    "CockpitChaos";
                break;   
        }

        return t;
    }

    // Returns how many stars are required for the specified mode
    public int CheckStarsNeeded(int ModeID)
	{
		// calculate this on the fly and what we have collected
		int StarsNeeded = 0;

		switch (ModeID)
		{
			// Driving
			case 1:
				// For example, 7 stars collected in mode 0 leaves 3 needed. Mode IDs without a
				// case return 0.
				StarsNeeded = (10 - StarManager.Instance.TotalCollectedStarCountMode[0]);		
				break;
				
			// Flying
			case 3:
				StarsNeeded = (10 - StarManager.Instance.TotalCollectedStarCountMode[2]);		
				break;				
		}
		
		return StarsNeeded;
	}
		
	//
	// Returns Whether The Respective Mode is Unlocked
	public bool CheckRequirements(int ModeID)
	{
		// Modes 0, 2 and 4 are always open. Mode 1 needs 10 stars in mode 0 and mode 3 needs 10 in
		// mode 2, the same thresholds CheckStarsNeeded uses. Unknown IDs are locked.
		bool info = false;
		
		switch (ModeID)
		{
			// Basic
			case 0:
				info = true;
				break;
		
			// Driving
			case 1:
				if(StarManager.Instance.TotalCollectedStarCountMode[0] >= 10)
				{
					info = true;
				}

				break;
			// Advanced
			case 2:
                info = true;
				break;

			// Flying
			case 3:
				if(StarManager.Instance.TotalCollectedStarCountMode[2] >= 10)
				{
					info = true;
				}
				break;

            // VS CPU
            case 4:
                info = true;
                break;

			default:
				info = false;
				break;
		}
		
		return info;
	}

	//
	// Gets The Reason for being Locked.
	public string GetLockedReason(int ModeID)
	{
        // Modes 0, 2 and 4 share one text since CheckRequirements always unlocks them; every other
        // ID falls through to the default message.
        string reason = string.Empty;

        switch(ModeID)
        {
            case 0:
                reason = "Whoops something went wrong, this gamemode should not be locked!";
                break;

            case 2:
                reason = "Whoops something went wrong, this gamemode should not be locked!";
                break;

            case 4:
                reason = "Whoops something went wrong, this gamemode should not be locked!";
                break;

            default:
                reason = "Unknown gamemode selected!";
                break;
        }

        return reason;
	}
	
	public string GetTotalStarCount(int ModeID)
	{
		// Uses NGUI color tags, where each [RRGGBB] starts a color and [-] ends it, so the
		// collected and possible counts render in different colors.
		return "[94B43B]" + StarManager.Instance.TotalCollectedStarCountMode[ModeID] + "[-] / [E32D2A]" + StarManager.Instance.TotalPossibleStarCountMode[ModeID] + "[-]";
	}	
	
	public int GetTotalLevelsComplete(int ModeID)
	{
		int CompletedLevels = 0;
		
		// Counts the leading run of rated levels and stops at the first unrated one. For example,
		// ratings 3, 1, 0, 2 give 2.
		for (int i = 0; i < ModeInfo[ModeID].TotalLevels; i++)
		{			
			if(StarManager.Instance.SaveData[ModeID].LevelData[i].LevelStarRating <= 0)
			{
				break;
			}
			
			CompletedLevels++;
		}
		
		return CompletedLevels;
	}	
}
