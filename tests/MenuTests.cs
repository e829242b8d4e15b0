// Menu jobs through the host's scene: main menu, plane and level selection, controls, pause, PlaneManager, small behaviours.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Shared helpers for the menu tests, built on GameTest's Do and Log, which drive and record the
/// host's scene.
/// </summary>
public abstract class MenuTest : GameTest
{
	protected static void Reboot()
	{
		// The log is cleared before booting, so assertions after a Reboot only see messages
		// written by this boot.
		Log.Clear();
		Scenes.Boot();
		Debug.Silent = true;
		// The engine runs for Program.BootSeconds so that the scene the caller reads is the one
		// after start-up has had that much simulated time.
		Engine.Run(Program.BootSeconds);
	}

	/// <summary>
	/// activeInHierarchy treats a component whose own object is active but whose parent is inactive
	/// as hidden.
	/// </summary>
	protected static bool Shown(Component c) { return c.gameObject.activeInHierarchy; }

	/// <summary>
	/// Main menu Play, then the plane window's Play, lands on the level selection window.
	/// </summary>
	protected static void OpenLevels() { Do("click MainMenu.OnClickPlayGame", "click PlanesSelectWnd.OnClickedPlay"); }

	protected static LevelSelectGridOneItem[] LevelItems()
	{
		// Without the includeInactive flag, only the active level items are returned.
		return WndCtrl.Instance.LevelSelectWndObj.GridLevelsRoot.GetComponentsInChildren<LevelSelectGridOneItem>();
	}

	/// Plays level n with controls chosen and no advert in the way.
	protected static void StartLevel(int n)
	{
		// With controls already chosen, the level unlocked and the interstitial cancelled, the
		// click below starts play instead of stopping at a popup or an advert.
		Do("click GameData.SetControls 1", "click GameData.UnlockLevel " + n, "click AdMob_Manager.CancelInterstitial");
		OpenLevels();
		// The item index is n + 1, so level 0 is item #1. The one-second wait lets the level come
		// up before the caller looks at it.
		Do("click LevelSelectGridOneItem.OnItemClick #" + (n + 1), "wait 1");
	}
}

public class MenuTests : MenuTest
{
	[Fact]
	public void MainMenuCountsSavedProgressAndItsButtonsOpenWindows()
	{
		// Prefs are written before Reboot so that the boot reads them as saved progress.
		PlayerPrefs.SetInt("LastUnlockedLevel", 2);
		PlayerPrefs.SetString("StarManagerSaveData", "3:1,2:1");
		Reboot();
		string menu = Do("show");
		// Each counter is matched with its trailing newline, so a longer value such as "Stars: 50"
		// cannot pass for "Stars: 5".
		foreach (string counter in new[] { "Stars: 5", "LevelsPassed: 2", "LevelsAll: 4", "PlanesUnlocked: 3", "PlanesAll: 3" })
			Assert.Contains(counter + "\n", menu);

		// Settings and More Games are both opened from the start window; the second logs the store
		// URL it opens.
		Do("click MainMenu.OnClickSettings", "click MainMenu.OnClickMoreGames");
		Assert.True(Shown(WndCtrl.Instance.SettingsControlsWndObj) && Shown(WndCtrl.Instance.StartAppWndObj));
		Assert.Contains("Log: Application.OpenURL: https://play.google.com/store/apps/developer?id=Example", Log);
		Do("click MainMenu.OnClickSelectPlanes");
		Assert.True(Shown(WndCtrl.Instance.PlanesSelectWnd));
		// Selecting planes replaces both the start window and the settings window.
		Assert.False(Shown(WndCtrl.Instance.StartAppWndObj) || Shown(WndCtrl.Instance.SettingsControlsWndObj));
	}

