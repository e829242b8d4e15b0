// Missions through the host's scene: race against a CPU, pursuit, drop, radar and minimap, game modes, cockpit.
using System.Linq;
using UnityEngine;
using Xunit;

public class MissionTests : GameTest
{
	// a returning player (controls already chosen) taps a level: what LevelSelectGridOneItem.OnItemClick calls
	static void Play(int level)
	{
		// The controls are set directly in prefs, so no controls window stops the level from
		// loading.
		PlayerPrefs.SetInt("controls_2", 1);
		Do("click GamemodeManager.LoadLevel " + level);
	}

	static bool Shown(GameObject go) { return go.activeInHierarchy; }

	/// <summary>
	/// Ratings are indexed by game mode first, then by level.
	/// </summary>
	static int Stars(int mode, int level) { return StarManager.Instance.SaveData[mode].LevelData[level].LevelStarRating; }

	[Fact]
	public void RaceCountsDownThenThePlayerBeatsTheCpu()
	{
		// the level wakes in the frame that brings the plane, so no Update of it runs without one
		Play(1);
		GameObject race = SceneLevelsSwitcher.Ins.Levels[1].gameObject;
		// Steps of 0.017 s, about one 60 Hz frame, stop as soon as the level object turns active.
		while (!race.activeSelf)
			Do("wait 0.017");
		Assert.NotNull(GameObject.FindGameObjectWithTag("Player"));
		Do("wait 0.5");
		GamePlayWnd wnd = GamePlayWnd.Instance;
		OneCPUController cpu = CtrlCpuPlayer.Instance.CPUs.Single();
		// Half a second in, the countdown shows 5 and the throttle slider is not yet on screen, so
		// "slider" reports that.
		Assert.Equal("5", wnd.CounterValue.text);
		Assert.Contains("not on screen", Do("slider 1"));
		// In a race the CPU carries no red mark; the pursuit test expects one.
		Assert.False(cpu.MarkRedObj.activeSelf);

		Do("wait 6");
		Assert.True(Shown(wnd.GOObject));
		// Once GO shows, the CPU is still at its start, 5 m to the side of the plane.
		Assert.Equal(new Vector3(5f, 0.5f, 0f), cpu.transform.position);
		Do("slider 1", "wait 4");
		Assert.False(Shown(wnd.CounterRoot));
		// Four seconds of full throttle after GO keep the CPU between 3 and 8 m along z.
		Assert.InRange(cpu.transform.position.z, 3f, 8f);

		Do("wait 20");
		// Winning gives three stars on level 1, raises the last unlocked level to 2 and clears the
		// CPU list.
		Assert.True(Shown(WndCtrl.Instance.LevelPassedWndObj.gameObject));
		Assert.Equal(3, Stars(0, 1));
		Assert.Equal(2, GameData.Instance.GetLastUnlockedLevel());
		Assert.Empty(CtrlCpuPlayer.Instance.CPUs);
	}

	[Fact]
	public void RaceIsLostWhenTheCpuCrossesTheFinishFirst()
	{
		Play(1);
		// Without throttle the CPU passes the finish at z 60 first, so the level fails with no
		// stars and no unlock.
		Do("wait 40");
		Assert.True(Shown(WndCtrl.Instance.LevelFailedWndObj.gameObject));
		Assert.True(CtrlCpuPlayer.Instance.CPUs.Single().transform.position.z > 60f);
		Assert.Equal(0, Stars(0, 1));
		Assert.Equal(0, GameData.Instance.GetLastUnlockedLevel());
	}

	[Fact]
	public void PursuitShowsTheDistanceBarsAndWarnsWhenTooClose()
	{
		Play(2);
		Do("wait 1");
		GamePlayWnd wnd = GamePlayWnd.Instance;
		Assert.True(Shown(wnd.PursuitRootUI));
		Assert.True(CtrlCpuPlayer.Instance.CPUs.Single().MarkRedObj.activeSelf);
		// 15 m from the CPU; the bars are 0 at the middle of 3..40 m
		Assert.Equal(15f, CtrlPursuit.Ins.CurrentDistance, 0);
		// At 15 m the right bar is (21.5 − 15) / 18.5 ≈ 0.35 and the left bar is empty.
		Assert.Equal(0.35f, wnd.RightSliderDistance.value, 2);
		Assert.Equal(0f, wnd.LeftSliderDistance.value);

		// Six seconds of countdown, then full throttle closes the gap to the 3–6 m band. The close
		// warning shows without ending play, and two seconds later the level is passed.
		Do("wait 6", "slider 1", "wait 21.75");
		Assert.InRange(CtrlPursuit.Ins.CurrentDistance, 3f, 6f);
		Assert.True(Shown(wnd.WarningRight));
		Assert.False(Shown(wnd.WarningLeft));
		Assert.True(GamemodeManager.Instance.IsPlaying);

		Do("wait 2");
		Assert.True(Shown(WndCtrl.Instance.LevelPassedWndObj.gameObject));
	}

