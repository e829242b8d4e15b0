// Rules the menu jobs rest on: PlaneManager's save and star unlocks, plane and level locks, controls and pause branches.
using UnityEngine;
using Xunit;

public class MenuRuleTests : MenuTest
{
	[Fact]
	public void PlaneManagerKeepsWhatItCanReadOfASaveAndFallsBackToTheFirstPlane()
	{
		// Rates a level of the first mode at 3 stars and equips plane 1 there, so the save holds a
		// non-default entry to cut short.
		Do("click StarManager.UpdateStarRating 0 0 3", "click PlaneManager.EquipSelectedPlane 0 1");
		// The save is stored URL-escaped, so it is unescaped before it is cut and each cut is
		// escaped again before it is stored.
		string save = WWW.UnEscapeURL(PlayerPrefs.GetString("PlaneManagerSaveData"));
		// Each case holds the stored text, the plane expected for mode 0 and a log prefix; the
		// first case's empty prefix matches any line, so it only needs something to be logged.
		var cases = new[] {
			(save.Substring(0, 4), 1, ""),	// "1,0": the modes missing get plane 0
			(save.Substring(0, 8), 0, "Log: Plane Load data serialized failed! Reason Invalid plane save entry at index 3"),	// "1,0,0,"
			("not a save", 0, "Log: Saved planes are corrupted! String after decryption was not Base64 format!") };
		foreach ((string data, int plane, string logged) in cases)
		{
			PlayerPrefs.SetString("PlaneManagerSaveData", WWW.EscapeURL(data));
			// Rebooting makes PlaneManager read the altered save; in every case mode 4, which none
			// of the cuts holds, falls back to plane 0.
			Reboot();
			Assert.Equal(plane, PlaneManager.Instance.GetSelectedPlane(0));
			Assert.Equal(0, PlaneManager.Instance.GetSelectedPlane(4));
			Assert.Contains(Log, line => line.StartsWith(logged));
		}
	}

	[Fact]
	public void PlanesUnlockByTheStarsOfTheirOwnModeOrOfAllModes()
	{
		PlaneManager planes = PlaneManager.Instance;
		// Three stars in mode 1 already unlock plane 1 of mode 0; plane 2 reports 6 stars needed
		// in mode 0 but 3 in mode 1.
		Do("click StarManager.UpdateStarRating 1 0 3");
		Assert.True(planes.IsPlaneUnlocked(0, 1));
		Assert.False(planes.IsPlaneUnlocked(0, 2));
		Assert.Equal(6, planes.StarsNeededToUnlockPlane(0, 2));
		Assert.Equal(3, planes.StarsNeededToUnlockPlane(1, 2));

		// Afterwards mode 0 has 6 stars from two levels and mode 1 has 3; UpdatePlaneMenu
		// refreshes the lock icons, so plane 2's icon turns off.
		Do("click StarManager.UpdateStarRating 0 0 3", "click StarManager.UpdateStarRating 0 1 3", "click PlaneManager.UpdatePlaneMenu");
		Assert.True(planes.IsPlaneUnlocked(0, 2) && !planes.IsPlaneUnlocked(1, 2));
		Assert.False(planes.PlaneLockIcons[2].enabled);
		Assert.Equal(4, planes.GetTotalPlanesUnlockedMode(0));
		Assert.Equal(3, planes.GetTotalPlanesUnlockedMode(1));
		// The totals are 4 planes in mode 0 and 3 in mode 1, and 16 over all modes.
		Assert.Equal(16, planes.GetTotalPlanesUnlocked());
	}

	[Fact]
	public void TheSavedPlaneIsFlownAndAnUnknownOneFallsBackToTheDefault()
	{
		// The saved plane ID is read at reboot: "cessna" spawns Plane_Cessna, while an ID with no
		// matching plane falls back to piper and logs the error below.
		PlayerPrefs.SetString("KeyCurrentPlane", "cessna");
		Reboot();
		StartLevel(1);
		Assert.True(GameObject.Find("Plane_Cessna(Clone)") != null);

		PlayerPrefs.SetString("KeyCurrentPlane", "zeppelin");
		Reboot();
		Assert.Equal("piper", CtrlPlayerSelect.Ins.GetCurrent().PlaneNameID);
		Assert.Contains("Error: currentPlane == null but I can set it for default", Log);
	}