	[Fact]
	public void PlaneSelectionRefusesLockedPlaneThenSelectsAndSavesUnlockedOne()
	{
		PlanesSelectWnd wnd = WndCtrl.Instance.PlanesSelectWnd;
		// The short wait lets the plane grid build before item #2, the second plane, is clicked.
		Do("click MainMenu.OnClickPlayGame", "wait 0.1", "click PlaneSelectOneItemGrid.OnItemClick #2");
		Assert.True(wnd.PlaneSelectBlockPopup.activeSelf);
		Assert.Equal("You can't select Cessna. Before need be passed level 1", wnd.PlaneSelectPopupLabelBlocked.text);
		// A refused selection leaves the saved plane at "piper".
		Assert.Equal("piper", PlayerPrefs.GetString("KeyCurrentPlane"));

		// Returning to the main menu and reopening the plane window rebuilds the grid, so the new
		// unlock state is shown before the same item is clicked again.
		Do("click PlanesSelectWnd.OnClickedPopupBlockedOK", "click GameData.UnlockLevel 1", "click PlanesSelectWnd.OnClickedmainMenu",
			"click MainMenu.OnClickSelectPlanes", "wait 0.1", "click PlaneSelectOneItemGrid.OnItemClick #2");
		Assert.False(wnd.PlaneSelectBlockPopup.activeSelf);
		Assert.True(wnd.PlaneSelectOKPopup.activeSelf);
		Assert.Equal("cessna", PlayerPrefs.GetString("KeyCurrentPlane"));
		Assert.Contains("hangar: Hangar_Cessna\n", Do("show"));
		// The marked flags are read in child order, so only the clicked second plane may show its
		// mark.
		bool[] marked = wnd.GetComponentsInChildren<PlaneSelectOneItemGrid>().Select(i => i.MarkedSprite.gameObject.activeSelf).ToArray();
		Assert.Equal(new[] { false, true, false }, marked);
		// The OK popup closes by itself; 2.1 s leaves a margin past a two-second delay.
		Do("wait 2.1");
		Assert.False(wnd.PlaneSelectOKPopup.activeSelf);
		// After a reboot the hangar still shows the Cessna, so the choice was saved and not only
		// held in memory.
		Reboot();
		Assert.Contains("hangar: Hangar_Cessna\n", Do("show"));
	}

	[Fact]
	public void LevelSelectionShowsStarsAndLocksAndPlaysAfterTheAdvert()
	{
		// Level 0 of mode 0 gets two stars before the grid is built, so the first item must show
		// exactly two stars.
		Do("click StarManager.UpdateStarRating 0 0 2");
		OpenLevels();
		LevelSelectGridOneItem[] items = LevelItems();
		Assert.Equal(4, items.Length);
		Assert.True(items[0].Star_2_ON.enabled && !items[0].Star_3_ON.enabled && !items[0].isLocked && items[0].LastUnlockedSprite.gameObject.activeSelf);
		// A locked item hides its star slots and has no last-unlocked marker; only the first item
		// carries that marker.
		Assert.True(items[1].isLocked && !items[1].Star_1_OFF.gameObject.activeSelf && !items[1].LastUnlockedSprite.gameObject.activeSelf);
		// opened again, the window keeps one item a level
		Do("click LevelSelectWnd.OnClickMainMenu");
		OpenLevels();
		Do("wait 0.1");
		// Inactive items are counted here too, so hidden leftovers from the first opening would
		// push the count above 4.
		Assert.Equal(4, WndCtrl.Instance.LevelSelectWndObj.GridLevelsRoot.gameObject.GetComponentsInChildren<LevelSelectGridOneItem>(true).Length);

		// With no index, the click goes to the first item. After 2.5 s the interstitial and
		// loading overlay are up but play has not started; one more second clears the overlay and
		// play starts.
		Do("click LevelSelectGridOneItem.OnItemClick", "wait 2.5");
		Assert.Contains("Log: AdMob_Manager: interstitial shown", Log);
		Assert.True(NGUI_ScreenManager.Instance.LoadingAdvert.activeSelf);
		Assert.False(GamemodeManager.Instance.IsPlaying);
		Do("wait 1");
		Assert.False(NGUI_ScreenManager.Instance.LoadingAdvert.activeSelf);
		Assert.True(GamemodeManager.Instance.IsPlaying && Shown(WndCtrl.Instance.GamePlayWndObj));
	}

