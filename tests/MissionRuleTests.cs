// Rules under the missions: pursuit distance bands, radar placement, mode requirements, a missed drop.
using UnityEngine;
using Xunit;

public class MissionRuleTests : GameTest
{
	/// <summary>
	/// Unlike MissionTests.Play, this waits a second after loading, so the countdown has begun.
	/// </summary>
	static void Play(int level)
	{
		PlayerPrefs.SetInt("controls_2", 1);
		Do("click GamemodeManager.LoadLevel " + level, "wait 1");
	}

	// during the countdown the CPU holds still, so it can be set at a distance ahead of the plane
	static void CpuAhead(float metres)
	{
		Vector3 plane = Motorcycle_Controller.Instance.transform.position;
		// The CPU is moved along world forward from the plane, so the distance equals metres as
		// long as both stay put during the countdown.
		CtrlCpuPlayer.Instance.CPUs[0].transform.position = plane + Vector3.forward * metres;
		// One short wait lets the pursuit check and the bars update from the new distance.
		Do("wait 0.05");
	}

	static void Near(Vector3 expected, Vector3 actual)
	{
		// A 5 cm tolerance; the message shows both vectors when it fails.
		Assert.True(Vector3.Distance(expected, actual) < 0.05f, expected + " != " + actual);
	}

	[Fact]
	public void PursuitWarnsInTheOuterBandsAndFailsOutsideTheLimits()
	{
		Play(2);
		GamePlayWnd wnd = GamePlayWnd.Instance;
		CpuAhead(20f);
		Assert.False(wnd.WarningLeft.activeSelf || wnd.WarningRight.activeSelf);
		// The bars are 0 at 21.5 m, halfway between 3 and 40, and fill over 18.5 m toward either
		// limit. At 20 m the right bar is (21.5 − 20) / 18.5 ≈ 0.08 and no warning shows.
		Assert.Equal(0.08f, wnd.RightSliderDistance.value, 2);
		Assert.False(CtrlSnd.Instance.WarningSnd.isPlaying);

		CpuAhead(35f);
		Assert.True(wnd.WarningLeft.activeSelf);
		Assert.False(wnd.WarningRight.activeSelf);
		// At 35 m the left bar is (35 − 21.5) / 18.5 ≈ 0.73. This band warns and plays the warning
		// sound.
		Assert.Equal(0.73f, wnd.LeftSliderDistance.value, 2);
		Assert.Equal(0f, wnd.RightSliderDistance.value);
		Assert.True(CtrlSnd.Instance.WarningSnd.isPlaying);

		CpuAhead(5f);
		Assert.True(wnd.WarningRight.activeSelf);
		Assert.False(wnd.WarningLeft.activeSelf);
		// At 5 m the right bar is (21.5 − 5) / 18.5 ≈ 0.89. The close warning shows but play goes
		// on.
		Assert.Equal(0.89f, wnd.RightSliderDistance.value, 2);
		Assert.True(GamemodeManager.Instance.IsPlaying);

		CpuAhead(2f);
		// At 2 m, below the 3 m limit, play stops and the failed window opens.
		Assert.False(GamemodeManager.Instance.IsPlaying);
		Assert.True(WndCtrl.Instance.LevelFailedWndObj.gameObject.activeSelf);

		// a retry arms the check again; too far fails as well
		Do("click LevelFailedWnd.OnClickedRetryLevel", "wait 1");
		// At 45 m the CPU is beyond the 40 m limit, so the retried run fails too.
		CpuAhead(45f);
		Assert.False(GamemodeManager.Instance.IsPlaying);
		Assert.True(WndCtrl.Instance.LevelFailedWndObj.gameObject.activeSelf);

		// a level without pursuit hides its bars
		Play(1);
		Assert.False(CtrlPursuit.Ins.IsNowPursuotMission);
		Assert.False(wnd.PursuitRootUI.activeSelf);
	}

	[Fact]
	public void RadarShowsTheCurrentRingAsFriendAndTheLastAsObjective()
	{
		Play(0);
		MeshRadar radar = MeshRadar.Instance;
		// In level 0 the last ring (2) is yellow, the middle ring (1) gray and the current ring
		// (0) green.
		Assert.Equal(Color.yellow, radar.BlipData[radar.GetBlipID(2)].BlipObject.GetComponent<UISprite>().color);
		Assert.Equal(Color.gray, radar.BlipData[radar.GetBlipID(1)].BlipObject.GetComponent<UISprite>().color);
		Assert.Equal(Color.green, radar.BlipData[radar.GetBlipID(0)].BlipObject.GetComponent<UISprite>().color);

		// a restart before ring 0 is passed marks it again
		Do("click GamePlayWnd.OnClickedPause", "click PauseWnd.OnClickRestart", "wait 1");
		Assert.Equal(Color.green, radar.BlipData[radar.GetBlipID(0)].BlipObject.GetComponent<UISprite>().color);
	}