	[Fact]
	public void LockedLevelIsRefusedAndWithoutAnAdvertAnUnlockedOneLoadsAtOnce()
	{
		// UnlockLevel 1 makes item 2 playable and marks it as the last unlocked; items 3 and 4
		// stay locked.
		Do("click GameData.UnlockLevel 1");
		OpenLevels();
		LevelSelectGridOneItem[] items = LevelItems();
		Assert.True(!items[1].isLocked && items[1].LastUnlockedSprite.gameObject.activeSelf && !items[0].LastUnlockedSprite.gameObject.activeSelf);
		Assert.True(items[2].isLocked && items[3].isLocked);
		Assert.False(items[0].CenterOnChildComponent.enabled);	// fewer than eight levels: none centred

		// Clicking locked item 3 and waiting 4 s starts nothing, and the level window stays up.
		Do("click LevelSelectGridOneItem.OnItemClick #3", "wait 4");
		Assert.False(GamemodeManager.Instance.IsPlaying);
		Assert.True(Shown(WndCtrl.Instance.LevelSelectWndObj));

		// With the interstitial cancelled, the click on item 2 logs LoadLevel at once, before any
		// wait, and the level plays 1 s later.
		Do("click AdMob_Manager.CancelInterstitial", "click LevelSelectGridOneItem.OnItemClick #2");
		Assert.Contains("Log: GamemodeManager : LoadLevel  :1", Log);
		Assert.True(AdMob_Manager.Instance.IntIsReady);
		Do("wait 1");
		Assert.True(GamemodeManager.Instance.IsPlaying);
		Assert.Equal(1, GamemodeManager.Instance.CurrentLevel);
	}

	[Fact]
	public void ControlsFromThePauseWindowShowTheSavedChoiceAndCloseAtOnce()
	{
		SettingsControlsWnd wnd = WndCtrl.Instance.SettingsControlsWndObj;
		StartLevel(0);
		Do("click GamePlayWnd.OnClickedPause", "click PauseWnd.OnClickSettings");
		// Opened from the pause window, the controls window marks the saved joystick choice.
		Assert.True(wnd.MarkedJoystick.gameObject.activeSelf && !wnd.MarkedTilt.gameObject.activeSelf);
		// Choosing tilt here closes the window without the saved popup and goes back to the pause
		// window, still paused, with controls_2 set to 2.
		Do("click SettingsControlsWnd.OnClickedSetTilt");
		Assert.False(Shown(wnd) || wnd.PopupSavedOk.activeSelf);
		Assert.True(Shown(WndCtrl.Instance.PauseWndObj) && PauseGame.Instance.GetPause());
		Assert.Equal(2, PlayerPrefs.GetInt("controls_2"));
	}

	[Fact]
	public void PauseRestartReplaysTheLevelAndExitLeavesIt()
	{
		StartLevel(0);
		// Restart unpauses and replays the same level, counting a second attempt.
		Do("click GamePlayWnd.OnClickedPause", "click PauseWnd.OnClickRestart", "wait 1");
		Assert.False(PauseGame.Instance.GetPause());
		Assert.True(Shown(WndCtrl.Instance.GamePlayWndObj) && Motorcycle_Controller.Instance != null);
		Assert.Equal(2, StarManager.Instance.SaveData[0].LevelData[0].LevelAttempts);

		// Exit also unpauses, then returns to level select and removes the Player-tagged plane.
		Do("click GamePlayWnd.OnClickedPause", "click PauseWnd.OnClickExit", "wait 0.1");
		Assert.False(PauseGame.Instance.GetPause());
		Assert.True(Shown(WndCtrl.Instance.LevelSelectWndObj) && !Shown(WndCtrl.Instance.PauseWndObj));
		Assert.True(GameObject.FindGameObjectWithTag("Player") == null);
		Assert.False(GamemodeManager.Instance.IsPlaying);
	}
}