	[Fact]
	public void DropMissionDropsOverTheZoneAndSpraysOnWater()
	{
		// a drop, then a restart before the zone is left: the new run starts the zone afresh
		Play(3);
		Do("wait 1", "slider 1", "wait 7", "click GamePlayWnd.OnClickedDrop", "wait 0.5", "click GamePlayWnd.OnClickedPause", "click PauseWnd.OnClickRestart");
		// The second run never drops, yet reports a miss, so the drop before the restart did not
		// carry over into it.
		Do("wait 1", "slider 1", "wait 18");
		Assert.Equal("You missed the drop zone!", GamePlayLineMessagesCtrl.Instance.MessageLabel.text);

		Do("click GamePlayWnd.OnClickedPause", "click PauseWnd.OnClickRestart", "wait 1", "slider 1", "wait 7");
		GamePlayWnd wnd = GamePlayWnd.Instance;
		GameObject pivot = GameObject.Find("DropZone").GetComponent<DropWaterCheckTrigger>().OvverideCamPivot;
		Assert.True(Shown(wnd.DropAnyButton));
		Assert.False(pivot.activeSelf);

		// Dropping over the zone spawns cargo and a water effect, logs ShowWaterGetter and turns
		// the drop camera on.
		Do("click GamePlayWnd.OnClickedDrop", "wait 4");
		Assert.Contains("Log: ShowWaterGetter", Log);
		Assert.True(pivot.activeSelf);
		Transform cam = pivot.GetComponentInChildren<Camera>().transform;
		// A dot above 0.99 means the drop camera points within about 8 degrees of the plane.
		Assert.True(Vector3.Dot(cam.forward, (Motorcycle_Controller.Instance.transform.position - cam.position).normalized) > 0.99f);
		Assert.Contains("Cargo(Clone)", Do("show"));
		Assert.Contains("WaterDropEffect(Clone)", Do("show"));

		Do("wait 5.5");
		Assert.Equal("Great drop!", GamePlayLineMessagesCtrl.Instance.MessageLabel.text);
		Assert.True(Motorcycle_Controller.Instance.GetComponent<WaterGetterTrigerListener>().OnWaterContactEffect.enableEmission);
		Assert.True(GamemodeManager.Instance.IsPlaying);

		Do("wait 3");
		Assert.True(Shown(WndCtrl.Instance.LevelPassedWndObj.gameObject));
		Assert.Equal(3, Stars(0, 3));
		// The drop camera outlives the pass and is off 7.5 s later.
		Assert.True(pivot.activeSelf);
		Do("wait 7.5");
		Assert.False(pivot.activeSelf);
	}

	[Fact]
	public void RadarTracksTheCpuAndTheMinimapMarksStartAndFinish()
	{
		Play(1);
		Do("wait 1");
		GameObject blip = MeshRadar.Instance.BlipDataCPU.Single().BlipObject;
		Assert.True(blip.activeSelf);
		// The CPU starts 5 m to the side, so at the default zoom its blip is at x 5, y 0.
		Assert.Equal(5f, blip.transform.localPosition.x, 1);
		Assert.Equal(0f, blip.transform.localPosition.y, 1);

		NewMiniMapCtrl map = NewMiniMapCtrl.Instance;
		// The minimap markers sit 100 units up over the start at z 0 and the finish at z 60; only
		// the first other-airport marker is shown.
		Assert.Equal(new Vector3(0f, 100f, 0f), map.FromMarker.transform.position);
		Assert.Equal(new Vector3(0f, 100f, 60f), map.ToMarker.transform.position);
		Assert.Equal(Vector3.one * 10f, map.ToMarker.transform.localScale);
		Assert.True(map.OtherAirPortMarkers[0].activeSelf);
		Assert.False(map.OtherAirPortMarkers[1].activeSelf);

		Do("wait 10");
		float ahead = CtrlCpuPlayer.Instance.CPUs[0].transform.position.z - Motorcycle_Controller.Instance.transform.position.z;
		Assert.True(ahead > 3f);
		// The blip's y follows how far ahead the CPU is, to within 0.1 m. The flown path has at
		// least 10 line points.
		Assert.InRange(blip.transform.localPosition.y, ahead - 0.1f, ahead + 0.1f);
		Assert.True(map.LineRendererObject.positionCount >= 10);
	}

