/*
 * Runs the in-game HUD. It passes button and slider input to ControlManager, PauseGame, WndCtrl
 * and CtrlPlayerDrop. Other game code reaches it through the static Instance set in Awake and
 * pushes in the timer, points, start countdown, pursuit distance bars and star indicator.
 * RefreshValues resets it for a new run: it applies the control scheme to the joystick, reads the
 * star state, shows the throttle and puts "--" in the timer label. Brake controls appear at once
 * but hide after a delay in a coroutine, and showing them again cancels that pending hide with
 * StopAllCoroutines.
 */
using UnityEngine;
using System.Collections;

//  GamePlayWnd  

public class GamePlayWnd : MonoBehaviour {
    /// <summary>
    /// Set in Awake, so it holds the most recently awakened instance and is null until this
    /// component's Awake has run.
    /// </summary>
    public static GamePlayWnd Instance;

    /// <summary>
    /// Copy of the gear state after the last reverse click: true when ControlManager reports that
    /// the gear is not forward.
    /// </summary>
    bool isReversed;

    /// <summary>
    /// Hidden only through the HideBrakes coroutine. HideBrakeDelayed reads its activeSelf
    /// directly, so it must be assigned before ShowBrakes(false) is called.
    /// </summary>
    public GameObject RootOfBrakesObj;
    public GameObject RootOfReverseObj;

    /// <summary>
    /// RefreshReverseSprites keeps this pair opposite: OFF is active whenever ON is not.
    /// </summary>
    public UISprite SpriteReverseOFF;
    public UISprite SpriteReverseON;


        #region show hide joystick by settings 

        /// <summary>
        /// Shown or hidden by RefreshNeedShowJoystick according to the saved control scheme.
        /// </summary>
        public GameObject JoystickRootObj;


        #endregion


        #region //   control      star collected    sprite 

        /// <summary>
        /// Shows whether this run's star has been caught; set by SetStarCatched or read back in
        /// RefreshCatchedStar.
        /// </summary>
        public GameObject CathedStarObj;
         

        #endregion



        #region show hide red warning timer

        /// <summary>
        /// SetTimerValue turns this on for values from 1 to 59 and for any negative value; Start
        /// only logs an error if it is missing.
        /// </summary>
        public GameObject RedWarningTimerObj;


        #endregion




        #region //   timer  confguration

        public UILabel TimerValueLabel;

        #endregion




        #region   //  SPEED   UP    SLIDER    SETTINGS

        /// <summary>
        /// Throttle slider; OnSliderValueChange forwards its value to ControlManager.
        /// </summary>
        public UISlider SpeedUpSlider;

        /// <summary>
        /// Parent that hides or shows the whole throttle control; RefreshCatchedStar shows it on
        /// every refresh.
        /// </summary>
        public GameObject SpeedUpStickRoot;

        #endregion



        #region // SlowMoStartCounter   SETTINGS
        /// <summary>
        /// Countdown before play: CounterValue shows each number with a CounterAddEffect pop, then
        /// GOObject is shown with GoEffect.
        /// </summary>
        [Header("Start counter")]
        public GameObject CounterRoot;         
        public UILabel CounterValue;           
        public GameObject GOObject;            

        public TweenScale GoEffect;            
        public TweenScale CounterAddEffect;    

        #endregion

        #region //       Drop Any    button         [XCopter DLC ]
        [Header("Drop any Button")]
        public GameObject DropAnyButton;


        #endregion 
        #region //          Pursuit  UI  

        [Header("Pursuit UI")]
        public GameObject PursuitRootUI;

        /// <summary>
        /// Pursuit distance bars set by SetRightSliderVal and SetLeftSliderVal; NGUI slider values
        /// run from 0 to 1.
        /// </summary>
        public UISlider RightSliderDistance;
        public UISlider LeftSliderDistance;

        public GameObject WarningRight;
        public GameObject WarningLeft;


        #endregion


        #region //   points  label

