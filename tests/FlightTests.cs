// Flight jobs through the host's scene: level start, flying, rings and landing, pass, fail and retry, the star, hints, cameras, sounds.
using UnityEngine;
using Xunit;

public class FlightTests : GameTest
{
	/// From the main menu through the planes and level windows into the n-th level item (the ad path
	/// runs 3 s, then the level loads); with the controls already chosen unless asked otherwise.
	internal static void Play(int item, bool controlsChosen = true)
	{
		// Storing controls_2 as 1 stands in for a saved controls choice; without it the level
		// pauses under the controls window, as the first-run test checks.
		if (controlsChosen)
			PlayerPrefs.SetInt("controls_2", 1);
		// Grid items are counted from 1: item 1 opens LevelData[0] and CurrentLevel 0, item n
		// opens level n-1.
		Do("click MainMenu.OnClickPlayGame", "click PlanesSelectWnd.OnClickedPlay", "click LevelSelectGridOneItem.OnItemClick #" + item, "wait 4");
	}

	/// The ring course of level 1: full throttle through both rings and the star, then throttle off
	/// and brakes on to stop inside the landing ring.
	internal static void FlyRingCourse()
	{
		// The waits are tuned to level 1's distances and the plane's speed: the 19 s reach the
		// landing ring, the 3 s of braking stop the plane, and the last second gives the passed
		// window time to open.
		Do("slider 1", "wait 19", "slider 0", "click GamePlayWnd.OnPressedBrake", "wait 3", "click GamePlayWnd.OnReleasedBrake", "wait 1");
	}

	/// <summary>
	/// activeSelf is the object's own flag; a component under an inactive parent still counts as
	/// shown here.
	/// </summary>
	static bool Shown(Component c) { return c.gameObject.activeSelf; }

	[Fact]
	public void FirstRunPausesInTheControlsWindowUntilControlsAreSelected()
	{
		// Called with false, so no controls are saved and the controls window must appear.
		Play(1, false);
		GamemodeManager game = GamemodeManager.Instance;
		Assert.True(game.IsPlaying && !game.IsLoading);
		Assert.Equal("Level_Rings", SceneLevelsSwitcher.Ins.CurentLevel.name);
		Assert.Equal(1, StarManager.Instance.SaveData[0].LevelData[0].LevelAttempts);
		Assert.True(Shown(WndCtrl.Instance.SettingsControlsWndObj) && Shown(WndCtrl.Instance.GamePlayWndObj));
		Assert.True(PauseGame.Instance.GetPause());
		Motorcycle_Controller plane = Motorcycle_Controller.Instance;
		// The clock starts at 230 s and is still 230 after 2 s, which shows that the pause stops
		// the timer.
		Assert.Equal(230f, plane.timeLeft);
		Do("wait 2");
		Assert.Equal(230f, plane.timeLeft);

		// Choosing tilt and confirming it unpauses the game; a tilt of -0.5 on the first axis
		// reads as left, and after 3 s the clock is below 229.
		Do("click SettingsControlsWnd.OnClickedSetTilt", "click GamemodeManager.ControlsSelected", "tilt -0.5 0", "wait 3");
		Assert.False(PauseGame.Instance.GetPause());
		Assert.False(Shown(WndCtrl.Instance.SettingsControlsWndObj));
		// Tilt is stored as 2, the same value MenuRuleTests finds in controls_2 after choosing
		// tilt from the pause window.
		Assert.Equal(2, GameData.Instance.GetControls());
		Assert.True(ControlManager.Instance.LeftPressed);
		Assert.True(plane.timeLeft < 229f);
	}