	[Fact]
	public void ControlsSettingsSaveTheChoiceShowTheSavedPopupAndClose()
	{
		SettingsControlsWnd wnd = WndCtrl.Instance.SettingsControlsWndObj;
		Do("click MainMenu.OnClickSettings");
		// On a fresh start neither control is marked until one is chosen.
		Assert.False(wnd.MarkedTilt.gameObject.activeSelf || wnd.MarkedJoystick.gameObject.activeSelf);
		Do("click SettingsControlsWnd.OnClickedSetTilt");
		// Tilt is stored as 2 under controls_2 and also sets the accelerometer flag on Persistent.
		Assert.Equal(2, PlayerPrefs.GetInt("controls_2"));
		Assert.True(Persistent.Instance.isAccelerometerControls);
		Assert.True(wnd.MarkedTilt.gameObject.activeSelf && !wnd.MarkedJoystick.gameObject.activeSelf && wnd.PopupSavedOk.activeSelf);
		// About three seconds after saving, the settings window and its popup close and the start
		// window is shown again.
		Do("wait 3.1");
		Assert.False(Shown(wnd) || wnd.PopupSavedOk.activeSelf);
		Assert.True(Shown(WndCtrl.Instance.StartAppWndObj));
	}

	[Fact]
	public void PauseWindowStopsTheGameAndResumes()
	{
		StartLevel(0);
		Do("click GamePlayWnd.OnClickedPause", "wait 1");
		Assert.True(Shown(WndCtrl.Instance.PauseWndObj) && !Shown(WndCtrl.Instance.GamePlayWndObj));
		Assert.True(PauseGame.Instance.GetPause());
		// timeLeft is read while paused; a further second of waiting must leave it unchanged.
		float left = Motorcycle_Controller.Instance.timeLeft;
		Do("wait 1");
		Assert.Equal(left, Motorcycle_Controller.Instance.timeLeft);

		Do("click PauseWnd.OnClickResume", "wait 1");
		Assert.True(Shown(WndCtrl.Instance.GamePlayWndObj) && !Shown(WndCtrl.Instance.PauseWndObj));
		Assert.False(PauseGame.Instance.GetPause());
		// After resuming and waiting one second, timeLeft should drop by about 1. The ±0.1 range
		// allows for frame steps.
		Assert.InRange(Motorcycle_Controller.Instance.timeLeft, left - 1.1f, left - 0.9f);
	}

	[Fact]
	public void PlaneManagerSavesTheEquippedPlaneOnceItsStarsAreCollected()
	{
		// Without stars the request to equip plane 1 in slot 0 is refused and the selection stays
		// 0.
		Do("click PlaneManager.EquipSelectedPlane 0 1");
		Assert.Equal(0, PlaneManager.Instance.GetSelectedPlane(0));
		// Three stars on level 0 make the same equip request succeed.
		Do("click StarManager.UpdateStarRating 0 0 3", "click PlaneManager.EquipSelectedPlane 0 1");
		Assert.Equal(1, PlaneManager.Instance.GetSelectedPlane(0));
		Do("click MainMenu.OnClickSelectPlanes");
		// Lock icons for planes 0 and 1 are off and for planes 2 and 3 are on.
		Assert.Equal(new[] { false, false, true, true }, PlaneManager.Instance.PlaneLockIcons.Select(l => l.enabled).ToArray());
		// The selection survives a reboot, so it was saved.
		Reboot();
		Assert.Equal(1, PlaneManager.Instance.GetSelectedPlane(0));
	}

	// ---- small behaviours ----

	[Fact]
	public void CoinBobsAndSpins()
	{
		StartLevel(0);
		Transform coin = Active<Coin>().transform;
		Vector3 up = coin.up;
		Do("wait 0.5");
		// A dot product of 0.5 between the old and new up vectors means the coin has turned 60
		// degrees in half a second.
		Assert.Equal(0.5f, Vector3.Dot(up, coin.up), 2);
		// over one bob (2π/3 s) it reaches 0.05 below and above its place at 1
		float[] heights = Enumerable.Range(0, 21).Select(i => { Do("wait 0.1"); return coin.localPosition.y; }).ToArray();
		Assert.Equal(0.95f, heights.Min(), 2);
		Assert.Equal(1.05f, heights.Max(), 2);
	}