        public UILabel PointsValueLabel;

        #endregion


    #region //       Pursuit  things 

    public void ShowPursuitUI( bool b )
    {
        if (PursuitRootUI) PursuitRootUI.SetActive(b);
        else Debug.LogError("PursuitRootUI == null");
    }

    /// <summary>
    /// A missing slider only logs an error, so the call never throws.
    /// </summary>
    public void SetRightSliderVal(float f)
    {
        if (RightSliderDistance) RightSliderDistance.value = f;
        else Debug.LogError("slider null");
    }
    

    public void SetLeftSliderVal(float f)
    {
        if (LeftSliderDistance) LeftSliderDistance.value = f;
        else Debug.LogError("slider null");
    }

    /// <summary>
    /// Unlike the slider setters, a missing warning object is skipped without logging.
    /// </summary>
    public void ShowLeftWarning(bool isshow)
    {
        if (WarningLeft) WarningLeft.SetActive(isshow);
    }


    public void ShowRightWarning(bool isshow)
    {
        if (WarningRight) WarningRight.SetActive(isshow);
    }
 
     #endregion 

    #region // drop
    public void ShowDropButton(bool isShow)
    {
        if (DropAnyButton) DropAnyButton.SetActive(isShow);
        else  Debug.LogError("DropAnyButton == null");
    }
    #endregion
    /// <summary>
    /// Seconds that HideBrakes waits before hiding the brake root.
    /// </summary>
    float timeToHide = 2;





    #region   //  start counter

    public void StartCounterRootObjShow()
    {
        if (CounterRoot) CounterRoot.SetActive(true);
    }

    public void StartCounterRootObjHide()
    {
        if (CounterRoot) CounterRoot.SetActive(false);
    }
     

    /// <summary>
    /// ResetToBeginning before enabling restarts the scale tween for each new number, so counting
    /// 3, 2, 1 plays the pop three times rather than once.
    /// </summary>
    public void SetStartCounterVal(int val)
    {
        if (CounterValue) CounterValue.text = val.ToString();
        else Debug.LogError("SetStartCounterVal : CounterValue label == null");

        if (CounterAddEffect)
        {
            CounterAddEffect.ResetToBeginning();
            CounterAddEffect.enabled = true;
        }
    }

    /// <summary>
    /// Replays GoEffect from its start in the same way, each time the go object is shown.
    /// </summary>
    public void ShowGOcounter()
    {
        if (GOObject) GOObject.SetActive(true);
        else Debug.LogError("error");

        if (GoEffect)
        {
            GoEffect.ResetToBeginning();
            GoEffect.enabled = true;
        }
        else Debug.LogError("error");
    }


    public void HideGOcounter()
    {
        if (GOObject) GOObject.SetActive(false);
        else Debug.LogError("error");
    }

    /// <summary>
    /// Hides or shows only the number label; CounterRoot and GOObject keep their state.
    /// </summary>
    public void StartCounterValueShow(bool isShow)
    {
        if (CounterValue) CounterValue.gameObject.SetActive(isShow);
    }


    #endregion
    






    #region   //  SPEED   UP  SLIDER

    /// <summary>
    /// Passes the slider position (0 to 1) to ControlManager; SetSpeedUpMax and SetSpeedUpMin call
    /// it directly after moving the slider.
    /// </summary>
    public void OnSliderValueChange()
    {
        if (SpeedUpSlider)
        {
            ControlManager.Instance.SetThortle(SpeedUpSlider.value);
        }
        else Debug.LogError("SpeedUpSlider == null");
    }


    public void SpeedSliderHide()
    {
        if (SpeedUpStickRoot) SpeedUpStickRoot.SetActive(false);
    }


    public void SpeedSliderShow()
    {
        if (SpeedUpStickRoot) SpeedUpStickRoot.SetActive(true);
    }
    /// <summary>
    /// Forwards the new value itself by calling OnSliderValueChange; with no slider both calls only
    /// log errors.
    /// </summary>
    public void SetSpeedUpMax()
    {
        if (SpeedUpSlider) SpeedUpSlider.value = 1;
        else Debug.LogError("!!!");
        OnSliderValueChange();
    }