	[Fact]
	public void ThrottleSteeringGearAndBrakesFlyThePlane()
	{
		Play(1);
		Motorcycle_Controller plane = Motorcycle_Controller.Instance;
		GamePlayWnd hud = GamePlayWnd.Instance;
		// 3 s at full throttle from 230 leave "227" on the timer, and the plane is still rolling
		// on the ground.
		Do("slider 1", "wait 3");
		Assert.Equal(1f, ControlManager.Instance.ThrottleAmount);
		Assert.True(plane.onGround && plane.forwardSpeed > 1f);
		Assert.Equal("227", hud.TimerValueLabel.text);

		Do("click GamePlayWnd.OnClickedReverse");
		Assert.False(ControlManager.Instance.IsGearForward);
		Assert.True(hud.SpriteReverseON.gameObject.activeSelf && !hud.SpriteReverseOFF.gameObject.activeSelf);
		// The second reverse click restores forward gear before braking; with throttle at 0, 2 s
		// of brakes bring the speed under 0.5.
		Do("click GamePlayWnd.OnClickedReverse", "slider 0", "click GamePlayWnd.OnPressedBrake", "wait 2");
		Assert.True(ControlManager.Instance.IsGearForward && ControlManager.Instance.IsBrakeActive);
		Assert.True(plane.forwardSpeed < 0.5f);

		// Takeoff takes 8 s at full throttle, then DownArrow held for 4 s pulls the plane up,
		// matching the hint "pull the flight stick down".
		Do("click GamePlayWnd.OnReleasedBrake", "slider 1", "wait 8", "key DownArrow down", "wait 4", "key DownArrow up");
		Assert.False(plane.onGround);
		Assert.True(plane.altitude > 2f);
		// The altitude label shows altitude times ten, rounded: an altitude of 2.34 shows as "23".
		Assert.Equal(Mathf.RoundToInt(plane.altitude * 10).ToString(), UIAltitudeCtrl.Instance.AltitudeLabel.text);
		// In the air the reverse click does not take effect, so the gear stays forward.
		Do("click GamePlayWnd.OnClickedReverse");
		Assert.True(ControlManager.Instance.IsGearForward);

		// A drag of 200 to the right on the joystick steers right, and the yaw must end between 1
		// and 90 degrees.
		Do("send Joystick_NGUI OnDrag 200 0", "wait 1");
		Assert.True(ControlManager.Instance.RightPressed);
		float yaw = plane.body.rotation.eulerAngles.y;
		Assert.InRange(yaw, 1f, 90f);
		// Releasing the joystick zeroes its movement; holding the left arrow for 1 s then turns
		// the plane back, so the yaw falls below the value saved above.
		Do("send Joystick_NGUI OnPress false", "key LeftArrow down", "wait 1", "key LeftArrow up");
		Assert.Equal(Vector2.zero, Joystick_NGUI.Instance.PercentMovement);
		Assert.True(plane.body.rotation.eulerAngles.y < yaw);
	}

	[Fact]
	public void RingsCountInOrderAndOnlyAStopInTheLandingRingPasses()
	{
		Play(1);
		Persistent loops = Persistent.Instance;
		// Rings in child order: two flight rings, then the landing ring tagged LandingTrigger; the
		// Red object marks the ring to fly next.
		LoopScript[] rings = SceneLevelsSwitcher.Ins.CurentLevel.GetComponentsInChildren<LoopScript>();
		Do("wait 0.1");
		Assert.Equal(0, loops.CurrentLoopID);
		Assert.False(loops.HasGotAllLoops());
		Assert.True(rings[0].Red.activeSelf && !rings[1].Red.activeSelf);
		Assert.Equal("LandingTrigger", rings[2].tag);

		// 9 s at full throttle pass ring 0 and move the red marker to ring 1; 10 s more pass ring
		// 1 and leave the plane in the landing area, still playing.
		Do("slider 1", "wait 9");
		Assert.Equal(1, loops.CurrentLoopID);
		Assert.True(!rings[0].Red.activeSelf && rings[1].Red.activeSelf);
		Do("wait 10");
		Assert.Equal(2, loops.CurrentLoopID);
		Assert.True(loops.HasGotAllLoops());
		Assert.True(BodyTrigger.Instance.inLandingArea);
		Assert.True(GamemodeManager.Instance.IsPlaying);

		// Flying through the landing ring is not enough: only braking to a stop inside it ends
		// play with a pass, and the ring count resets to 0.
		Do("slider 0", "click GamePlayWnd.OnPressedBrake", "wait 4");
		Assert.False(GamemodeManager.Instance.IsPlaying);
		Assert.True(Shown(WndCtrl.Instance.LevelPassedWndObj));
		Assert.Equal(0, loops.CurrentLoopID);
	}