	[Fact]
	public void RadarPlacesBlipsInRangeOrOnTheRim()
	{
		Play(0);
		MeshRadar radar = MeshRadar.Instance;
		Vector3 p = Motorcycle_Controller.Instance.transform.position;
		// Offsets map world x to blip x and world z to blip y. At zoom 1, 80 m reaches the 80-unit
		// rim: 30, 40 lies 50 m away and in range, 100 m is hidden, and −200 m is clamped to the
		// rim at −80.
		radar.SetBlip(10, p + new Vector3(30f, 0f, 40f), 1);
		radar.SetBlip(11, p + new Vector3(0f, 0f, 100f), 0);
		radar.SetBlip(12, p + new Vector3(0f, 0f, -200f), 2);
		Do("wait 0.05");
		GameObject friend = radar.BlipData[radar.GetBlipID(10)].BlipObject;
		GameObject enemy = radar.BlipData[radar.GetBlipID(11)].BlipObject;
		GameObject goal = radar.BlipData[radar.GetBlipID(12)].BlipObject;
		Assert.True(friend.activeSelf);
		Near(new Vector3(30f, 40f, 0f), friend.transform.localPosition);
		Assert.Equal(17, friend.GetComponent<UISprite>().width);
		Assert.False(enemy.activeSelf);
		Assert.True(goal.activeSelf);
		Near(new Vector3(0f, -80f, 0f), goal.transform.localPosition);

		// zoomed out to 1.5 the range is 120 m: the enemy shows, scaled; the rim stays at 80
		Do("click MeshRadar.ZoomOut", "wait 0.05");
		Assert.True(enemy.activeSelf);
		// At zoom 1.5, 100 m maps to 100 × 80 / 120 ≈ 66.7, and the blip shrinks from 17 to 11
		// wide.
		Assert.Equal(66.7f, enemy.transform.localPosition.y, 1);
		Assert.Equal(11, enemy.GetComponent<UISprite>().width);
		Near(new Vector3(0f, -80f, 0f), goal.transform.localPosition);

		// the same id moves its blip; a removed one hides
		int count = radar.BlipData.Count;
		radar.SetBlip(10, p + new Vector3(0f, 0f, -15f), 1);
		radar.RemoveBlip(12);
		Do("wait 0.05");
		Assert.Equal(count, radar.BlipData.Count);
		// The moved friend at −15 m maps to −15 / 1.5 = −10. The unchanged count shows id 10
		// reused its blip.
		Assert.Equal(-10f, friend.transform.localPosition.y, 1);
		Assert.False(goal.activeSelf);
	}

	[Fact]
	public void ModesOneAndThreeNeedTenStarsOfModesZeroAndTwo()
	{
		GamemodeManager gm = GamemodeManager.Instance;
		// Modes 0, 2 and 4 need nothing; 1 and 3 do. Out-of-range modes 5 and −1 are simply false.
		Assert.True(gm.CheckRequirements(0) && gm.CheckRequirements(2) && gm.CheckRequirements(4));
		Assert.False(gm.CheckRequirements(1) || gm.CheckRequirements(3));
		Assert.False(gm.CheckRequirements(5) || gm.CheckRequirements(-1));
		Assert.Equal(10, gm.CheckStarsNeeded(1));
		Assert.Equal(0, gm.CheckStarsNeeded(4));
		Assert.Equal("gamemodeOriginal", gm.GetModeStarsRequired(1));
		Assert.Equal("", gm.GetModeStarsRequired(2));
		Assert.Equal("Unknown gamemode selected!", gm.GetLockedReason(3));

		StarManager stars = StarManager.Instance;
		// Three stars on each of three levels give 9, one short of the 10 mode 1 needs.
		stars.UpdateStarRating(0, 0, 3);
		stars.UpdateStarRating(0, 1, 3);
		stars.UpdateStarRating(0, 3, 3);
		Assert.False(gm.CheckRequirements(1));
		Assert.Equal(1, gm.CheckStarsNeeded(1));
		Assert.Equal(2, gm.GetTotalLevelsComplete(0));

		// One more star reaches 10 and opens mode 1, while mode 3 stays locked. The total shows 10
		// of 12 possible, four levels times three, in two coloured tags.
		stars.UpdateStarRating(0, 2, 1);
		Assert.True(gm.CheckRequirements(1));
		Assert.Equal(0, gm.CheckStarsNeeded(1));
		Assert.False(gm.CheckRequirements(3));
		Assert.Equal(4, gm.GetTotalLevelsComplete(0));
		Assert.Equal("[94B43B]10[-] / [E32D2A]12[-]", gm.GetTotalStarCount(0));

		// PrepareLevel forces mode 0 and reloads the advert only for another level or mode
		string reload = "Log: AdMob_Manager: interstitial loaded (reload)";
		Do("click GamemodeManager.PrepareLevel 1", "wait 0.1");
		Assert.Contains(reload, Log);
		// Clearing the log separates the second PrepareLevel from the first, so the absent reload
		// belongs to that call alone.
		Log.Clear();
		Do("click GamemodeManager.SetMode 3", "click GamemodeManager.PrepareLevel 1", "wait 0.1");
		Assert.Equal(0, gm.CurrentGamemode);
		Assert.DoesNotContain(reload, Log);
	}

	[Fact]
	public void DropMissedOverTheZoneFailsTheLevel()
	{
		Play(3);
		// Full throttle; after 7 s the plane is over the drop zone and the drop button shows.
		Do("slider 1", "wait 7");
		GameObject pivot = GameObject.Find("DropZone").GetComponent<DropWaterCheckTrigger>().OvverideCamPivot;
		Assert.True(GamePlayWnd.Instance.DropAnyButton.activeSelf);

		// Letting the zone pass without dropping hides the button, keeps the drop camera off and
		// spawns no cargo. The missed message shows while play continues, and about three seconds
		// later the level fails.
		Do("wait 9.5");
		Assert.False(GamePlayWnd.Instance.DropAnyButton.activeSelf);
		Assert.False(pivot.activeSelf);
		Assert.DoesNotContain("Cargo(Clone)", Do("show"));
		Assert.Equal("You missed the drop zone!", GamePlayLineMessagesCtrl.Instance.MessageLabel.text);
		Assert.True(GamemodeManager.Instance.IsPlaying);

		Do("wait 3");
		Assert.True(WndCtrl.Instance.LevelFailedWndObj.gameObject.activeSelf);
	}
}