    public void SetSpeedUpMin()
    {
        if (SpeedUpSlider) SpeedUpSlider.value = 0;
        else Debug.LogError("!!!");

        OnSliderValueChange();
    }


    #endregion






    #region  /// TIMER   LOGIC

    /// <summary>
    /// Worked cases: 45 shows the red warning; 60 and 0 hide it; -5 shows it, because it is not
    /// above 59 and is not 0.
    /// </summary>
    public void SetTimerValue(int val)
    {
        if (TimerValueLabel != null)
        {
            TimerValueLabel.text = val.ToString();
        }
        else Debug.LogError("GamePlayWnd : SetTimerValue : TimerValueLabel == null ");


        if (val <= 59 && val != 0)
        {
            if (RedWarningTimerObj) RedWarningTimerObj.SetActive(true);
        }
        else
        {
            if (RedWarningTimerObj) RedWarningTimerObj.SetActive(false);
        }
    }

    #endregion




    #region   ////   POINTS  REFRESH ON START GAME

    /// <summary>
    /// Puts the HUD in its start state. The timer reads "--" until the first SetTimerValue writes a
    /// number.
    /// </summary>
    public void RefreshValues()
    {
        RefreshNeedShowJoystick();
        RefreshCatchedStar();

        if (TimerValueLabel)
        {
            TimerValueLabel.text = "--";
        }
    }




    public void SetStarCatched(bool val)
    {
        if (CathedStarObj) CathedStarObj.SetActive(val);
        else Debug.LogError("CathedStarObj == null");
    }

    /// <summary>
    /// Treats the star as not caught when CtrlGamePlayCatchStar has no instance. It also shows the
    /// throttle control, so every RefreshValues makes that control visible.
    /// </summary>
    void RefreshCatchedStar()
    {
        bool b = false;
        if (CtrlGamePlayCatchStar.Instance) b = CtrlGamePlayCatchStar.Instance.GetStarCatched();
        else Debug.LogError("CtrlGamePlayCatchStar.Instance == null");

        if (CathedStarObj) CathedStarObj.SetActive(b);
        else Debug.LogError("CathedStarObj == null");

        SpeedSliderShow();
    }

    #endregion





    #region    //   Refresh state  - show or hide   joystick component

    /// <summary>
    /// With no GameData the joystick is shown, since hideJoystick stays false.
    /// </summary>
    void RefreshNeedShowJoystick()
    {
        bool hideJoystick = false;
            
        if (GameData.Instance) {
            #region --- - if Control scheme == 2 the joystick is hidden, in other schemes it is shown.

            int control = GameData.Instance.GetControls();
            if (control == 2)
            {
                hideJoystick = true;
            }
            else
            {
                hideJoystick = false;
            }
            #endregion
        }
        else { 
            Debug.LogError("object message");
            hideJoystick = false;
        }



        if (JoystickRootObj)
        {
            JoystickRootObj.SetActive(!hideJoystick);
        }
        else Debug.LogError("JoystickRootObj == null");
    }


    #endregion




    #region   POINTS   LOGIC

    /// <summary>
    /// Example: 3 and 10 give the label "3 / 10".
    /// </summary>
    public void SetPointsValue(int valCurrent, int valAll)
    {
        if (PointsValueLabel != null)
        {
            PointsValueLabel.text = valCurrent.ToString() + " / " + valAll.ToString();
        }
        else Debug.LogError("GamePlayWnd : PointsValueLabel : PointsValueLabel == null ");
    }

    #endregion




    #region   BUTTONS  setting

    /// <summary>
    /// Pauses first and then opens the pause window if WndCtrl exists; PauseGame.Instance must
    /// exist or this throws.
    /// </summary>
    public void OnClickedPause()
    {
        PauseGame.Instance.PauseDo();

        if (WndCtrl.Instance != null)
        {
            WndCtrl.Instance.ShowPauseWnd();
        }
    }