	[Fact]
	public void PassingSavesStarsUnlocksTheNextLevelAndNextPlaysIt()
	{
		Play(1);
		FlyRingCourse();
		LevelPassedWnd passed = WndCtrl.Instance.LevelPassedWndObj;
		Assert.True(Shown(passed));
		// A full-time run that catches the star rates 3, and GetLastUnlockedLevel becomes 1, the
		// zero-based index of item 2.
		Assert.Equal(3, StarManager.Instance.SaveData[0].LevelData[0].LevelStarRating);
		Assert.Equal(1, GameData.Instance.GetLastUnlockedLevel());
		Assert.True(passed.Star_3_ON.enabled && !passed.Star_3_OFF.enabled);
		Assert.True(PassRewardScreen.Instance.WinStar3.enabled);
		// the Cessna needs level 1 passed: its button replaces Next
		Assert.True(passed.BtnNewPlaneUnlockedObj.activeSelf && !passed.BtnToHideOnNewPlane.activeSelf);

		// A second pass after the plane is already unlocked hides the notice and brings Next back;
		// Next then opens level 1, the Level_Race scene.
		Do("click LevelPassedWnd.OnClickedMainmenu");
		Play(1);
		FlyRingCourse();
		Assert.True(!passed.BtnNewPlaneUnlockedObj.activeSelf && passed.BtnToHideOnNewPlane.activeSelf);
		Do("click LevelPassedWnd.OnClickedPlayNext", "wait 1");
		Assert.Equal(1, GamemodeManager.Instance.CurrentLevel);
		Assert.True(GamemodeManager.Instance.IsPlaying);
		Assert.Equal("Level_Race", SceneLevelsSwitcher.Ins.CurentLevel.name);
	}

	[Fact]
	public void RollingOntoTheCliffsCrashesAndRetryStartsAfresh()
	{
		// the gameplay window, hidden for a while, stays away once the failed window is up
		Play(1);
		// The 30 s at full throttle carry the plane off the course into the cliffs; the crash
		// removes the plane and counts one crash without a victory.
		Do("slider 1", "click WndCtrl.HideGameplayUItemprary 27", "wait 30");
		Assert.True(Shown(WndCtrl.Instance.LevelFailedWndObj) && !Shown(WndCtrl.Instance.GamePlayWndObj));
		Assert.False(GamemodeManager.Instance.IsPlaying);
		Assert.True(Motorcycle_Controller.Instance == null);
		Assert.Equal(1, Persistent.Instance.TotalCrashesWithoutVictory);

		// Retry builds a new plane at the start (z near 0), resets the ring count and the red
		// marker, and counts a second attempt.
		Do("click LevelFailedWnd.OnClickedRetryLevel", "wait 2");
		Motorcycle_Controller plane = Motorcycle_Controller.Instance;
		Assert.True(plane != null && !plane.crashed);
		Assert.True(GamemodeManager.Instance.IsPlaying);
		Assert.True(Shown(WndCtrl.Instance.GamePlayWndObj));
		Assert.InRange(plane.body.position.z, -0.5f, 0.5f);
		Assert.Equal(0, Persistent.Instance.CurrentLoopID);
		Assert.True(SceneLevelsSwitcher.Ins.CurentLevel.GetComponentsInChildren<LoopScript>()[0].Red.activeSelf);
		Assert.Equal(2, StarManager.Instance.SaveData[0].LevelData[0].LevelAttempts);

		// a second crash call spawns its effect at the wreck as the first did
		Do("wait 1", "click Motorcycle_Controller.OnCrash", "click Motorcycle_Controller.OnCrash");
		// show prints each object name with its count, so " x2 " confirms two separate effect
		// clones.
		Assert.Contains(" CrashEffect(Clone) x2 ", Do("show"));
	}

	[Fact]
	public void FlyingThroughTheStarCatchesItAndARestartBringsItBack()
	{
		Play(1);
		// The star is spawned as a clone at z 25, on the plane's path; 10.5 s of full throttle
		// reach it.
		GameObject star = GameObject.Find("BonusStar(Clone)");
		Assert.Equal(new Vector3(0f, 0f, 25f), star.transform.position);
		Do("slider 1", "wait 10.5");
		Assert.True(CtrlGamePlayCatchStar.Instance.GetStarCatched());
		Assert.True(GamePlayWnd.Instance.CathedStarObj.activeSelf);
		// The message appears 1 s after the catch, and the star is hidden 2 s after that.
		Do("wait 1");
		Assert.Equal("Good Job, you got a star!", GamePlayLineMessagesCtrl.Instance.MessageLabel.text);
		Do("wait 2");
		Assert.False(star.activeSelf);

		// Restart spawns a new star object instead of reactivating the old one, hence the check
		// that again differs from star.
		Do("click GamePlayWnd.OnClickedPause", "click PauseWnd.OnClickRestart", "wait 2");
		Assert.False(CtrlGamePlayCatchStar.Instance.GetStarCatched());
		Assert.False(GamePlayWnd.Instance.CathedStarObj.activeSelf);
		GameObject again = GameObject.Find("BonusStar(Clone)");
		Assert.True(again != null && again != star);
		Assert.Equal(new Vector3(0f, 0f, 25f), again.transform.position);
	}