	[Fact]
	public void RotatingTurnsTheWindsock()
	{
		StartLevel(0);
		Transform sock = Active<ParticleFX01.Rotating>().transform;
		float y = sock.eulerAngles.y;
		Do("wait 0.5");
		Assert.Equal("Windsock", sock.name);
		// Adding 360 before the modulo keeps a turn that wraps past zero positive: from 340 to 25
		// gives (25 − 340 + 360) % 360 = 45, so the windsock turns 90 degrees a second.
		Assert.Equal(45f, (sock.eulerAngles.y - y + 360f) % 360f, 1);
	}

	[Theory]
	[InlineData("Background [texture at 0 0 size 1280 x 720]")]	// FitToScreen
	[InlineData("Logo [texture at 480 210 size 320 x 150]")]		// GUITexScale
	[InlineData("Overlay [texture at 0 0 size 1280 x 720]")]		// Fullscreen
	public void SplashTexturesAreSizedToTheScreen(string texture)
	{
		// Each case shows the loading overlay and looks for one texture's rectangle on a 1280 x
		// 720 screen, matched as a whole line.
		Assert.Contains(texture + "\n", Do("click WndCtrl.ShowLoadingOverlay true", "show"));
	}

	[Fact]
	public void CtrlEffectsSpawnsTheCrashEffectWhereThePlaneCrashedAndDestroyAfterTimeRemovesIt()
	{
		// The crash effect is spawned at the position passed in.
		CtrlEffects.Instance.PlayerCrush(new Vector3(5f, 1f, 2f));
		Assert.True(GameObject.Find("CrashEffect(Clone)").transform.position == new Vector3(5f, 1f, 2f));
		// The effect still exists after 2.9 s and is gone by 3.1 s, which places its lifetime
		// around three seconds.
		Do("wait 2.9");
		Assert.NotNull(GameObject.Find("CrashEffect(Clone)"));
		Do("wait 0.2");
		Assert.Null(GameObject.Find("CrashEffect(Clone)"));
	}

	[Fact]
	public void FlashControllerMarksTheFirstLevelNewUntilItHasStars()
	{
		FlashController flash = WndCtrl.Instance.StartAppWndObj.GetComponentInChildren<FlashController>();
		// Yellow marks the first level as new while it has no stars.
		Assert.Equal(Color.yellow, flash.LevelLabel.color);
		// After one star, going to the planes window and back refreshes the start window, and both
		// label and border turn white.
		Do("click StarManager.UpdateStarRating 0 0 1", "click MainMenu.OnClickSelectPlanes", "click PlanesSelectWnd.OnClickedmainMenu");
		Assert.Equal(Color.white, flash.LevelLabel.color);
		Assert.Equal(Color.white, flash.LevelBorderSprite.color);
	}

	[Fact]
	public void PlaneDistanceShowsMetresToTheFinish()
	{
		StartLevel(1);
		// Level 1 starts 60 m from its finish.
		Assert.Equal("60m", Active<PlaneDistance>().GetComponent<TextMesh>().text);
	}

	[Fact]
	public void OpenRealGameURLOpensTheStorePage()
	{
		// "send" delivers an OnClick message to the OpenRealGameURL object rather than calling a
		// method directly.
		Do("send OpenRealGameURL OnClick");
		Assert.Contains("Log: Application.OpenURL: https://play.google.com/store/apps/details?id=com.example.flightschool", Log);
	}

	[Fact]
	public void PopupOKClosesTheStarsHowTo()
	{
		// The hidden stars button opens the how-to popup over the start window, and the popup's OK
		// closes it.
		Do("click MainMenu.OnClickInvisibleStars");
		Assert.True(WndCtrl.Instance.StarsHowTo.activeSelf && Shown(WndCtrl.Instance.StartAppWndObj));
		Do("click PopupOK.OnClickedOK");
		Assert.False(WndCtrl.Instance.StarsHowTo.activeSelf);
	}