    /// <summary>
    /// Reads the gear back from ControlManager after toggling, instead of flipping isReversed, so
    /// the sprites follow the real gear. Example: forward gear, click, IsGearForward becomes false,
    /// isReversed becomes true, and the ON sprite shows.
    /// </summary>
    public void OnClickedReverse()
    {
        Debug.Log("GamePlayWnd : OnClickedReverse");

        ControlManager.Instance.ToggleGear();

        isReversed = !ControlManager.Instance.IsGearForward;

        RefreshReverseSprites(isReversed);
    }

    public void OnClickedDrop()
    {
        Debug.Log("OnClickedDrop : OnClickedDrop");
        if (CtrlPlayerDrop.Ins) CtrlPlayerDrop.Ins.DropPressed();
    }

    /// <summary>
    /// The brake stays on only while the button is held; OnReleasedBrake clears the same flag.
    /// </summary>
    public void OnPressedBrake()
    {
        Debug.Log("GamePlayWnd : OnPressedBrake");

        ControlManager.Instance.IsBrakeActive = true;
    }

    public void OnReleasedBrake()
    {
        Debug.Log("GamePlayWnd : OnReleasedBrake");

        ControlManager.Instance.IsBrakeActive = false;
    }


    #endregion





    #region  REV/BRK   UI    setting

    public void ShowReverce(bool isShow)
    {
        if (RootOfReverseObj != null)
        {
            RootOfReverseObj.SetActive(isShow);
        }
    }


    public void ShowBrakes(bool isShow)
    {
        // Only showing sets the root; hiding leaves it to HideBrakeDelayed.
        if (RootOfBrakesObj != null && isShow)
        {
            RootOfBrakesObj.SetActive(isShow);
        }


        if (!isShow)
        {
            HideBrakeDelayed();
        }

        // Cancels any pending HideBrakes. Example: ShowBrakes(false) at 0 s schedules a hide at 2
        // s, and ShowBrakes(true) at 1 s stops it, so the brakes stay visible. Any other coroutine
        // on this component is stopped too.
        if (isShow)
        {
            StopAllCoroutines();
        }
    }



    public void RefreshReverseSprites(bool isReverOn)
    {
        if (SpriteReverseON != null)
        {
            SpriteReverseON.gameObject.SetActive(isReverOn);
        }

        if (SpriteReverseOFF != null)
        {
            SpriteReverseOFF.gameObject.SetActive(!isReverOn);
        }
    }


    #endregion



    #region //   BRAKES LOGIC






    /// <summary>
    /// Returns at once when the root is already inactive. Each call on an active root starts one
    /// more HideBrakes coroutine.
    /// </summary>
    void HideBrakeDelayed()
    {
        if (!RootOfBrakesObj.activeSelf)
        {
            return;
        }


        StartCoroutine(HideBrakes());
    }


    IEnumerator HideBrakes()
    {
        yield return new WaitForSeconds(timeToHide);

        // Checked again after the wait, because the object may have been destroyed during those
        // seconds.
        if (RootOfBrakesObj != null)
        {
            RootOfBrakesObj.SetActive(false);
        }
    }

    #endregion






    /// <summary>
    /// Only moves the slider to zero; unlike SetSpeedUpMin, it does not call OnSliderValueChange,
    /// so ControlManager is not told.
    /// </summary>
    public void Reset()
    {
        if (SpeedUpSlider) SpeedUpSlider.value = 0;
        else Debug.LogError("SpeedUpSlider == null");
    }



    #region    //   Init 

    void Awake()
    {
        Instance = this; 
    }


    // Use this for initialization
    void Start()
    {
        if (RedWarningTimerObj == null)
        {
            Debug.LogError("RedWarningTimerObj == null");
        }
    }

    #endregion


}