	[Fact]
	public void HintsShowOnTheirTriggersAndGoAsThePlayerLearns()
	{
		// the ring course's zones: speed up at the start of the runway, stick up before the first ring
		Play(1);
		CtrlTutorial hints = CtrlTutorial.Instance;
		GamePlayLineMessagesCtrl line = GamePlayLineMessagesCtrl.Instance;
		// Just after the start the plane is in the runway's speed-up zone, so that hint and its
		// message show.
		Do("wait 0.1");
		Assert.True(hints.SpeedUpObj.activeSelf);
		Assert.Equal("Throttle up to build speed!", line.MessageLabel.text);
		// After 7 s of throttle the plane has left that zone and reached the stick-up zone before
		// the first ring.
		Do("slider 1", "wait 7");
		Assert.True(!hints.SpeedUpObj.activeSelf && hints.JoystickUpObj.activeSelf);
		Assert.Equal("Pull the flight stick down to take off!", line.MessageLabel.text);
		// 5.1 s later the stick hint is gone but the message line stays up; it closes 5 s after
		// that.
		Do("wait 5.1");
		Assert.False(hints.JoystickUpObj.activeSelf);
		Assert.True(line.MessageRoot.activeSelf);
		Do("wait 5");
		Assert.False(line.MessageRoot.activeSelf);

		// level 2 teaches the throttle: its hints show, its first goes once the plane rolls at 0.6 throttle
		PlayerPrefs.SetInt("LastUnlockedLevel", 1);
		Do("click GamePlayWnd.OnClickedPause", "click PauseWnd.OnClickExit");
		Do("click LevelSelectGridOneItem.OnItemClick #2", "wait 11");
		GameObject first = TutorialManager.Instance.Tutorials[0];
		Assert.True(first.activeSelf && TutorialManager.Instance.Tutorials[6].activeSelf);
		Assert.False(TutorialManager.Instance.Tutorials[7].activeSelf);
		// A throttle of 0.5 held for 3 s leaves the first hint up, while 0.6 removes it within 0.5
		// s, so the bar lies between the two.
		Do("slider 0.5", "wait 3");
		Assert.True(first.activeSelf);
		Do("slider 0.6", "wait 0.5");
		Assert.False(first.activeSelf);

		// cockpit level 3 shows the hints that Cockpit_PlaneScript takes away there
		PlayerPrefs.SetInt("LastUnlockedLevel", 2);
		Do("click GamePlayWnd.OnClickedPause", "click PauseWnd.OnClickExit", "click GamemodeManager.SetMode 1");
		Do("click LevelSelectGridOneItem.OnItemClick #3", "wait 4");
		GameObject cockpitFirst = TutorialManager.Instance.TutorialsCockpit[0];
		Assert.True(cockpitFirst.activeSelf);
		Do("click Cockpit_PlaneScript.SetEngine true", "wait 1.5");
		Assert.False(cockpitFirst.activeSelf);
	}