	[Fact]
	public void QuestionPopRunsTheEventOnlyOnYes()
	{
		OpenLevels();
		// The arguments are the question text, the event name and 0.
		Do("click QuestionPop.DisplayMessage \"Back to the menu?\" GoMainMenu 0");
		Assert.Contains("Question: Back to the menu?", Do("show"));
		// Answering No closes the box and stays on the level window.
		Do("click QuestionPop.SelectAction false");
		Assert.False(QuestionPop.Instance.MessageBox.activeSelf);
		Assert.True(Shown(WndCtrl.Instance.LevelSelectWndObj));
		// Answering Yes runs GoMainMenu, so the start window replaces level selection.
		Do("click QuestionPop.DisplayMessage \"Back to the menu?\" GoMainMenu 0", "click QuestionPop.SelectAction true");
		Assert.False(QuestionPop.Instance.MessageBox.activeSelf);
		Assert.True(Shown(WndCtrl.Instance.StartAppWndObj) && !Shown(WndCtrl.Instance.LevelSelectWndObj));
	}

	[Fact]
	public void DebugDisablerWarnsOnWaking()
	{
		// The warning is written during boot, so it is seen only in a log cleared just before
		// Reboot.
		Reboot();
		Assert.Contains("Warning: DebugDisabler //DebugMY: Debug ENABLED", Log);
	}

	[Fact]
	public void MultiKeyDictionaryAddsAnInnerDictionaryOnlyWhenIndexed()
	{
		MultiKeyDictionary<string, int, string> d = new MultiKeyDictionary<string, int, string>();
		// ContainsKey on a missing outer key neither throws nor adds an entry, so the dictionary
		// stays empty.
		Assert.False(d.ContainsKey("a", 1));
		Assert.Empty(d);
		// Reading d["a"] creates the inner dictionary; Single then counts one outer entry.
		d["a"][1] = "one";
		Assert.True(d.ContainsKey("a", 1) && !d.ContainsKey("a", 2));
		Assert.Single(d);
	}

	[Fact]
	public void LoadingScriptCountsTheLaunchAndLoadsTheWorldAlone()
	{
		// The current world is kept so the new one can be told apart from it.
		SceneLevelsSwitcher world = SceneLevelsSwitcher.Ins;
		int launches = PlayerPrefs.GetInt("numLoads");
		// Each LoadingScript increments numLoads and loads a fresh world. WndCtrl.Instance being
		// null shows the menu is not loaded with it.
		Engine.Build(() => new GameObject("Loader").AddComponent<LoadingScript>());
		Do("wait 0.5");
		Assert.Equal(launches + 1, PlayerPrefs.GetInt("numLoads"));
		Assert.True(SceneLevelsSwitcher.Ins != null && SceneLevelsSwitcher.Ins != world);
		Assert.True(WndCtrl.Instance == null);
	}

	[Fact]
	public void NextPageButtonScrollsToTheOtherPageAndHomeGoesToTheMenu()
	{
		OpenLevels();
		Do("wait 0.1");
		// The short wait lets the page arrow exist before Active looks it up.
		NextPageSwitchDirection next = Active<NextPageSwitchDirection>();
		Transform pages = WndCtrl.Instance.LevelSelectWndObj.transform.Find("LevelPages");
		// Handler #2 is the page arrow. The first press scrolls LevelPages to x = −1000, a second
		// press brings it back to 0 and flips the arrow, and handler #1 is Home.
		Do("send NGUI_MenuButtonHandler OnClick #2");
		Assert.Equal(-1000f, pages.localPosition.x);
		Do("wait 0.1", "send NGUI_MenuButtonHandler OnClick #2");
		Assert.Equal(UIBasicSprite.Flip.Horizontally, next.BottomArrow.flip);
		Assert.Equal(0f, pages.localPosition.x);
		Do("send NGUI_MenuButtonHandler OnClick #1");
		Assert.True(Shown(WndCtrl.Instance.StartAppWndObj));
	}
}