	[Fact]
	public void GameModesSetModeLeaveTheLevelAndPrepareTheNext()
	{
		// Mode 4 is set before loading, so the attempt is recorded under SaveData[4].
		Do("click GamemodeManager.SetMode 4");
		Play(1);
		Do("wait 1");
		GamemodeManager gm = GamemodeManager.Instance;
		Assert.Equal(4, gm.CurrentGamemode);
		Assert.True(gm.IsPlaying);
		Assert.Equal(1, StarManager.Instance.SaveData[4].LevelData[1].LevelAttempts);

		// Leaving the level ends play, clears the CPUs and removes the Player-tagged object.
		Do("click GamemodeManager.SetInLevel false", "wait 0.1");
		Assert.False(gm.IsPlaying);
		Assert.Empty(CtrlCpuPlayer.Instance.CPUs);
		Assert.Null(GameObject.FindGameObjectWithTag("Player"));

		Log.Clear();
		// PrepareLevel 2 forces mode 0, sets level 2, shows its line message and reloads the
		// interstitial.
		Do("click GamemodeManager.PrepareLevel 2", "wait 0.1");
		Assert.Equal(0, gm.CurrentGamemode);
		Assert.Equal(2, gm.CurrentLevel);
		Assert.Equal("please CHECK!", GamePlayLineMessagesCtrl.Instance.MessageLabel.text);
		Assert.Contains("Log: AdMob_Manager: interstitial loaded (reload)", Log);
	}

	[Fact]
	public void CockpitPlaneFliesOnLevelZeroWithLeverGearAndLights()
	{
		// the picked plane flies in mode 0, the cockpit modes fly the cockpit plane
		PlayerPrefs.SetInt("LastUnlockedLevel", 2);
		// Level 2 unlocked lets the third plane be picked; mode 0 then flies it as Plane_Stunt.
		Do("click MainMenu.OnClickSelectPlanes", "wait 0.5", "click PlaneSelectOneItemGrid.OnItemClick #3");
		Play(2);
		Do("wait 2");
		Assert.Equal("Plane_Stunt(Clone)", Motorcycle_Controller.Instance.transform.root.name);
		// Exiting and switching to mode 1 makes level 0 fly the cockpit plane, with its cockpit
		// shown and the engine off.
		Do("click GamePlayWnd.OnClickedPause", "click PauseWnd.OnClickExit", "click GamemodeManager.SetMode 1");
		Play(0);
		Do("wait 2");
		Cockpit_PlaneScript plane = Cockpit_PlaneScript.Instance;
		Assert.True(Shown(CockpitManager.Instance.CockpitObj));
		Assert.Equal(300f, plane.timeAllowed);
		Assert.False(plane.EngineStarted);

		// the lever stays locked until the door is
		Do("send Lever_3DNGUI OnDrag 0 200");
		Assert.Equal(0f, ControlManager.Instance.ThrottleAmount);
		// The door is closed first, so the same drag then sets full throttle; with the engine on,
		// the plane gains speed within 3 s.
		Do("click Cockpit_PlaneScript.ChangeDoorState true false", "send Lever_3DNGUI OnDrag 0 200", "click Cockpit_PlaneScript.SetEngine true", "wait 3");
		Assert.Equal(1f, ControlManager.Instance.ThrottleAmount);
		Assert.True(plane.forwardSpeed > 1f);

		// Clicking the gear stick sets it to reverse.
		Do("send GearStick_DrivingGear3D OnClick");
		Assert.False(ControlManager.Instance.IsGearForward);
		// a short drag back goes on from where the click put the lever
		Do("send GearStick_DrivingGear3D OnDrag -10 0", "send GearStick_DrivingGear3D OnDragEnd");
		Assert.False(ControlManager.Instance.IsGearForward);

		// gear up on the ground: the low-altitude light flashes after 3 s
		GameObject light = CockpitLightManager.Instance.Lights[0];
		// Gear up on the ground lights the warning after 3 s, it is off again 0.2 s later, and
		// lowering the gear keeps it off.
		Do("click Cockpit_PlaneScript.ChangeLandingGearState false", "wait 3.1");
		Assert.True(light.activeSelf);
		Do("wait 0.2");
		Assert.False(light.activeSelf);
		Do("click Cockpit_PlaneScript.ChangeLandingGearState true", "wait 0.5");
		Assert.False(light.activeSelf);

		// the cockpit view goes with its plane; the next flight starts with the lever locked at idle
		Do("click GamePlayWnd.OnClickedPause", "click PauseWnd.OnClickExit", "wait 0.1");
		Assert.False(Shown(CockpitManager.Instance.CockpitObj));
		Play(3);
		// On the next cockpit level the same drag leaves the lever at 0, so it starts locked
		// again.
		Do("wait 2", "send Lever_3DNGUI OnDrag 0 200");
		Assert.Equal(0f, Lever_3DNGUI.Instance.PercentMovement.y);
		Assert.Equal("Level_CockpitRings3", SceneLevelsSwitcher.Ins.CurentLevel.name);
	}
}
