// Rules the flight jobs rest on: the time star, the timer warning, the plane unlock bands, the last level's Next, fail counters, the no-fly zone.
using UnityEngine;
using Xunit;

public class FlightRuleTests : GameTest
{
	/// <summary>
	/// Reuses FlightTests' route into a level, so both classes start levels the same way: controls
	/// preset, menus clicked through, then a 4 s wait.
	/// </summary>
	static void Play(int item) { FlightTests.Play(item); }

	[Fact]
	public void NoTimeLeftCostsTheThirdStar()
	{
		Play(1);
		// With only 1 s on the clock the time runs out early in the course, yet the level still
		// passes (asserted below), so the one star lost is the time star.
		Motorcycle_Controller.Instance.timeLeft = 1f;
		FlightTests.FlyRingCourse();
		LevelPassedWnd passed = WndCtrl.Instance.LevelPassedWndObj;
		Assert.True(passed.gameObject.activeSelf);
		// SaveData[0].LevelData[0] is the level that Play(1) opens; its rating is 2 here instead
		// of the 3 that a full-time run earns in FlightTests.
		Assert.Equal(2, StarManager.Instance.SaveData[0].LevelData[0].LevelStarRating);
		Assert.True(passed.Star_2_ON.enabled && !passed.Star_3_ON.enabled && passed.Star_3_OFF.enabled);
		Assert.True(PassRewardScreen.Instance.WinStar2.enabled && !PassRewardScreen.Instance.WinStar3.enabled);
	}

	[Fact]
	public void TimerTurnsRedUnderAMinuteAndClearsAtZero()
	{
		Play(1);
		GamePlayWnd hud = GamePlayWnd.Instance;
		// 60.4 s minus the 0.2 s wait leaves 60.2, shown as "60" with no warning; one more second
		// leaves 59.2, shown as "59", the first whole value under a minute, and the red warning
		// turns on.
		Motorcycle_Controller.Instance.timeLeft = 60.4f;
		Do("wait 0.2");
		Assert.Equal("60", hud.TimerValueLabel.text);
		Assert.False(hud.RedWarningTimerObj.activeSelf);
		Do("wait 1");
		Assert.Equal("59", hud.TimerValueLabel.text);
		Assert.True(hud.RedWarningTimerObj.activeSelf);
		// After 59 more seconds about 0.2 s is left, already shown as "0", and the warning is off;
		// two more seconds take the time past zero, but the label holds at 0 and the level keeps
		// playing.
		Do("wait 59");
		Assert.Equal("0", hud.TimerValueLabel.text);
		Assert.False(hud.RedWarningTimerObj.activeSelf);
		Do("wait 2");
		Assert.Equal("0", hud.TimerValueLabel.text);
		Assert.True(GamemodeManager.Instance.IsPlaying);
	}

	[Fact]
	public void NewPlaneNoticeShowsOnceForEachStarBand()
	{
		// planes of mode 0 need 0, 3, 6 and 9 stars
		LevelPassedWnd passed = WndCtrl.Instance.LevelPassedWndObj;
		// Totals are fed in rising order; the notice shows only on the first total that reaches a
		// band (3, 6, 9) and not on 5, 8 or 20, which cross no new band.
		int[] totals = { 2, 3, 5, 6, 8, 9, 20 };
		bool[] shown = { false, true, false, true, false, true, false };
		for (int i = 0; i < totals.Length; i++)
		{
			passed.SetCurrentStars(totals[i]);
			Assert.True(shown[i] == passed.BtnNewPlaneUnlockedObj.activeSelf, totals[i] + " stars");
		}
		// One PopShowed key per band plane (1 to 3) is left behind once its notice has shown;
		// plane 0 needs 0 stars and gets no notice.
		Assert.True(PlayerPrefs.HasKey("PopShowed_1") && PlayerPrefs.HasKey("PopShowed_2") && PlayerPrefs.HasKey("PopShowed_3"));
	}