	[Fact]
	public void CamerasSwitchFromTheHangarToTheFlightAndFollowThePlane()
	{
		CamerasCtrl cams = CamerasCtrl.Instance;
		Assert.True(cams.HangarCamera.enabled && !cams.GamePlayPlaneCamera.enabled && !cams.MapCamera.enabled);
		// A mouse drag of 2 on the first axis turns the hangar camera to yaw 30, to one decimal,
		// within one 0.02 s frame.
		Do("mouse 2 0", "wait 0.02");
		Assert.Equal(30f, cams.HangarCamera.transform.eulerAngles.y, 1);

		Play(1);
		// Starting a level deactivates the hangar camera's object and enables the flight, map and
		// skybox cameras.
		Assert.False(cams.HangarCamera.gameObject.activeSelf);
		Assert.True(cams.GamePlayPlaneCamera.enabled && cams.MapCamera.enabled && cams.SkyBoxCamera.enabled);
		Do("slider 1", "wait 5");
		CameraFollow follow = CameraFollow.Instance;
		Motorcycle_Controller plane = Motorcycle_Controller.Instance;
		// After 5 s of flight the follow camera is within 1.5 of the forward target, and the audio
		// listener moves with it.
		Assert.True(Vector3.Distance(follow.transform.position, plane.camTargPosForward.position) < 1.5f);
		Assert.True(Vector3.Distance(cams.Listener.transform.position, follow.transform.position) < 1f);
		// NextCameraMode steps from mode 0 to 1, the first-person view, which sits within 0.2 of
		// its own target.
		Do("click CameraFollow.NextCameraMode", "wait 0.1");
		Assert.Equal(1, follow.CurCameraMode);
		Assert.True(Vector3.Distance(follow.transform.position, plane.camTargPosFirstPerson.position) < 0.2f);

		// the map: one finger pans it, two fingers pinch-zoom it
		Camera map = cams.MapCamera;
		Vector3 from = map.transform.position;
		// A one-finger drag from x 600 to 528 (72 px to the left) moves the map 10 units to the
		// right in x.
		Do("touch 600 300", "wait 0.02", "touch 528 300", "wait 0.02", "touch none", "wait 0.02");
		Assert.Equal(from.x + 10f, map.transform.position.x, 1);
		// Two fingers going from 200 px apart (540 to 740) to 400 px apart (440 to 840) set the
		// orthographic size to 25.
		Do("touch 540 360 740 360", "wait 0.02", "touch 440 360 840 360", "wait 0.02", "touch none");
		Assert.Equal(25f, map.orthographicSize, 1);

		// in first person with no mode picked the camera still follows
		Do("click CameraFollow.SetFirstPersonView", "click GamemodeManager.SetMode -1", "wait 0.1");
		Assert.DoesNotContain(Log, line => line.Contains("CameraFollow.FixedUpdate"));
	}

	[Fact]
	public void SoundsFollowTheMenusAndTheFlight()
	{
		CtrlSnd snd = CtrlSnd.Instance;
		Assert.True(snd.SndMenuMusic.isPlaying);
		// Opening the planes window plays the click sound; returning and starting a level stops
		// the menu music.
		Do("click MainMenu.OnClickPlayGame");
		Assert.True(snd.SndButtonMenuClick.isPlaying);
		Do("click PlanesSelectWnd.OnClickedmainMenu");
		Play(1);
		Assert.False(snd.SndMenuMusic.isPlaying);

		// Heard returns at the first poll where its sound plays, so each window below counts from
		// the previous success: gear within 3 s, pop within 8, star catch within 4, crash within
		// 20.
		Do("slider 1");
		Assert.True(Heard(SoundHandler.self.clip_gear_down, 3));
		Assert.True(Motorcycle_Controller.Instance.audioSource.isPlaying);
		Assert.True(Heard(SoundHandler.self.clip_pop, 8));
		Assert.True(Heard(snd.SndBonusCatch, 4));
		Assert.True(Heard(snd.SndPlayerCrush, 20));
		Assert.True(snd.SndLevelFail.isPlaying);
		Do("click LevelFailedWnd.OnClickedMainMenu");
		Assert.True(snd.SndMenuMusic.isPlaying);
		// Disabling and then re-enabling sounds must leave the listener unpaused at full volume.
		Do("click CtrlSnd.DisableAllSounds", "click CtrlSnd.EnableAllSounds");
		Assert.True(!AudioListener.pause && AudioListener.volume == 1f);
	}

	/// Runs up to the seconds in steps of 0.1 s and tells whether the sound was heard meanwhile.
	static bool Heard(AudioSource sound, float seconds)
	{
		// Each step waits 0.1 s before polling, so a sound that plays and stops inside one step is
		// not seen; the step count is about seconds / 0.1, give or take one from float rounding of
		// t.
		for (float t = 0f; t < seconds; t += 0.1f)
		{
			Do("wait 0.1");
			if (sound.isPlaying)
				return true;
		}
		return false;
	}
}
