// The game's two scenes and its prefabs, as the Unity editor would hold them: scene 0 has the
// managers and the whole interface and is booted by NGUI_ScreenManager, which adds scene 1, the
// world (cameras, hangar, planes to choose, the levels). Plainest objects only: empty objects,
// boxes, blank sprites and labels.
using System.Collections.Generic;
using ParticleFX01;
using UnityEngine;

/// <summary>
/// Builds both scenes in code. Each Build method creates objects with Make, adds components and
/// sets their fields straight to the objects it has just made, so every reference is in place
/// before the scene's scripts run. Several builders read what an earlier one added to the managers
/// object, so their order in BuildInterfaceScene matters.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Commands.Show finds the interface with this name, and uses it to leave interface clones out
	/// of its spawned list.
	/// </summary>
	public const string UiRootName = "UI Root";

	// layers: 0 ground, 4 water, 8 the player's plane (left out of its own ground rays)
	const int WaterLayer = 4, PlayerLayer = 8;
	/// <summary>
	/// Bits 0 and 4 give the mask value 17. Layer 8 is not in it, so the plane's own colliders,
	/// which all sit on layer 8, never count as ground.
	/// </summary>
	static readonly LayerMask GroundMask = (1 << 0) | (1 << WaterLayer);

	/// <summary>
	/// The index of each name is its mode id. Indices 1 and 3, the two cockpit modes, get PlaneType
	/// 2 below, and BuildPlaneManager makes one PlaneMode per name.
	/// </summary>
	public static readonly string[] ModeNames = { "Basic", "Cockpit", "Advanced", "CockpitChaos", "VS CPU" };
	/// <summary>
	/// Used as TotalLevels for every mode and as the count of cockpit ring levels. cockpitHints in
	/// BuildWorldScene needs at least this many entries, because it is indexed by the cockpit
	/// level.
	/// </summary>
	public const int LevelCount = 4;

	/// Engine.Reset, both scenes registered, scene 0 loaded. The menu shows after ~3.1 s of frames.
	public static void Boot()
	{
		// The order is reset, then register, then load: LoadScene(0) can only build scene 0 once
		// its builder has been registered.
		Engine.Reset();
		Register();
		Engine.LoadScene(0);
	}

	/// <summary>
	/// Only builder delegates are stored here. BuildInterfaceScene and BuildWorldScene run when
	/// their scene is loaded, not now.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene(0, BuildInterfaceScene);
		Engine.RegisterScene(1, BuildWorldScene);
	}

	// ---- scene 0: managers and interface ---------------------------------------------------------

	static void BuildInterfaceScene()
	{
		// The managers, the UI root and the UI camera are all top-level objects (parent null).
		GameObject managers = Make("Managers", null);
		GameObject ui = Make(UiRootName, null);
		Camera uiCam = Make("UICamera", null).AddComponent<Camera>();
		uiCam.orthographic = true;
		// An orthographic size of 1 makes the UI camera's view 2 units tall. The pad, lever and
		// gear colliders below are sized in these units.
		uiCam.orthographicSize = 1f;

		// Each mode gets one GamemodeInfo. For example i = 1 gives "Mode_Cockpit" and "Cockpit
		// flights" with PlaneType 2, and i = 0 gives "Mode_Basic" with PlaneType 1.
		GamemodeManager modes = managers.AddComponent<GamemodeManager>();
		for (int i = 0; i < ModeNames.Length; i++)
			modes.ModeInfo.Add(new GamemodeInfo { LocalizationName = "Mode_" + ModeNames[i], Description = ModeNames[i] + " flights", TotalLevels = LevelCount, PlaneType = i == 1 || i == 3 ? 2 : 1 });
		managers.AddComponent<StarManager>();
		managers.AddComponent<GameData>();
		managers.AddComponent<Persistent>();
		managers.AddComponent<ControlManager>();
		managers.AddComponent<PauseGame>();
		managers.AddComponent<EventManager>();
		managers.AddComponent<DistanceFromDest>();
		managers.AddComponent<DebugMY.DebugDisabler>();
		managers.AddComponent<AdMob_Manager>();
		managers.AddComponent<GoogleAnalytics>();
		managers.AddComponent<IAS_Manager>().BundleID = "com.example.flightschool";
		managers.AddComponent<MoreGamesCtrl>().MoreGamesURL = "https://play.google.com/store/apps/developer?id=Example";
		// This has to come before BuildPlanesSelect at the wiring below, which reads PlaneData[0]
		// from this PlaneManager.
		BuildPlaneManager(managers);
		BuildSounds(managers);

		// Both screen managers sit on the UI root. Every window is a child of the root and starts
		// inactive through Window<T>.
		NGUI_ScreenManager screens = ui.AddComponent<NGUI_ScreenManager>();
		WndCtrl wnd = ui.AddComponent<WndCtrl>();
		wnd.StartAppWndObj = BuildMainMenu(ui);
		wnd.SettingsControlsWndObj = BuildSettings(ui);
		wnd.LevelSelectWndObj = BuildLevelSelect(ui);
		wnd.PlanesSelectWnd = BuildPlanesSelect(ui, managers.GetComponent<PlaneManager>());
		wnd.LevelFailedWndObj = BuildLevelFailed(ui);
		wnd.LevelPassedWndObj = BuildLevelPassed(ui);
		wnd.GamePlayWndObj = BuildGamePlay(ui, uiCam, managers);
		// The pause window is built inline: its component plus four labels, one per text.
		wnd.PauseWndObj = Window<PauseWnd>(ui, "Pause", "Paused", "Resume", "Restart", "Exit", "Settings");
		wnd.StarsHowTo = Window<PopupOK>(ui, "StarsHowTo", "Catch the star, fly every ring and finish in time: a star for each").gameObject;
		wnd.LoadingOverlayObj = Window<UIWidget>(ui, "LoadingOverlay", "Loading...").gameObject;
		// Must come after the overlay exists, because the splash becomes a child of it.
		BuildSplash(wnd.LoadingOverlayObj);

		// These are the same objects WndCtrl holds, so both managers switch the same GameObjects
		// on and off.
		screens.MainMenu = wnd.StartAppWndObj.gameObject;
		screens.LevelSelection = wnd.LevelSelectWndObj.gameObject;
		screens.PlaneSelection = wnd.PlanesSelectWnd.gameObject;
		screens.ControlSelect = wnd.SettingsControlsWndObj.gameObject;
		screens.IngamePause = wnd.PauseWndObj.gameObject;
		screens.HUD = wnd.GamePlayWndObj.gameObject;
		screens.LevelComplete = wnd.LevelPassedWndObj.gameObject;
		screens.LevelFailed = wnd.LevelFailedWndObj.gameObject;
		screens.Loading = wnd.LoadingOverlayObj;
		// The remaining screens are known only to NGUI_ScreenManager. Each is a plain UIWidget
		// window holding at most a caption label.
		screens.LoadingAdvert = Window<UIWidget>(ui, "LoadingAdvert", "Advert").gameObject;
		screens.StatsBar = Window<TopStatsManager>(ui, "StatsBar").gameObject;
		// The stars label is a child of the stats bar, so it is only visible while the bar is
		// active.
		screens.StatsBar.GetComponent<TopStatsManager>().StarsCountLabel = Label(screens.StatsBar, "Stars", "");
		screens.BottomAd = Window<UIWidget>(ui, "BottomAd", "Banner").gameObject;
		screens.Ingame = Window<UIWidget>(ui, "Ingame").gameObject;
		screens.GamemodeSelection = Window<UIWidget>(ui, "GamemodeSelection", "Choose a mode").gameObject;
		screens.Brief = Window<UIWidget>(ui, "Brief", "Mission brief").gameObject;
		screens.StolenGame = Window<UIWidget>(ui, "StolenGame", "Get the real game").gameObject;
		screens.Preclose = Window<UIWidget>(ui, "Preclose", "Quit?").gameObject;
		screens.Map = Window<UIWidget>(ui, "Map", "Map").gameObject;
		screens.LoadingIntro = Window<UIWidget>(ui, "LoadingIntro", "Flight School").gameObject;
		// Must come after BuildGamePlay, because BuildCockpitHud looks up the TutorialManager that
		// BuildGamePlay added to the managers object.
		screens.HUD_Cockpit = BuildCockpitHud(ui, uiCam, managers);

		// PassRewardScreen stays awake on the root, its widgets are in the passed window
		PassRewardScreen reward = ui.AddComponent<PassRewardScreen>();
		// These reward widgets become children of the passed window, so they show and hide with
		// it, while their component stays on the always-active root.
		GameObject passed = wnd.LevelPassedWndObj.gameObject;
		reward.WinLabel = Label(passed, "WinComment", "");
		reward.WinStar1 = Sprite(passed, "WinStar1", "star");
		reward.WinStar2 = Sprite(passed, "WinStar2", "star");
		reward.WinStar3 = Sprite(passed, "WinStar3", "star");

		GamePlayLineMessagesCtrl lines = managers.AddComponent<GamePlayLineMessagesCtrl>();
		// This window is given no texts. Its only label is the empty Message label under it.
		lines.MessageRoot = Window<UIWidget>(ui, "LineMessage").gameObject;
		lines.MessageLabel = Label(lines.MessageRoot, "Message", "");

		MessagePop pop = managers.AddComponent<MessagePop>();
		// The box is a PopupOK window with no texts of its own. Its title and text labels start
		// empty.
		pop.MessageBox = Window<PopupOK>(ui, "MessageBox").gameObject;
		pop.MessageBoxTitle = Label(pop.MessageBox, "Title", "");
		pop.MessageBoxText = Label(pop.MessageBox, "Text", "");

		QuestionPop question = managers.AddComponent<QuestionPop>();
		// The Yes and No labels come from Window. The TweenScale sits on the box itself.
		question.MessageBox = Window<UIWidget>(ui, "QuestionBox", "Yes", "No").gameObject;
		question.MessageBoxTween = question.MessageBox.AddComponent<TweenScale>();
		question.MessageBoxQuestion = Label(question.MessageBox, "Question", "");
	}

	/// <summary>
	/// Builds one PlaneMode for each of the five mode names, each holding the same four planes. The
	/// star needs are 0, 3, 6 and 9. Only the third plane (i == 2) is tied to a mode, and that mode
	/// is its own: in mode 3, Stunt gets ReqStarsModeID 3 while the others get -1. IconName lowers
	/// the name, so Piper becomes "icon_piper".
	/// </summary>
	static void BuildPlaneManager(GameObject managers)
	{
		PlaneManager planes = managers.AddComponent<PlaneManager>();
		string[] names = { "Piper", "Cessna", "Stunt", "Jet" };
		int[] stars = { 0, 3, 6, 9 };
		for (int mode = 0; mode < ModeNames.Length; mode++)
		{
			PlaneMode planeMode = new PlaneMode();
			for (int i = 0; i < names.Length; i++)
				planeMode.GetPlane.Add(new PlaneInfo { LocalizedName = names[i], IconName = "icon_" + names[i].ToLower(), ReqStars = stars[i], ReqStarsModeID = i == 2 ? mode : -1 });
			planes.PlaneData.Add(planeMode);
		}
	}

	/// <summary>
	/// Each clip is a child AudioSource holding a generated clip of the given length in seconds.
	/// Only the menu music is set to loop.
	/// </summary>
	static void BuildSounds(GameObject managers)
	{
		SoundHandler snd = managers.AddComponent<SoundHandler>();
		GameObject root = Make("PlaneSounds", managers);
		snd.clip_alarm = Sound(root, "alarm", 1.5f);
		snd.clip_gear_down = Sound(root, "gear_down", 1f);
		snd.clip_gear_up = Sound(root, "gear_up", 1f);
		snd.clip_pop = Sound(root, "pop", 0.3f);
		snd.clip_pullup = Sound(root, "pullup", 1.5f);
		snd.clip_scrapeground = Sound(root, "scrapeground", 2f);
		snd.clip_stall = Sound(root, "stall", 1f);
		snd.clip_terrain = Sound(root, "terrain", 1.5f);
		snd.clip_touch = Sound(root, "touch", 0.5f);
		snd.clip_touchmetal = Sound(root, "touchmetal", 0.5f);

		CtrlSnd menu = managers.AddComponent<CtrlSnd>();
		root = Make("MenuSounds", managers);
		menu.SndButtonMenuClick = Sound(root, "ButtonClick", 0.2f);
		menu.SndBonusCatch = Sound(root, "BonusCatch", 1f);
		menu.SndMessageReceived = Sound(root, "MessageReceived", 0.5f);
		menu.SndLevelComplited = Sound(root, "LevelComplete", 2f);
		menu.SndLevelFail = Sound(root, "LevelFail", 2f);
		menu.SndPlayerCrush = Sound(root, "PlayerCrash", 1.5f);
		menu.SndMenuMusic = Sound(root, "MenuMusic", 60f);
		// Sound leaves loop false unless it is asked otherwise, so looping is switched on here
		// afterwards.
		menu.SndMenuMusic.loop = true;
		menu.CounterCountSnd = Sound(root, "CounterTick", 0.3f);
		menu.CounterCountEndSnd = Sound(root, "CounterGo", 0.5f);
		menu.WarningSnd = Sound(root, "Warning", 1f);
	}

	/// <summary>
	/// Four button labels come from Window. The five count labels start empty.
	/// </summary>
	static MainMenu BuildMainMenu(GameObject ui)
	{
		MainMenu menu = Window<MainMenu>(ui, "MainMenu", "Play", "Planes", "Settings", "More games");
		GameObject go = menu.gameObject;
		menu.StarsCountLabel = Label(go, "Stars", "");
		menu.LevelsPassedCountLabel = Label(go, "LevelsPassed", "");
		menu.LevelsAllCountLabel = Label(go, "LevelsAll", "");
		menu.PlanesUnlockedCountLabel = Label(go, "PlanesUnlocked", "");
		menu.PlanesAllCountLabel = Label(go, "PlanesAll", "");
		FlashController flash = Make("PlayLevelButton", go).AddComponent<FlashController>();
		flash.LevelLabel = Label(flash.gameObject, "PlayLevel", "Level 1");
		flash.LevelBorderSprite = Sprite(flash.gameObject, "PlayLevelBorder", "border");
		// Commands.Colour skips only pure white. A label tinted yellow would print as "(colour 1
		// 0.92 0.02)" in show.
		flash.NewLevelColor = Color.yellow;
		flash.DefaultLevelColor = Color.white;
		// This object has no widget and no children, so show's tree leaves it out.
		Make("RealGameButton", go).AddComponent<OpenRealGameURL>();
		return menu;
	}

	static SettingsControlsWnd BuildSettings(GameObject ui)
	{
		// Besides the caption, the window gets two option labels, with a check sprite for each
		// option.
		SettingsControlsWnd settings = Window<SettingsControlsWnd>(ui, "SettingsControls", "Choose your controls", "Tilt", "Joystick");
		GameObject go = settings.gameObject;
		settings.MarkedTilt = Sprite(go, "MarkedTilt", "check");
		settings.MarkedJoystick = Sprite(go, "MarkedJoystick", "check");
		// The saved popup starts hidden and holds one fixed label.
		settings.PopupSavedOk = Hide(Make("PopupSavedOk", go));
		Label(settings.PopupSavedOk, "Saved", "Controls saved");
		return settings;
	}

	static LevelSelectWnd BuildLevelSelect(GameObject ui)
	{
		LevelSelectWnd levels = Window<LevelSelectWnd>(ui, "LevelSelect", "Select a level");
		GameObject go = levels.gameObject;
		// This button takes the player back to the main menu, by its ButtonType.
		NGUI_MenuButtonHandler home = Make("HomeButton", go).AddComponent<NGUI_MenuButtonHandler>();
		home.ButtonType = EventManager.ButtonType.GoMainMenu;

		// two pages in a scroll view, a scroll bar and a next-page button pointing from one to the other
		UIScrollView view = Make("LevelPages", go).AddComponent<UIScrollView>();
		// The centring component is added but switched off.
		UICenterOnChild center = Make("Pages", view.gameObject).AddComponent<UICenterOnChild>();
		center.enabled = false;
		LevelSelectionGenerator pages = go.AddComponent<LevelSelectionGenerator>();
		pages.PageTransforms.Add(Make("Page1", center.gameObject).transform);
		// The second page sits 1000 units to the right of the first. Only the first page gets the
		// grid, at the next step.
		pages.PageTransforms.Add(Make("Page2", center.gameObject, 1000f, 0f, 0f).transform);
		levels.GridLevelsRoot = Make("LevelsGrid", pages.PageTransforms[0].gameObject).AddComponent<UIGrid>();
		UIScrollBar bar = Make("PageScrollBar", go).AddComponent<UIScrollBar>();
		// The scroll bar drives the view's horizontal scrolling.
		view.horizontalScrollBar = bar;
		GameObject next = Make("NextPageButton", go);
		NextPageTemplateProperties template = next.AddComponent<NextPageTemplateProperties>();
		template.SelfMenuButtonHandler = next.AddComponent<NGUI_MenuButtonHandler>();
		template.SelfNextPageSwitchDirection = next.AddComponent<NextPageSwitchDirection>();
		template.SelfDragScrollView = next.AddComponent<UIDragScrollView>();
		// The switch-direction component gets the same button handler that was added to this
		// object one step earlier.
		template.SelfNextPageSwitchDirection.SelfButtonHandler = template.SelfMenuButtonHandler;
		template.SelfNextPageSwitchDirection.TopArrow = Sprite(next, "TopArrow", "arrow");
		template.SelfNextPageSwitchDirection.BottomArrow = Sprite(next, "BottomArrow", "arrow");
		// Called last, once the bar, view and center it receives have all been made.
		template.Set(1, 2, false, false, bar, view, center);

		// the item the window copies for each level
		GameObject item = Hide(Make("LevelItem", go));
		LevelSelectGridOneItem one = item.AddComponent<LevelSelectGridOneItem>();
		item.AddComponent<LevelSelectGridOneClick>();
		one.Star_1_ON = Sprite(item, "Star1", "star_on");
		one.Star_2_ON = Sprite(item, "Star2", "star_on");
		one.Star_3_ON = Sprite(item, "Star3", "star_on");
		one.Star_1_OFF = Sprite(item, "Star1Off", "star_off");
		one.Star_2_OFF = Sprite(item, "Star2Off", "star_off");
		one.Star_3_OFF = Sprite(item, "Star3Off", "star_off");
		one.LastUnlockedSprite = Sprite(item, "LastUnlocked", "play_here");
		one.LockSprite = Sprite(item, "Lock", "lock");
		one.LevelNum = Label(item, "Num", "");
		one.CenterOnChildComponent = center;
		levels.LevelOneItem = item;
		return levels;
	}

	static PlanesSelectWnd BuildPlanesSelect(GameObject ui, PlaneManager planeManager)
	{
		PlanesSelectWnd planes = Window<PlanesSelectWnd>(ui, "PlanesSelect", "Choose your plane", "Play", "Menu");
		GameObject go = planes.gameObject;
		planes.GridPlanesRoot = Make("PlanesGrid", go).AddComponent<UIGrid>();
		planes.PlaneSelectBlockPopup = Hide(Make("BlockedPopup", go));
		planes.PlaneSelectPopupLabelBlocked = Label(planes.PlaneSelectBlockPopup, "Blocked", "");
		planes.PlaneSelectOKPopup = Hide(Make("OkPopup", go));
		Label(planes.PlaneSelectOKPopup, "Ok", "Plane selected");

		// Unlike the level item, which is a hidden child of its window, the plane item comes from
		// Engine.Prefab and has no parent here.
		GameObject item = Engine.Prefab("PlaneItem");
		PlaneSelectOneItemGrid one = item.AddComponent<PlaneSelectOneItemGrid>();
		one.PlaneLockedSprite = Sprite(item, "Locked", "lock");
		one.PlanePreviewSprite = Sprite(item, "Preview", "");
		one.MarkedSprite = Sprite(item, "Marked", "selected");
		one.NameInUILabel = Label(item, "Name", "");
		planes.GridPlaneOneItem = item;

		// the plane row of PlaneManager (UpdatePlaneMenu): a name, icon, lock and star need each
		GameObject row = Make("PlaneRow", go);
		// The count of 4 matches the four names in BuildPlaneManager, and the data comes from
		// PlaneData[0], the Basic mode. For i = 2 this makes labels "Stunt" and "6" and sprites
		// "icon_stunt" and "lock".
		for (int i = 0; i < 4; i++)
		{
			planeManager.PlaneLabels.Add(Label(row, "PlaneName" + i, planeManager.PlaneData[0].GetPlane[i].LocalizedName));
			planeManager.PlaneIcons.Add(Sprite(row, "PlaneIcon" + i, planeManager.PlaneData[0].GetPlane[i].IconName));
			planeManager.PlaneLockIcons.Add(Sprite(row, "PlaneLock" + i, "lock"));
			planeManager.StarReqLabels.Add(Label(row, "PlaneStars" + i, planeManager.PlaneData[0].GetPlane[i].ReqStars.ToString()));
		}
		return planes;
	}

	static LevelFailedWnd BuildLevelFailed(GameObject ui)
	{
		LevelFailedWnd failed = Window<LevelFailedWnd>(ui, "LevelFailed", "Level failed", "Retry", "Menu", "More games");
		UISprite back = Sprite(failed.gameObject, "GameOverBack", "red");
		failed.GameOverBackEffect = back.gameObject.AddComponent<TweenAlpha>();
		// The fade is added switched off, so it does not run when the window first becomes active.
		failed.GameOverBackEffect.enabled = false;
		return failed;
	}

	static LevelPassedWnd BuildLevelPassed(GameObject ui)
	{
		// Both the new-plane button and the next button start active.
		LevelPassedWnd passed = Window<LevelPassedWnd>(ui, "LevelPassed", "Level complete", "Menu");
		GameObject go = passed.gameObject;
		passed.Star_1_ON = Sprite(go, "Star1", "star_on");
		passed.Star_2_ON = Sprite(go, "Star2", "star_on");
		passed.Star_3_ON = Sprite(go, "Star3", "star_on");
		passed.Star_1_OFF = Sprite(go, "Star1Off", "star_off");
		passed.Star_2_OFF = Sprite(go, "Star2Off", "star_off");
		passed.Star_3_OFF = Sprite(go, "Star3Off", "star_off");
		passed.BtnNewPlaneUnlockedObj = Make("NewPlaneButton", go);
		Label(passed.BtnNewPlaneUnlockedObj, "NewPlane", "New plane unlocked!");
		passed.BtnToHideOnNewPlane = Make("NextButton", go);
		Label(passed.BtnToHideOnNewPlane, "Next", "Next level");
		return passed;
	}

	static GamePlayWnd BuildGamePlay(GameObject ui, Camera uiCam, GameObject managers)
	{
		GamePlayWnd play = Window<GamePlayWnd>(ui, "GamePlay", "Pause");
		GameObject go = play.gameObject;
		play.TimerValueLabel = Label(go, "Timer", "--");
		play.RedWarningTimerObj = Hide(Make("TimerWarning", go));
		Sprite(play.RedWarningTimerObj, "TimerRed", "timer_red");
		play.PointsValueLabel = Label(go, "Points", "");
		play.CathedStarObj = Hide(Make("StarCatched", go));
		Sprite(play.CathedStarObj, "Star", "star_on");

		play.SpeedUpStickRoot = Make("SpeedUpStick", go);
		// Commands.Slider drives this slider. It only acts while the slider is active in the
		// hierarchy, which needs both GamePlay and SpeedUpStick to be active.
		play.SpeedUpSlider = Make("Throttle", play.SpeedUpStickRoot).AddComponent<UISlider>();
		play.RootOfBrakesObj = Make("Brakes", go);
		Label(play.RootOfBrakesObj, "Brake", "Brake");
		play.RootOfReverseObj = Make("Reverse", go);
		play.SpriteReverseOFF = Sprite(play.RootOfReverseObj, "ReverseOff", "gear_forward");
		// Hide returns the GameObject, so GetComponent fetches the sprite back for the field.
		play.SpriteReverseON = Hide(Sprite(play.RootOfReverseObj, "ReverseOn", "gear_reverse").gameObject).GetComponent<UISprite>();
		play.DropAnyButton = Hide(Make("DropButton", go));
		Label(play.DropAnyButton, "Drop", "Drop!");

		play.JoystickRootObj = Make("Joystick", go);
		Joystick_NGUI stick = Make("Pad", play.JoystickRootObj).AddComponent<Joystick_NGUI>();
		// With the UI camera 2 units tall, this 0.3-unit box covers 15% of the screen height.
		Box(stick.gameObject, new Vector3(0.3f, 0.3f, 0.01f), false);
		stick.UICam = uiCam;
		stick.ThumbObject = Sprite(stick.gameObject, "Thumb", "thumb").gameObject;

		play.CounterRoot = Hide(Make("StartCounter", go));
		play.CounterValue = Label(play.CounterRoot, "Count", "");
		// Both the count label and GO start their scale tween at twice their size.
		play.CounterAddEffect = play.CounterValue.gameObject.AddComponent<TweenScale>();
		play.CounterAddEffect.from = Vector3.one * 2f;
		play.GOObject = Hide(Label(play.CounterRoot, "Go", "GO!").gameObject);
		play.GoEffect = play.GOObject.AddComponent<TweenScale>();
		play.GoEffect.from = Vector3.one * 2f;

		// The pursuit widgets, two distance sliders and two warnings, all start hidden under a
		// hidden root.
		play.PursuitRootUI = Hide(Make("Pursuit", go));
		play.LeftSliderDistance = Make("TooFar", play.PursuitRootUI).AddComponent<UISlider>();
		play.RightSliderDistance = Make("TooClose", play.PursuitRootUI).AddComponent<UISlider>();
		play.WarningLeft = Hide(Label(play.PursuitRootUI, "WarningFar", "Too far!").gameObject);
		play.WarningRight = Hide(Label(play.PursuitRootUI, "WarningClose", "Too close!").gameObject);

		IngameTopText top = Make("TopText", go).AddComponent<IngameTopText>();
		top.TopLabel = Label(top.gameObject, "Top", "");
		UIAltitudeCtrl altitude = Make("Altitude", go).AddComponent<UIAltitudeCtrl>();
		altitude.AltitudeLabel = Label(altitude.gameObject, "AltitudeValue", "0");

		MeshRadar radar = Make("Radar", go).AddComponent<MeshRadar>();
		radar.ParrentForBlipInstances = Make("Blips", radar.gameObject);
		// Each blip template is a prefab that carries only a sprite: white for the player, red for
		// the CPU.
		radar.BlipTemplate = Engine.Prefab("Blip");
		radar.BlipTemplate.AddComponent<UISprite>().spriteName = "dot_white";
		radar.BlipTemplateCPU = Engine.Prefab("BlipCPU");
		radar.BlipTemplateCPU.AddComponent<UISprite>().spriteName = "dot_red";

		// hints: CtrlTutorial's four, and TutorialManager's by id
		GameObject hints = Make("Hints", go);
		CtrlTutorial tutorial = managers.AddComponent<CtrlTutorial>();
		tutorial.SpeedUpObj = Label(hints, "HintSpeedUp", "Throttle up").gameObject;
		tutorial.SpeedDownObj = Label(hints, "HintSpeedDown", "Throttle down").gameObject;
		tutorial.JoystickUpObj = Label(hints, "HintStickUp", "Pull the stick").gameObject;
		tutorial.JoystickUpTouchObj = Label(hints, "HintTiltUp", "Tilt back").gameObject;
		TutorialManager tips = managers.AddComponent<TutorialManager>();
		// Nine tips named Tip0 to Tip8, then three bottom messages. The highest id that
		// BuildWorldScene lists for these levels is 7.
		for (int i = 0; i < 9; i++)
			tips.Tutorials.Add(Label(hints, "Tip" + i, "Tip " + i).gameObject);
		for (int i = 0; i < 3; i++)
			tips.SuperBottomMessages.Add(Label(hints, "BottomTip" + i, "Warning " + i).gameObject);
		return play;
	}

	static GameObject BuildCockpitHud(GameObject ui, Camera uiCam, GameObject managers)
	{
		GameObject hud = Window<CockpitLightManager>(ui, "CockpitHUD").gameObject;
		CockpitLightManager lights = hud.GetComponent<CockpitLightManager>();
		lights.Lights.Add(Hide(Sprite(hud, "lowalt", "light_red").gameObject));
		lights.Lights.Add(Hide(Sprite(hud, "highalt", "light_red").gameObject));
		// The cockpit HUD is both a screen of NGUI_ScreenManager and the object that
		// CockpitManager points at.
		managers.AddComponent<CockpitManager>().CockpitObj = hud;

		Lever_3DNGUI lever = Make("ThrottleLever", hud).AddComponent<Lever_3DNGUI>();
		// The lever and the gear stick each get a collider in UI-camera units, the UI camera and a
		// handle sprite.
		Box(lever.gameObject, new Vector3(0.1f, 0.3f, 0.01f), false);
		lever.UI3DCamera = uiCam;
		lever.LeverObject = Sprite(lever.gameObject, "Handle", "lever").gameObject;

		GearStick_DrivingGear3D gear = Make("GearStick", hud).AddComponent<GearStick_DrivingGear3D>();
		Box(gear.gameObject, new Vector3(0.3f, 0.1f, 0.01f), false);
		gear.UI3DCamera = uiCam;
		gear.LeverObject = Sprite(gear.gameObject, "Knob", "gear_knob").gameObject;

		// GetComponent returns null if BuildGamePlay has not added the TutorialManager yet, and
		// the Add calls below would then throw.
		TutorialManager tips = managers.GetComponent<TutorialManager>();
		// Fourteen tips, CockpitTip0 to CockpitTip13. The highest id in cockpitHints is 13.
		for (int i = 0; i < 14; i++)
			tips.TutorialsCockpit.Add(Label(hud, "CockpitTip" + i, "Cockpit tip " + i).gameObject);
		return hud;
	}

	/// The splash of the loading overlay: GUITextures sized to the screen in three ways.
	static void BuildSplash(GameObject overlay)
	{
		// Three sizing setups: FitToScreen on the background, GUITexScale on the logo and
		// Fullscreen on the overlay.
		GameObject splash = Make("Splash", overlay);
		GUITexture back = Make("Background", splash).AddComponent<GUITexture>();
		back.gameObject.AddComponent<FitToScreen>().TargetTexture = back;
		GUITexture logo = Make("Logo", splash).AddComponent<GUITexture>();
		// Commands.Describe prints this inset as "Logo [texture at 300 140 size 200 x 100]".
		logo.pixelInset = new Rect(300, 140, 200, 100);
		logo.gameObject.AddComponent<GUITexScale>().SelfTexture = logo;
		Make("Overlay", splash).AddComponent<GUITexture>().gameObject.AddComponent<Fullscreen>();
	}

	// ---- scene 1: the world ----------------------------------------------------------------------

	static void BuildWorldScene()
	{
		// Everything in scene 1 sits under the World object.
		GameObject world = Make("World", null);
		// The ground is centred at y -0.5 with height 1, so its top is at y 0. It is on layer 0
		// and so inside GroundMask.
		Box(Make("Ground", world, 0f, -0.5f, 0f), new Vector3(600f, 1f, 600f), false);

		CamerasCtrl cams = Make("Cameras", world).AddComponent<CamerasCtrl>();
		cams.CurrentView = CamerasCtrl.currentView.hangar;
		cams.Listener = Make("Listener", cams.gameObject).AddComponent<AudioListener>();
		// The hangar camera sits 10 units behind the hangar, which is built at z -500. The mouse
		// command of the host feeds MouseLook.
		Camera hangarCam = WorldCamera(cams.gameObject, "HangarCamera", CurrentCameraSetToCamSwitcher.CameraType.HangarCamera, new Vector3(0f, 3f, -510f));
		hangarCam.gameObject.AddComponent<MouseLook>();
		Camera playCam = WorldCamera(cams.gameObject, "GamePlayCamera", CurrentCameraSetToCamSwitcher.CameraType.GamePlayPlaneCamera, new Vector3(0f, 30f, -30f));
		CameraFollow follow = playCam.gameObject.AddComponent<CameraFollow>();
		// The kinematic rigidbody with gravity off keeps physics from moving the follow camera.
		follow.SelfRigidbody = playCam.gameObject.AddComponent<Rigidbody>();
		follow.SelfRigidbody.isKinematic = true;
		follow.SelfRigidbody.useGravity = false;
		WorldCamera(cams.gameObject, "SkyBoxCamera", CurrentCameraSetToCamSwitcher.CameraType.SkyBoxCamera, Vector3.zero);
		Camera mapCam = WorldCamera(cams.gameObject, "MapCamera", CurrentCameraSetToCamSwitcher.CameraType.MapCamera, new Vector3(0f, 200f, 40f));
		// Pitching 90 degrees about x points the map camera straight down. Its orthographic size
		// of 50 shows 100 units from top to bottom.
		mapCam.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
		mapCam.orthographic = true;
		mapCam.orthographicSize = 50f;
		mapCam.gameObject.AddComponent<TouchCamera>();
		BuildMinimap(world, mapCam);

		// the hangar shows the current plane, one child per plane
		HangarPlanesCtrl hangar = Make("Hangar", world, 0f, 0f, -500f).AddComponent<HangarPlanesCtrl>();
		CtrlPlayerSelect select = Make("PlayerSelect", world).AddComponent<CtrlPlayerSelect>();
		AddPlane(select, hangar, "Piper", MotorPlane("Plane_Piper", 13f), 0);
		AddPlane(select, hangar, "Cessna", MotorPlane("Plane_Cessna", 16f), 1);
		AddPlane(select, hangar, "Stunt", MotorPlane("Plane_Stunt", 18f), 2);
		// The default is Piper, the first plane added, and it needs level 0.
		select.DefaultPlane = select.PlanesList[0];
		// the plane of the cockpit modes: their levels ask for it, it is not picked
		OnePlaneSelect airliner = Make("Airliner", select.gameObject).AddComponent<OnePlaneSelect>();
		airliner.PlanePrefab = CockpitPlane("Plane_Airliner").transform;

		GameObject logic = Make("GameLogic", world);
		logic.AddComponent<CtrlGamePlayCatchStar>();
		logic.AddComponent<CtrlPlayerDrop>();
		CtrlPursuit pursuit = logic.AddComponent<CtrlPursuit>();
		// The four pursuit distances rise from minimum to maximum: 3, 6, 30 and 40.
		pursuit.MinimumDistance = 3f;
		pursuit.MinimumForWarning = 6f;
		pursuit.MaximumForWarning = 30f;
		pursuit.MaximumDistance = 40f;
		logic.AddComponent<CtrlCpuPlayer>().CPUplayerPrefab = CpuPrefab();
		CtrlPrefabLib lib = logic.AddComponent<CtrlPrefabLib>();
		lib.BonusStarPrefab = StarPrefab();
		lib.HumanOnWaterObj = Engine.Prefab("HumanOnWater");
		lib.MessageGamePlay_HitEvery = Engine.Prefab("MessageHitEvery");
		lib.MessageGamePlay_YouNeedStar = Engine.Prefab("MessageYouNeedStar");
		CtrlEffects effects = logic.AddComponent<CtrlEffects>();
		// The crash effect prefab removes itself through DestroyAfterTime after 3 seconds.
		effects.PlayerCrushEffectPrefab = Effect("CrashEffect", 3f);

		SceneLevelsSwitcher levels = Make("Levels", world).AddComponent<SceneLevelsSwitcher>();
		// The order of Add sets each level's index: 0 rings, 1 race, 2 pursuit, 3 drop. The zones
		// and TutorialIDs below use those indices.
		levels.Levels.Add(RingLevel(levels.gameObject, "Level_Rings"));
		// CtrlTutorial's zones: speed up at the start of the runway, stick up before the first ring
		Zone(levels.Levels[0].gameObject, "TutorialSpeedUp", 0f, "CtrlTutorial.OnTriggerSpeedUP");
		Zone(levels.Levels[0].gameObject, "TutorialStickUp", 9f, "CtrlTutorial.OnTriggerJoystickUP");
		levels.Levels.Add(RaceLevel(levels.gameObject));
		levels.Levels.Add(PursuitLevel(levels.gameObject));
		levels.Levels.Add(DropLevel(levels.gameObject));
		// each level's hints are those that Motorcycle_Controller / Cockpit_PlaneScript take away on it
		levels.Levels[1].TutorialIDs.AddRange(new[] { 0, 1, 2, 4, 6 });
		levels.Levels[3].TutorialIDs.Add(7);
		// Entry i belongs to cockpit level i, and the first cockpit level has no hints.
		int[][] cockpitHints = { new int[0], new[] { 0, 1, 2, 5, 6, 8, 10, 11, 12, 13 }, new[] { 0, 1, 2, 5, 6, 10, 11, 12, 13 }, new[] { 0, 1, 2 } };
		// the cockpit modes fly ring courses of their own, with the cockpit plane
		for (int i = 0; i < LevelCount; i++)
		{
			OneLevelSettings cockpit = RingLevel(levels.gameObject, "Level_CockpitRings" + i);
			cockpit.ISNeedSpecificPlane = true;
			cockpit.SpecificPlane = airliner;
			cockpit.TutorialIDs.AddRange(cockpitHints[i]);
			levels.CockpitLevels.Add(cockpit);
		}
	}

	/// <summary>
	/// The position is local to the Cameras object, which sits at the origin of World. The switcher
	/// component is added before the Camera that is returned.
	/// </summary>
	static Camera WorldCamera(GameObject parent, string name, CurrentCameraSetToCamSwitcher.CameraType type, Vector3 position)
	{
		GameObject go = Make(name, parent, position.x, position.y, position.z);
		go.AddComponent<CurrentCameraSetToCamSwitcher>().camType = type;
		return go.AddComponent<Camera>();
	}

	/// <summary>
	/// The minimap root is at height 100. Its markers are children, so PathLayer's local y of 1
	/// puts it at world y 101.
	/// </summary>
	static void BuildMinimap(GameObject world, Camera mapCam)
	{
		GameObject map = Make("Minimap", world, 0f, 100f, 0f);
		NewMiniMapCtrl mini = map.AddComponent<NewMiniMapCtrl>();
		mini.OrtoMapCamera = mapCam;
		mini.PlayerMarker = Make("PlayerMarker", map);
		mini.FromMarker = Make("FromMarker", map);
		mini.ToMarker = Make("ToMarker", map);
		mini.LayerPosForLinePath = Make("PathLayer", map, 0f, 1f, 0f);
		mini.LineRendererObject = Make("Path", map).AddComponent<LineRenderer>();
		// The two airfield markers are at local z 800 and z 20 under the map root.
		mini.OtherAirPortMarkers = new List<GameObject> { Make("Airfield_North", map, 0f, 0f, 800f), Make("Airfield_Start", map, 0f, 0f, 20f) };
		map.AddComponent<MapIconManager>().Markers.Add(Make("FuelIcon", map, 40f, 0f, 40f));
	}

	/// <summary>
	/// For "Cessna" this sets ID "cessna", preview "preview_cessna" and hangar name
	/// "Hangar_Cessna". It also makes an empty hangar child with that name, so the hangar has one
	/// child per selectable plane for show to list.
	/// </summary>
	static void AddPlane(CtrlPlayerSelect select, HangarPlanesCtrl hangar, string name, GameObject prefab, int needLevel)
	{
		OnePlaneSelect plane = Make(name, select.gameObject).AddComponent<OnePlaneSelect>();
		plane.PlanePrefab = prefab.transform;
		plane.PlaneNameUI = name;
		plane.PlaneNameID = name.ToLower();
		plane.PreviewSpriteName = "preview_" + plane.PlaneNameID;
		plane.GoNameInHangareNameUI = "Hangar_" + name;
		plane.NeedLevelPassedForUnlock = needLevel;
		select.PlanesList.Add(plane);
		Make(plane.GoNameInHangareNameUI, hangar.gameObject);
	}

	// ---- levels: each sits under SceneLevelsSwitcher, inactive until Switch picks it ---------------

	/// Two rings, a star between them and a landing ring; the ground past the landing crashes.
	static OneLevelSettings RingLevel(GameObject parent, string name)
	{
		// The star sits at z 25, between the rings at z 15 and z 35. The rings get ids 0, 1 and 2
		// in flight order.
		OneLevelSettings level = Level(parent, name, new Vector3(0f, 0f, 25f));
		Ring(level.gameObject, "loop_0", 0, new Vector3(0f, 2f, 15f), new Vector3(10f, 4f, 1f));
		Ring(level.gameObject, "loop_1", 1, new Vector3(0f, 2f, 35f), new Vector3(10f, 4f, 1f));
		// The landing ring is a trigger 30 units deep, covering z 50 to 80 at the ground.
		LoopScript landing = Ring(level.gameObject, "loop_finish", 2, new Vector3(0f, 1.5f, 65f), new Vector3(12f, 3f, 30f));
		landing.isLast = true;
		landing.isLanding = true;
		landing.gameObject.AddComponent<LevelGoal>();
		// The cliffs box is centred at z 120 and is 70 long, so it spans z 85 to 155. Its top is
		// at y 0.01, just above the ground.
		GameObject crash = Make("Cliffs", level.gameObject, 0f, -0.49f, 120f);
		crash.tag = "CrashGroundOnTouch";
		Box(crash, new Vector3(40f, 1f, 70f), false);
		Make("Coin", level.gameObject, 4f, 1f, 20f).AddComponent<Coin>();
		// The windsock turns 90 degrees per second about y.
		Make("Windsock", level.gameObject, -8f, 3f, 10f).AddComponent<Rotating>().rotationSpeed = new Vector3(0f, 90f, 0f);
		return level;
	}

	/// A race against one CPU plane to the finish line.
	static OneLevelSettings RaceLevel(GameObject parent)
	{
		OneLevelSettings level = Level(parent, "Level_Race", new Vector3(0f, 1f, 30f));
		// The CPU flies at speed 2 from z 0 to z 70, 5 units to the side of the player's line.
		CpuPath(level.gameObject, false, 2f, new Vector3(5f, 0.5f, 0f), new Vector3(5f, 0.5f, 70f));
		GameObject finish = Make("loop_finish", level.gameObject, 0f, 3f, 60f);
		// The finish is a trigger at z 60, before the CPU's last waypoint at z 70.
		Box(finish, new Vector3(30f, 6f, 2f), true);
		finish.AddComponent<CheckForPassedVSCPU>();
		finish.AddComponent<LevelGoal>();
		// The distance text sits 4 units above the finish, at world y 7.
		Make("Distance", finish, 0f, 4f, 0f).AddComponent<TextMesh>().gameObject.AddComponent<PlaneDistance>();
		return level;
	}

	/// Follow the CPU plane, not too close nor too far, to the last ring.
	static OneLevelSettings PursuitLevel(GameObject parent)
	{
		// No star place is passed, so Level leaves StarPlace unset.
		OneLevelSettings level = Level(parent, "Level_Pursuit", null);
		// The CPU runs from z 15 to z 120 at speed 3. The single ring, id 0, is at z 75.
		CpuPath(level.gameObject, true, 3f, new Vector3(0f, 0.5f, 15f), new Vector3(0f, 0.5f, 120f));
		LoopScript last = Ring(level.gameObject, "loop_finish", 0, new Vector3(0f, 2f, 75f), new Vector3(10f, 4f, 1f));
		last.isLast = true;
		last.gameObject.AddComponent<LevelGoal>();
		return level;
	}

	/// Drop water and cargo on the zone after the drop button shows; a lake lies beyond.
	static OneLevelSettings DropLevel(GameObject parent)
	{
		OneLevelSettings level = Level(parent, "Level_Drop", new Vector3(0f, 1f, 8f));
		GameObject go = level.gameObject;
		// The button zone and the water zone share the centre (0, 2, 15). The button zone is 10
		// deep and the water zone only 2.
		Box(Make("DropButtonZone", go, 0f, 2f, 15f), new Vector3(12f, 4f, 10f), true).gameObject.AddComponent<DropButtonShowTrigger>();
		Box(Make("WaterGetterZone", go, 0f, 2f, 15f), new Vector3(12f, 4f, 2f), true).gameObject.AddComponent<WatterGetterShowTrigger>();
		// The drop zone is centred at z 35 and 20 deep, so it covers z 25 to 45.
		DropWaterCheckTrigger drop = Make("DropZone", go, 0f, 2f, 35f).AddComponent<DropWaterCheckTrigger>();
		Box(drop.gameObject, new Vector3(12f, 4f, 20f), true);
		drop.OutZoneGoodText = Make("GoodText", drop.gameObject).AddComponent<OneMessage>();
		drop.OutZoneGoodText.MessageText = "Great drop!";
		drop.OutZoneFailText = Make("FailText", drop.gameObject).AddComponent<OneMessage>();
		drop.OutZoneFailText.MessageText = "You missed the drop zone!";
		// The override camera pivot starts hidden, 20 units to the side of the drop zone and 10
		// up. It holds a camera that looks at the player.
		drop.OvverideCamPivot = Hide(Make("OverrideCamPivot", go, 20f, 10f, 35f));
		Camera cam = Make("OverrideCamera", drop.OvverideCamPivot).AddComponent<Camera>();
		cam.gameObject.AddComponent<LookAtPlayer>();

		// The lake spans z 47 to 87 and its top is at y 0.02. Layer 4 puts it inside GroundMask.
		GameObject lake = Make("Water", go, 0f, -0.48f, 67f);
		lake.tag = "Water";
		lake.layer = WaterLayer;
		Box(lake, new Vector3(40f, 1f, 40f), false);
		// Local y 1.98 on the lake puts the volume's centre at world y 1.5. With height 3 it fills
		// y 0 to 3 above the water.
		GameObject volume = Make("WaterVolume", lake, 0f, 1.98f, 0f);
		volume.tag = "Water";
		volume.layer = WaterLayer;
		Box(volume, new Vector3(40f, 3f, 40f), true);
		// The last goal is at z 100 and has no collider.
		Make("loop_finish", go, 0f, 0f, 100f).AddComponent<LevelGoal>();
		return level;
	}

	static OneLevelSettings Level(GameObject parent, string name, Vector3? star)
	{
		// Every level starts inactive under SceneLevelsSwitcher.
		GameObject go = Hide(Make(name, parent));
		OneLevelSettings level = go.AddComponent<OneLevelSettings>();
		// The start point is a quarter unit above the level's origin.
		level.PlayerStart = Make("startpointHolder", go, 0f, 0.25f, 0f).transform;
		if (star != null)
			level.StarPlace = Make("StarPlace", go, star.Value.x, star.Value.y, star.Value.z).transform;
		return level;
	}

	static LoopScript Ring(GameObject level, string name, int id, Vector3 position, Vector3 size)
	{
		// The ring's trigger box is sized by the caller. Green, Red and FinishOn are empty
		// children.
		LoopScript loop = Make(name, level, position.x, position.y, position.z).AddComponent<LoopScript>();
		Box(loop.gameObject, size, true);
		loop.id = id;
		loop.Green = Make("Green", loop.gameObject);
		loop.Red = Make("Red", loop.gameObject);
		loop.FinishOn = Make("FinishOn", loop.gameObject);
		return loop;
	}

	static void Zone(GameObject level, string name, float z, string method)
	{
		// A 10 x 2 x 2 trigger, 1 unit up. The method is stored as a "Type.Method" string.
		Box(Make(name, level, 0f, 1f, z), new Vector3(10f, 2f, 2f), true).gameObject.AddComponent<TriggerZone>().Method = method;
	}

	/// <summary>
	/// The waypoints are child objects named Waypoint0, Waypoint1 and so on, each with the same
	/// speed. CPUwaypoints starts as a new empty list.
	/// </summary>
	static void CpuPath(GameObject level, bool pursuit, float speed, params Vector3[] points)
	{
		GameObject path = Make("CpuPath", level);
		path.AddComponent<CpuLevelSettings>().ItsPursuitMission = pursuit;
		path.GetComponent<CpuLevelSettings>().CPUwaypoints = new List<CPUwaypoint>();
		for (int i = 0; i < points.Length; i++)
			Make("Waypoint" + i, path, points[i].x, points[i].y, points[i].z).AddComponent<OneCpuPointSetup>().speed = speed;
	}

	// ---- prefabs ---------------------------------------------------------------------------------

	/// A plane flown by Motorcycle_Controller: the body carries the Rigidbody, the controller and the
	/// triggers; named child colliders are what rings, stars and zones look for.
	static GameObject MotorPlane(string name, float forwardForce)
	{
		// PlaneBody has to make the named children before the Find calls below. A renamed child
		// makes Find return null, and the .gameObject reads would then throw.
		GameObject body = PlaneBody(name, 1f);
		Wheel(body, "WheelLeft", -0.6f, 0f);
		Wheel(body, "WheelRight", 0.6f, 0f);
		Motorcycle_Controller plane = body.AddComponent<Motorcycle_Controller>();
		body.AddComponent<OnPlayerInstanced>();
		plane.body = body.GetComponent<Rigidbody>();
		plane.forwardForce = forwardForce;
		plane.GroundLayerMask = GroundMask;
		plane.audioSource = Sound(body, "Engine", 2f, true);
		// The true argument also collects wheels on inactive children.
		plane.wheels.AddRange(body.GetComponentsInChildren<WheelCollider>(true));
		plane.camTargPos = body.transform.Find("camTargPos").gameObject;
		plane.camTargPosUP = body.transform.Find("camTargPosUP").gameObject;
		plane.camTargPosForward = body.transform.Find("CamForward");
		plane.camTargPosReverse = body.transform.Find("CamReverse");
		plane.camTargPosFirstPerson = body.transform.Find("CamFirstPerson");
		// InstancedCamPos is placed 3 up and 8 behind the body.
		plane.InstancedCamPos = Make("InstancedCamPos", body, 0f, 3f, -8f).transform;
		plane.trail1 = Make("Trail1", body, -2f, 0.5f, 0f);
		plane.trail2 = Make("Trail2", body, 2f, 0.5f, 0f);
		plane.FlyEffect = Make("FlyEffect", body);
		return body;
	}

	/// The cockpit plane, flown by Cockpit_PlaneScript with its engine, door and throttle lever.
	static GameObject CockpitPlane(string name)
	{
		// The cockpit plane has mass 10 against 1 for the motor planes, and a third, nose wheel 1
		// unit forward.
		GameObject body = PlaneBody(name, 10f);
		Wheel(body, "WheelLeft", -0.6f, 0f);
		Wheel(body, "WheelRight", 0.6f, 0f);
		Wheel(body, "WheelNose", 0f, 1f);
		Cockpit_PlaneScript plane = body.AddComponent<Cockpit_PlaneScript>();
		plane.maxSpeed = 60f;
		plane.forwardForce = 700f;
		// Four times, as many as LevelCount.
		plane.timeArray.AddRange(new float[] { 300f, 300f, 360f, 300f });
		plane.GroundLayerMask = GroundMask;
		plane.windSource = Sound(body, "Wind", 3f, true);
		plane.engineSource = Sound(body, "Engine", 2f, true);
		plane.wheels.AddRange(body.GetComponentsInChildren<WheelCollider>(true));
		plane.camTargPosForward = body.transform.Find("CamForward");
		plane.camTargPosReverse = body.transform.Find("CamReverse");
		plane.camTargPosFirstPerson = body.transform.Find("CamFirstPerson");
		return body;
	}

	/// The plane's root is its body, the Rigidbody that moves, as CtrlPlayerSelect.GetPlayerTransform
	/// hands it on.
	static GameObject PlaneBody(string name, float mass)
	{
		// Tag Player and layer 8 on the body. Every child that matters for collisions is set to
		// layer 8 as well.
		GameObject body = Engine.Prefab(name);
		body.tag = "Player";
		body.layer = PlayerLayer;
		body.AddComponent<Rigidbody>().mass = mass;
		body.AddComponent<BodyTrigger>();
		Collider solid = Box(Make("crashSolid", body), new Vector3(1.2f, 0.5f, 2f), false);
		// The trigger is 0.1 larger than the solid box on every side.
		Collider trigger = Box(Make("crashTrigger", body), new Vector3(1.4f, 0.7f, 2.2f), true);
		// The chained assignment gives both boxes the same offset. The solid box's bottom is then
		// at 0.55 - 0.25 = 0.3 above the body.
		solid.transform.localPosition = trigger.transform.localPosition = new Vector3(0f, 0.55f, 0f);
		solid.gameObject.layer = trigger.gameObject.layer = PlayerLayer;
		Make("camTargPos", body, 0f, 1f, 0f);
		Make("camTargPosUP", body, 0f, 2f, 0f);
		Make("CamForward", body, 0f, 2f, -6f);
		Make("CamReverse", body, 0f, 2f, 6f);
		Make("CamFirstPerson", body, 0f, 0.8f, 0.5f);

		// Commands.ShowPlane reads this spray's emission to print "spray on" or "spray off".
		WaterGetterTrigerListener water = body.AddComponent<WaterGetterTrigerListener>();
		water.OnWaterContactEffect = Make("WaterSpray", body).AddComponent<ParticleSystem>();
		PlaneMissionStuff mission = body.AddComponent<PlaneMissionStuff>();
		// The drop point is half a unit below the body. The water effect lasts 5 seconds and the
		// cargo 4.
		mission.ParentWaterDropEffect = Make("DropPoint", body, 0f, -0.5f, 0f);
		mission.WaterDropEffect = Effect("WaterDropEffect", 5f);
		mission.CargoForDropPrefab = Effect("Cargo", 4f);
		// Cargo is the only effect given a rigidbody and a solid 0.5 box.
		mission.CargoForDropPrefab.AddComponent<Rigidbody>();
		Box(mission.CargoForDropPrefab, new Vector3(0.5f, 0.5f, 0.5f), false);
		return body;
	}

	static void Wheel(GameObject body, string name, float x, float z)
	{
		GameObject go = Make(name, body, x, 0f, z);
		// The wheel is on layer 8 too, so the plane's ground rays pass through it.
		go.layer = PlayerLayer;
		WheelCollider wheel = go.AddComponent<WheelCollider>();
		wheel.radius = 0.25f;
		wheel.suspensionDistance = 0.05f;
	}

	/// A CPU plane: moved by OneCPUController along the waypoints, tagged CPU for the finish line.
	static GameObject CpuPrefab()
	{
		// The CPU has a kinematic rigidbody and a solid box. Its red mark floats 1.5 above it.
		GameObject cpu = Engine.Prefab("CPU");
		cpu.tag = "CPU";
		cpu.AddComponent<Rigidbody>().isKinematic = true;
		Box(cpu, new Vector3(1.2f, 0.6f, 2f), false);
		cpu.AddComponent<OneCPUController>().MarkRedObj = Make("RedMark", cpu, 0f, 1.5f, 0f);
		cpu.AddComponent<AddToRadar>();
		cpu.AddComponent<CPURadar>();
		cpu.AddComponent<OnCPUInstanced>();
		return cpu;
	}

	static GameObject StarPrefab()
	{
		GameObject star = Engine.Prefab("BonusStar");
		// The star is a 2-unit trigger cube that spins 120 degrees per second about y.
		Box(star, new Vector3(2f, 2f, 2f), true);
		star.AddComponent<CatchStarCollider>();
		star.AddComponent<Rotating>().rotationSpeed = new Vector3(0f, 120f, 0f);
		return star;
	}

	static GameObject Effect(string name, float seconds)
	{
		// Each effect is a prefab with a particle system and a DestroyAfterTime set to the given
		// seconds.
		GameObject effect = Engine.Prefab(name);
		effect.AddComponent<ParticleSystem>();
		effect.AddComponent<DestroyAfterTime>().AfterSeconds = seconds;
		return effect;
	}

	// ---- plain objects ---------------------------------------------------------------------------

	static GameObject Make(string name, GameObject parent, float x = 0f, float y = 0f, float z = 0f)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		// The position is set after parenting, so x, y, z are relative to the parent. With no
		// parent they are world coordinates.
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static GameObject Hide(GameObject go)
	{
		// Returns the same object so that it can be chained.
		go.SetActive(false);
		return go;
	}

	/// A window of the interface: an inactive child of the UI root with its script and its texts.
	static T Window<T>(GameObject ui, string name, params string[] texts) where T : Component
	{
		// Each text becomes a label whose name equals its text, so Commands.Describe prints it as
		// the text alone. The window component is added last.
		GameObject go = Hide(Make(name, ui));
		foreach (string text in texts)
			Label(go, text, text);
		return go.AddComponent<T>();
	}

	static UILabel Label(GameObject parent, string name, string text)
	{
		UILabel label = Make(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	static UISprite Sprite(GameObject parent, string name, string spriteName)
	{
		UISprite sprite = Make(name, parent).AddComponent<UISprite>();
		sprite.spriteName = spriteName;
		return sprite;
	}

	static BoxCollider Box(GameObject go, Vector3 size, bool trigger)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}

	static AudioSource Sound(GameObject parent, string name, float seconds, bool loop = false)
	{
		AudioSource source = Make(name, parent).AddComponent<AudioSource>();
		// The clip gets the object's name and the given length in seconds. Looping is off unless
		// asked for.
		source.clip = AudioClip.Create(name, seconds);
		source.loop = loop;
		return source;
	}
}