	[Fact]
	public void NextOnTheLastLevelDoesNothing()
	{
		// LastUnlockedLevel 3 makes the fourth grid item playable; this test treats that item as
		// the last level.
		PlayerPrefs.SetInt("LastUnlockedLevel", 3);
		Play(4);
		// This level's course: full throttle, the drop button, then 22 s until the passed window
		// is up.
		Do("slider 1", "click GamePlayWnd.OnClickedDrop", "wait 22");
		LevelPassedWnd passed = WndCtrl.Instance.LevelPassedWndObj;
		Assert.True(passed.gameObject.activeSelf && passed.BtnToHideOnNewPlane.activeSelf);
		// Passing the last level unlocks nothing further, so the counter stays at 3.
		Assert.Equal(3, GameData.Instance.GetLastUnlockedLevel());
		// Clearing the log lets the check at the end see only what the Next click caused.
		Log.Clear();
		Do("click LevelPassedWnd.OnClickedPlayNext", "wait 2");
		Assert.True(passed.gameObject.activeSelf);
		// CurrentLevel is zero-based: item 4 is level 3, and it stays 3 because Next loads
		// nothing.
		Assert.Equal(3, GamemodeManager.Instance.CurrentLevel);
		Assert.False(GamemodeManager.Instance.IsPlaying || GamemodeManager.Instance.IsLoading);
		Assert.DoesNotContain(Log, line => line.Contains("LoadLevel"));
	}

	[Fact]
	public void EightCrashesAskForControlsAgainAndEveryThirdRestartReloadsTheAd()
	{
		Play(1);
		WndCtrl wnd = WndCtrl.Instance;
		// Each round flies 1.5 s, crashes, retries and waits 1 s; the window check at the top of
		// the round also covers the state after crash seven.
		for (int i = 1; i <= 8; i++)
		{
			Assert.False(wnd.SettingsControlsWndObj.gameObject.activeSelf);
			Do("wait 1.5", "click BodyTrigger.doCrash 0", "click LevelFailedWnd.OnClickedRetryLevel", "wait 1");
		}
		// After the eighth crash controls_2 is -2, the crash count has reset to 0, and the
		// controls window is open with the game paused.
		Assert.Equal(-2, PlayerPrefs.GetInt("controls_2"));
		Assert.Equal(0, Persistent.Instance.TotalCrashesWithoutVictory);
		Assert.True(wnd.SettingsControlsWndObj.gameObject.activeSelf && PauseGame.Instance.GetPause());
		// Eight restarts with a reload on every third one give reloads at restarts 3 and 6, hence
		// 2 log lines.
		Assert.Equal(2, Log.FindAll(line => line.EndsWith("interstitial loaded (reload)")).Count);
	}

	[Fact]
	public void TenSecondsInANoFlyZoneCrashUnlessThePlaneLeaves()
	{
		// After the first 1.5 s the plane spends 9.5 s in the zone, then 0.1 s out, then 9.5 s in
		// again; no crash means leaving the zone restarted the ten-second count.
		Play(1);
		Motorcycle_Controller plane = Motorcycle_Controller.Instance;
		Do("wait 1.5");
		plane.isPlayerInNoFlyZone = true;
		Do("wait 9.5");
		plane.isPlayerInNoFlyZone = false;
		Do("wait 0.1");
		plane.isPlayerInNoFlyZone = true;
		Do("wait 9.5");
		Assert.False(plane.crashed);
		// One more second makes 10.5 s in the zone since re-entry, past ten, so the plane crashes.
		Do("wait 1");
		// The crash can remove the plane (FlightTests sees Instance become null after a crash), so
		// the test accepts either a missing or a crashed plane.
		Assert.True(plane == null || plane.crashed);
		Assert.True(WndCtrl.Instance.LevelFailedWndObj.gameObject.activeSelf);
	}
}
