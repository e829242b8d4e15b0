/*
 * Flies a physics-driven player aircraft: a singleton MonoBehaviour turns ControlManager input and
 * the throttle from SetThrotle into forces and angular velocity on a Rigidbody, and animates
 * propellers, folds, flaps and control surfaces to match. Awake registers the single instance,
 * Start picks the level time limit and blocks forward movement for one second, and the first
 * unblocked FixedUpdate hands over control. From then on FixedUpdate does the physics in a fixed
 * order (ground contact, landing force, rotation, engine force, speed, altitude, lift, altitude
 * alarm), and Update runs timers, tutorial hints and visuals from the values that step left
 * behind. OnCrash sets crashed and clears isControllable, so both loops stop steering and
 * FixedUpdate only damps the body.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;


public class Motorcycle_Controller : MonoBehaviour
{
    /// <summary>
    /// Time limit in seconds for game mode 0, read in Start with
    /// GamemodeManager.Instance.CurrentLevel as the index. It has 40 entries, so that index must
    /// stay in 0..39 or Start throws. timeLeft then counts down from the chosen value by
    /// Time.deltaTime.
    /// </summary>
    static public float[] timeArray = new float[]{
        230f, // level 1
		300f, // level 2
		420f, // level 3
		380f,// level 4
		400f,//level 5
		410f, // level 6
		300f, // level 7
		280f, // level 8
		280f, // level 9
		500f,// level 10
		480f,
		500f,
		400f,
		480f,
		400f,
		570f,
		550f,
		560f,
		400f,
		560f,
		400f,// level 20
		400f,// level 21
		125f,// level 22
		155f,// level 23
		220f,// level 24
		170f,// level 25
		160f,// level 26
		355f,// level 27
		275f,// level 28
		250f,// level 29
		190f,// level 30
		270f,// level 31
		260f,// level 32
		285f,// level 33
		305f,// level 34
		245f,// level 35
		315f,// level 36
		200f,// level 37
		100f,// 38
		480f,// 39
	};

    /// <summary>
    /// Time limits for every game mode other than 0, indexed the same way. With 10 entries, the
    /// level index must stay in 0..9.
    /// </summary>
    static public float[] timeArrayMM = new float[]{
        100f,// level 1
		65f,// level 2
		240f,// level 3
		265f,// level 4
		200f,//level 5
		90f,//level 6
		370f,// level 7
		400f,// level 8
		375f, // level 9
		230f,// level 10
	};


    /// <summary>
    /// The Motorcycle_Controller script asset instance.
    /// </summary>
    public static Motorcycle_Controller Instance;
    /// <summary>
    /// Handed to CameraFollow in Start only when it is assigned; the three camTargPos transforms
    /// are handed over unconditionally.
    /// </summary>
    public Transform InstancedCamPos;
    /// <summary>
    /// Turned on together with the trails whenever forwardSpeed reaches 7, and off below that.
    /// </summary>
    public GameObject FlyEffect;

	#region Backing Fields
		private float _vehiclePos;
		private bool _crashed;
		private float _forwardSpeed;

		private bool _isPlayerInNoFlyZone;
		private bool _overWater;
		private float _enginePercent;
		private float _altitude;
		private float _fixedAltitude;
		
		private bool _onGround;
		
		private bool _hasLeftGround;

		
	#endregion



    #region PublicVars
    public Rigidbody body;
	/// <summary>
	/// Both time fields are overwritten from the time tables in Start whenever a game is playing or
	/// loading, so these inspector values only last while neither holds.
	/// </summary>
	public float timeAllowed = 120f;
	public float timeLeft = 120f;
    
    /// <summary>
    /// False from Start until GivePlayerControl runs on the first unblocked physics step, and false
    /// again for good after OnCrash. Update, FixedUpdate and the hint logic all check it.
    /// </summary>
    public bool isControllable = true;
    
    public List<WheelCollider> wheels = new List<WheelCollider>();
    /// <summary>
    /// Shared raycast result: CheckWheelForGroundCrash and CalculateAltitude both overwrite it, so
    /// it only holds the most recent cast.
    /// </summary>
    RaycastHit hit;
    
    public AudioSource audioSource;
    /// <summary>
    /// Seconds the player may stay inside a no-fly zone. NoFlyZoneCountdown spends it and sets it
    /// back to 10 on leaving.
    /// </summary>
    private float noFlyTimer = 10f;

    public float vehiclePos
	{ 
		get { 	return _vehiclePos; 	} 
		private set { 	_vehiclePos = value;	} 
	}
	
    public bool crashed
    {
		get { 	return _crashed; 	} 
		private set { 	_crashed = value;	} 
	}
	
    public float forwardSpeed
	{ 
		get { 	return _forwardSpeed; 	} 
		set { 	_forwardSpeed = value;	} 
	}

	/// <summary>
	/// Base of the engine sound pitch. UpdateAudioPitch only ever lowers it, within a clamp of
	/// 0.5..1.8.
	/// </summary>
	private float audioPitch;

	
    /// <summary>
    /// Base lerp rate for enginePercent. SetEnginePercent scales it per throttle band, from half of
    /// it up to ten times it.
    /// </summary>
    public float accelerationSpeed = 0.2f;

	
    /// <summary>
    /// Upper cap for forwardSpeed. It also sets the scale for the lift in SetAntiGravity and the
    /// nose-down limit in doRotations.
    /// </summary>
    public float maxSpeed = 15f;
    public float forwardForce = 13f;
    /// <summary>
    /// Threshold on the largest wheel contact force. MonitorGroundForce triggers a crash at or
    /// above it.
    /// </summary>
    private float maxFallingSpeed = 55f;
    

	public bool isPlayerInNoFlyZone
	{ 
		get { 	return _isPlayerInNoFlyZone; 	} 
		set { 	_isPlayerInNoFlyZone = value;	} 
	}
	
    public bool overWater
	{ 
		get { 	return _overWater; 	} 
		private set { 	_overWater = value;	} 
	}
	
    public float enginePercent
	{ 
		get { 	return _enginePercent; 	} 
		set { 	_enginePercent = value;	} 
	}

	

    public float altitude
	{ 
		get { 	return _altitude; 	} 
		private set { 	_altitude = value;	} 
	}
	
    public float fixedAltitude
	{ 
		get { 	return _fixedAltitude; 	} 
		private set { 	_fixedAltitude = value;	} 
	}
	
    public bool onGround
	{ 
		get { 	return _onGround; 	} 
		private set { 	_onGround = value;	} 
	}

	/// <summary>
	/// Adds Time.deltaTime while onGround is true and drops to zero in the air.
	/// </summary>
	private float timeOffGround;

	public bool hasLeftGround
	{ 
		get { 	return _hasLeftGround; 	} 
		set { 	_hasLeftGround = value;	} 
	}

	/// <summary>
	/// Value enginePercent is pulled toward. SetEngineTarg writes it each physics step and
	/// SetEnginePercent lerps toward it each frame.
	/// </summary>
	private float engineTarg;

	private float pitchTarg;
	private float pitchPercent;
	
    /// <summary>
    /// Holds the largest WheelHit.force of the current physics step and is rebuilt from zero by
    /// each MonitorGroundForce call.
    /// </summary>
    private float fallingSpeed;
	
    /// <summary>
    /// Raw throttle input, written only by SetThrotle. The engine target, wing flaps and tutorial
    /// hints read it, with 0.6 as the hint threshold.
    /// </summary>
    private float _myThrotle;


    
    /// <summary>
    /// Step index of the tutorial sequence for the current level. doHints only ever increments it.
    /// </summary>
    public int curLvHintsShown { get; set; }
	public float curHintTimer { get; set; }
    #endregion

    #region GroundSkiing
    
    /// <summary>
    /// Set by AnimateFolds to 0 when folded and 90 when unfolded, alongside FoldTarget.
    /// </summary>
    private float WheelFlapTarget;
	private float WheelFlapCurrent;

    private float FoldTarget;
	private float FoldCurrent;

	/// <summary>
	/// Direction flags for the fold animation. At most one of them is true once AnimateFolds has
	/// re-evaluated after its one-second hold.
	/// </summary>
	private bool foldingOut;
	private bool foldingIn;
	/// <summary>
	/// Previous-frame copies of the flags, so gear sounds play only on the frame a direction
	/// starts.
	/// </summary>
	private bool lastFoldingIn;

    public List<GameObject> propellors = new List<GameObject>();
    public List<GameObject> LeftWheelFlaps = new List<GameObject>();
    public List<GameObject> RightWheelFlaps = new List<GameObject>();
    
    public List<GameObject>  LeftFolds = new List<GameObject>();
    public List<GameObject>  RightFolds = new List<GameObject>();
    public List<GameObject>  MidFolds = new List<GameObject>();

    /// <summary>
    /// Starts true, so the first unfold on the ground after spawn does not play the gear-down
    /// sound.
    /// </summary>
    bool lastFoldingOut = true;
    bool isFirstFold = true;
    public List<GameObject>  LeftWingFlaps = new List<GameObject>();
    public List<GameObject>  RightWingFlaps = new List<GameObject>();
    
    /// <summary>
    /// Deflection in degrees reached at full braking, or when the throttle is far below
    /// enginePercent.
    /// </summary>
    public float WingFlapMax = 50f;
	private float WingFlapTarget;
	private float WingFlapCurrent;
    #endregion

    #region Animated Control Surfaces
    public float aileronSpeed = 2f;
    public float rudderSpeed = 3f;
    public float elevatorSpeed = 1f;
    /// <summary>
    /// Full control-surface deflection in degrees. Turning alone uses half of it and elevators use
    /// a quarter.
    /// </summary>
    public float AileronTargMax = 50f;
    
    public GameObject aileronL;
    public GameObject aileronR;
    public GameObject elevators;
    public GameObject elevators2;
    public GameObject rudder;

	/// <summary>
	/// Targets are recomputed from input each frame. The matching actual fields ease toward them
	/// and are what the transforms show.
	/// </summary>
	public float aileronLtarg;
	public float aileronRtarg;
	public float elevatorTarg;
    public float rudderTarg;

	public float aileronLactual;
	public float aileronRactual;
	public float elevatorActual;
	public float rudderActual;
    #endregion

    #region Cameras
    public GameObject camTargPos;
    public GameObject camTargPosUP;

    public GameObject trail1;
    public GameObject trail2;

    public Transform camTargPosForward;
    public Transform camTargPosReverse;
    public Transform camTargPosFirstPerson;
	#endregion
    
	/// <summary>
	/// Limits timer UI refreshes to one every 0.1 s. The countdown itself still runs every frame.
	/// </summary>
	float TimeSinceLastTopUpdate;
    float TotalTimeInLevel;
    public LayerMask GroundLayerMask;
    
    /// <summary>
    /// Level 1 analytics flags: the first is set after three seconds airborne at hint step 5, the
    /// second after a landing that follows it. Each event is sent once per life of this object.
    /// </summary>
    bool TriggeredLv1Skim;
    bool TriggeredLv1SkimP2;
    bool hasTurnedAtAll;
	float PrevAltitude = 0f;
    bool NeedAltNewLine;
    float TimeSinceLastOnGround;

	public int SpeedMeterFakeMaxIndex = 0;

	public int GetSpeedMeterFakeMaxIndex()
	{
		return SpeedMeterFakeMaxIndex;
	}

    /// <summary>
    /// Only pushes the speed-up UI to its maximum and logs errors when the window or Rigidbody is
    /// missing. It does not touch the Rigidbody.
    /// </summary>
    public void SetStartInFly()
    {
		Debug.Log("Player emulate fly...");
        if (GamePlayWnd.Instance) GamePlayWnd.Instance.SetSpeedUpMax();
		else Debug.LogError("GamePlayWnd.Instance == null");

        if (body)
        {
        }
		else Debug.LogError("no rgbody");
    }

	public void SetStartInGround()
	{
		Debug.Log("SetStartInGround...");
		if (GamePlayWnd.Instance) GamePlayWnd.Instance.SetSpeedUpMin();
		else Debug.LogError("GamePlayWnd.Instance == null");
	}
	/// <summary>
	/// True during the first second after Start. While it is set, FixedUpdate returns at once, so
	/// no audio, control hand-over or physics logic runs.
	/// </summary>
	bool blockMoveOnStart;
	void Awake()
	{
		// Keeps the first instance. Any later copy destroys its own GameObject and returns before
		// resetting the UI.
		if (!Instance) Instance = this;
		else {
			Debug.LogError("The Motorcycle_Controller script was created mulitple times!");
			Destroy(this.gameObject);
			return;
		}

		if (GamePlayWnd.Instance) GamePlayWnd.Instance.Reset();
		else Debug.LogError("GamePlayWnd.Instance == null");

        vehiclePos = 0;

        // Decided once at spawn from the screen width; nothing in this class reads it later.
        if (Screen.width < 830) NeedAltNewLine = true;
    }
	public bool isPlayerLive=true;
	/// <summary>
	/// Order matters: the debug override moves the plane before cameras are wired. The object
	/// removes itself only when the game is neither playing nor loading.
	/// </summary>
	void Start()
    {
        isPlayerLive = true;
        if (DebugOvveridePlayerInstance.Instance)
        {
            Transform trans = DebugOvveridePlayerInstance.Instance.GetTransform();

            // A DebugOvveridePlayerInstance in the scene, if present, replaces the spawn pose with
            // its transform.
            setPlanePosition(trans.position, trans.rotation);
            Debug.LogWarning("Player position ovverided for tests ! ");
        }

		if (trail1 && trail2)
        {
            trail1.gameObject.SetActive(false);
            trail2.gameObject.SetActive(false);
        }
		if (FlyEffect) FlyEffect.SetActive(false);

		if (InstancedCamPos) CameraFollow.Instance.SetOnPlayerInstansedPos(InstancedCamPos);
		CameraFollow.Instance.CameraPlaneForwardPosition = camTargPosForward;
		CameraFollow.Instance.CameraPlaneReversePosition = camTargPosReverse;
		CameraFollow.Instance.CameraPlaneFirstPersonPosition = camTargPosFirstPerson;


        if (GamemodeManager.Instance.IsPlaying == false && GamemodeManager.Instance.IsLoading==false)
        {		
			// Instance is cleared before the parent is destroyed, so a later spawn's Awake can
			// register itself instead of destroying itself as a duplicate.
			Instance = null;
			Destroy(gameObject.transform.parent.gameObject);
        }
        else
        {
            // The coroutine started below runs up to its first yield in this same call, so
            // FreezePositionZ replaces this FreezeAll at once. GivePlayerControl later clears all
            // constraints.
            body.constraints = RigidbodyConstraints.FreezeAll;
            crashed = false;
            isControllable = false;
            CameraFollow.Instance.SetMenuMode(false);
            CameraFollow.Instance.SetFirstPersonView();
            // Mode 0 reads timeArray and any other mode reads timeArrayMM. For example, mode 0
            // with CurrentLevel 2 gives 420 seconds.
            timeLeft = timeAllowed = GamemodeManager.Instance.CurrentGamemode == 0 ? timeArray[GamemodeManager.Instance.CurrentLevel] : timeArrayMM[GamemodeManager.Instance.CurrentLevel];
        }
        // Both coroutines start even on the branch that destroys the object. The ground check
        // repeats every second until StopAllCoroutines or destruction.
        StartCoroutine(BlockForwardMoveTime(1));
		StartCoroutine(CheckWheelForGroundCrash(1));
    }

	/// <summary>
	/// Blocks motion along world Z for the given seconds, then removes all constraints and lets
	/// FixedUpdate run its logic again.
	/// </summary>
	IEnumerator BlockForwardMoveTime(float time)
	{
		blockMoveOnStart = true;

		Debug.Log("BlockForwardMoveTime start");
		body.constraints = RigidbodyConstraints.FreezePositionZ;
		yield return new WaitForSeconds(time);
		Debug.Log("BlockForwardMoveTime end");

		body.constraints = RigidbodyConstraints.None;		
		blockMoveOnStart = false;
	}


	/// <summary>
	/// The sound, effect and isPlayerLive = false run on every call. Zone logging, the crash
	/// counter and the state change happen only on the first call while the player is controllable.
	/// </summary>
	public void OnCrash(GameObject crashedInto = null)
    {
        if (CtrlSnd.Instance) CtrlSnd.Instance.PlayPlayerCrush();
        if (CtrlEffects.Instance) CtrlEffects.Instance.PlayerCrush(body.transform.position);
        isPlayerLive = false;        
        if (!crashed && isControllable)
        {			
			CameraFollow.Instance.CameraLookAt = null;
            Vector3 playerPos = body.transform.position;
            
            bool levelOne = false;
            // Position box for the level 1 zone breakdown. Crashes outside it skip zone logging
            // but still count toward the crash counter below.
            if (playerPos.z <= -420 && playerPos.z >= -560 && playerPos.x <= -570 && playerPos.x >= -735)
                levelOne = true;
            if (levelOne)
            {
                bool leftSide = false;
                bool rightSide = false;
                bool northSide = false;
                bool southSide = false;

                string crashZone = "Unknown";
                if (playerPos.z <= -530 && playerPos.z >= -560 && playerPos.x <= -600 && playerPos.x >= -700)
                    leftSide = true;
                if (playerPos.z <= -420 && playerPos.z >= -515 && playerPos.x <= -600 && playerPos.x >= -700)
                    rightSide = true;
                if (playerPos.z <= -430 && playerPos.z >= -550 && playerPos.x <= -570 && playerPos.x >= -625)
                    northSide = true;
                if (playerPos.z <= -430 && playerPos.z >= -550 && playerPos.x <= -680 && playerPos.x >= -735)
                    southSide = true;

                // The sub-boxes overlap and are combined with south or north first. For example, z
                // -540 and x -700 fall in both leftSide and southSide, giving "Back Right".
                if (southSide)
                {
                    if (rightSide)
                        crashZone = "Back Left";
                    else if (leftSide)
                        crashZone = "Back Right";
                    else
                        crashZone = "Back";
                }
                else if (northSide)
                {
                    if (rightSide)
                        crashZone = "Front Left";
                    else if (leftSide)
                        crashZone = "Front Right";
                    else
                        crashZone = "Front";
                }
                else if (rightSide)
                    crashZone = "Left";
                else if (leftSide)
                    crashZone = "Right";
                else
                    crashZone = "Runway";

                if (GoogleAnalytics.Instance != null)
                    GoogleAnalytics.Instance.LogEvent("Crash zones level 1", crashZone, "Hit " + (crashedInto != null ? crashedInto.name.ToString() : "Unknown"));
            }
            // Counts crashes across attempts through Persistent. On the eighth, the analytics
            // event is sent, PlayerPrefs "controls_2" is set to -2 and the count restarts at zero.
            Persistent.Instance.TotalCrashesWithoutVictory++;
			if(Persistent.Instance.TotalCrashesWithoutVictory >=8)
			{
				GoogleAnalytics.Instance.LogEvent("Crashes force re-ask controls",  "Crashed using " +
				                                  (Persistent.Instance.isAccelerometerControls ? "tilt" : "button") + " controls", "CLIENT_ID");
				PlayerPrefs.SetInt("controls_2",-2);
				Persistent.Instance.TotalCrashesWithoutVictory =0;
			}     
			// Once these are set, FixedUpdate skips GivePlayerControl and the physics logic, and
			// only calls dampenPlane.
			isControllable = false;		
            crashed = true;
        }
    }    
    /// <summary>
    /// Takes the largest contact force over all wheels that report a collider. At 55 or more, it
    /// logs the hard landing and asks BodyTrigger for crash type 1.
    /// </summary>
    void MonitorGroundForce()
    {   
        fallingSpeed = 0f;
        foreach (WheelCollider wheel in wheels)
        {
            WheelHit hit;
            wheel.GetGroundHit(out hit);
            // GetGroundHit leaves hit unset when a wheel is in the air, so the collider check
            // stops airborne wheels from counting.
            if (hit.force > fallingSpeed && hit.collider)
            {
                fallingSpeed = hit.force;
            }
        }
        if (fallingSpeed >= maxFallingSpeed)
        {
            GoogleAnalytics.Instance.LogEvent("Landed too hard", "Crashed trying to land at a falling speed of " + fallingSpeed);
			if (BodyTrigger.Instance != null)
				BodyTrigger.Instance.doCrash(1, null);

        }
    }

    /// <summary>
    /// Called from FixedUpdate only on the step where no wheel touched before and one does now. It
    /// puts the gear forward, and the touch sound plays only when not crashed.
    /// </summary>
    void OnGroundTouchdown()
    {
		ControlManager.Instance.SetGear(true);

        if (!crashed)
            SoundHandler.playClip(SoundHandler.self.clip_touch);
    }

    /// <summary>
    /// Every timeRefresh seconds, casts straight down from each wheel by half its collider height
    /// plus 0.1. A hit on a collider tagged "CrashGroundOnTouch" triggers BodyTrigger crash type 0.
    /// The loop never ends by itself.
    /// </summary>
    IEnumerator CheckWheelForGroundCrash(float timeRefresh)
    {
        while (true)
        {
			yield return new WaitForSeconds(timeRefresh);

			Debug.Log("CheckWheelForGroundCrash...");

			if (wheels.Count>0) 
			{
				foreach(WheelCollider cWheel in wheels)
				{
					if (Physics.Raycast(cWheel.transform.position, Vector3.up * -1, out hit, cWheel.collider.bounds.extents.y + 0.1f, GroundLayerMask))
						if (hit.collider.tag == "CrashGroundOnTouch")
						{
							Debug.Log("Player : hit.collider.tag == CrashGroundOnTouch");
							if (BodyTrigger.Instance) BodyTrigger.Instance.doCrash(0);
						}
				}
			}
			else Debug.LogError("Wheels count < 1");
		}
    }
    /// <summary>
    /// Called on the step where the last wheel leaves the ground. hasLeftGround is only set here
    /// and never cleared inside this class.
    /// </summary>
    void OnGroundLiftoff()
    {
        hasLeftGround = true;
    }

    /// <summary>
    /// Runs every frame from Update. The level and refresh totals and timeLeft advance on every
    /// call, while the UI work below runs at most every 0.1 s unless forceUpdate is true.
    /// </summary>
    public void LevelTimeCountdown(bool forceUpdate = false)
    {
        TotalTimeInLevel += Time.deltaTime;
        TimeSinceLastTopUpdate += Time.deltaTime;
        timeLeft -= Time.deltaTime;
        if (TimeSinceLastTopUpdate < 0.1f && !forceUpdate)
            return;

        TimeSinceLastTopUpdate = 0f;
        string distLeft = string.Empty;

        // Modes with a single level show no countdown. In other modes, the timer label shows the
        // remaining seconds rounded, so 12.4 shows as 12.
        if (GamemodeManager.Instance.ModeInfo[GamemodeManager.Instance.CurrentGamemode].TotalLevels == 1)
        {
        }
        else
        {
            if (timeAllowed > 0f && timeLeft > 0f)
            {
                if (timeLeft < 0f)
                    timeLeft = 0f;
				if (GamePlayWnd.Instance) GamePlayWnd.Instance.SetTimerValue(Mathf.RoundToInt(timeLeft));
            }
        }
        // The top text only ever receives " - ", since nothing above adds to distLeft.
        distLeft += " - ";
        if (IngameTopText.Instance != null)
            IngameTopText.Instance.SetText(distLeft);
    }

    /// <summary>
    /// Spends noFlyTimer while isPlayerInNoFlyZone is true. Ten seconds inside in total triggers
    /// BodyTrigger crash type 2. Leaving the zone before then restores the full 10 seconds.
    /// </summary>
    void NoFlyZoneCountdown()
    {
        if (isPlayerInNoFlyZone)
        {
            noFlyTimer -= Time.deltaTime;

            if (noFlyTimer <= 0f)
			{
				BodyTrigger.Instance.doCrash(2);
				return;
			}
        }
        else if (noFlyTimer < 10f)
        {
            noFlyTimer = 10f;
        }
    }


	/// <summary>
	/// Grounded means at least one WheelCollider reports isGrounded. An empty wheel list logs an
	/// error and counts as airborne.
	/// </summary>
	bool CheckPlaneGrounded()
    {
        if (wheels.Count > 0)
        {
            foreach (WheelCollider wheel in wheels)
            {
                if (wheel.isGrounded)
                    return true;
            }
        }
        else
        {
            Debug.LogError("No wheels have been defined for Motorcycle_Controller!", this.gameObject);
        }
        return false;
    }

    /// <summary>
    /// Clears all Rigidbody constraints and starts the engine loop. FixedUpdate calls this once, on
    /// the first unblocked step while neither controllable nor crashed.
    /// </summary>
    void GivePlayerControl()
    {
        isControllable = true;
        body.constraints = RigidbodyConstraints.None;
        audioSource.Play();
    }
    
    /// <summary>
    /// Runs every unblocked physics step, even after a crash. The pitch target drops to 0 when
    /// crashed or not playing, so the engine sound winds down.
    /// </summary>
    void UpdateAudioPitch()
    {
        if(crashed || GamemodeManager.Instance.IsPlaying==false)
        {
            pitchTarg = 0;
        }
        else
        {
             pitchTarg = enginePercent;
        }

        // Closes a tenth of the gap each step. For example, going from 0 to a target of 1 gives
        // 0.1, then 0.19, then 0.271.
        pitchPercent = pitchPercent + (pitchTarg - pitchPercent) / 10;
        // audioPitch starts at 0 and is only lowered here, so the clamp holds it at 0.5. The final
        // pitch is 0.5 plus pitchPercent, about 1.5 at full engine.
        audioPitch = Mathf.Clamp(audioPitch - Time.deltaTime*2,0.5f,1.8f);
		audioSource.pitch = audioPitch + (pitchPercent);
    }

    /// <summary>
    /// Per-frame work runs only while controllable, not finished and not crashed. The animations
    /// read onGround, altitude and overWater as FixedUpdate last left them.
    /// </summary>
    void Update()
    {
        if (isControllable && !BodyTrigger.Instance.finished &&  !crashed)
        {
            if(!onGround)
                TimeSinceLastOnGround += Time.deltaTime;
            else
                TimeSinceLastOnGround = 0f;
            SetEnginePercent();
            SpinPropellors();
            AnimateFolds();
            AnimateWheelFlaps();
            AnimateAilerons();
            AnimateWingFlaps();
            timeOffGround = (onGround) ? timeOffGround + Time.deltaTime : 0f;

            LevelTimeCountdown();
            NoFlyZoneCountdown();
            doHints();

            // Speed 7 is the threshold for both trails and FlyEffect. The trails are used without
            // a null check here, unlike in Start.
            if (forwardSpeed >= 7f)
            {
                trail1.SetActive(true);
                trail2.SetActive(true);

				if (FlyEffect) FlyEffect.SetActive(true);
            }
            else
            {            
                trail1.SetActive(false);
                trail2.SetActive(false);
				if (FlyEffect) FlyEffect.SetActive(false);
            }
        }
    }
	
	/// <summary>
	/// Per-step order: ground contact first, so touchdown and liftoff see fresh state. The engine
	/// force is applied before speed is measured, and altitude is computed before lift and the
	/// altitude alarm use it.
	/// </summary>
	void FixedUpdate()
    {

		if (blockMoveOnStart) return;

         UpdateAudioPitch();

        // Control is handed over on the first unblocked physics step, but not after a crash.
        if (!isControllable && !crashed)
            GivePlayerControl();

        if (isControllable && !BodyTrigger.Instance.finished && !crashed)
        {
            // Comparing old and new onGround finds touchdown and liftoff edges. A step that stays
            // on the ground or stays airborne calls neither handler.
            bool oldOnGround = onGround;
            onGround = CheckPlaneGrounded();
            
            if (onGround && !oldOnGround)
                OnGroundTouchdown();
            else if (oldOnGround && !onGround)
                OnGroundLiftoff();

            MonitorGroundForce();
            doRotations();
            SetEngineTarg();
            CalculateSpeeds();
            CalculateAltitude();
            SetAntiGravity();
            AltitudeAlertCheck();
            
        }
        else
        {
            // Runs while blocked from control, once finished, or after a crash, slowing the body
            // every physics step.
            dampenPlane();
        }
    }

    /// <summary>
    /// Moves the tutorial for levels 1, 3, 4 and 17 through numbered steps. Each step advances
    /// curLvHintsShown and mostly resets curHintTimer. Single-level modes skip hints entirely.
    /// </summary>
    void doHints()
    {
        if (GamemodeManager.Instance.ModeInfo[GamemodeManager.Instance.CurrentGamemode].TotalLevels == 1)
        {
            return;
        }
        curHintTimer += Time.deltaTime;

        switch (GamemodeManager.Instance.CurrentLevel)
        {
            // tut level
            case 1:
                // Step 0: after one second in the level, full enough throttle (0.6 or more) on the
                // ground without the brake removes tutorial 0.
                if (curLvHintsShown == 0 )
                {
                    if (onGround && TotalTimeInLevel >= 1f)
                    {
						if (_myThrotle >= 0.6f && ControlManager.Instance.IsBrakeActive == false)
                        {
                            TutorialManager.Instance.RemoveTutorial(0);
                            curLvHintsShown++;
                            curHintTimer = 0f;
                        }
                    }
                }
                // Step 1: at least one second after step 0, at speed 2.75 or more and airborne,
                // removes tutorial 1 for button controls or 2 for tilt controls.
                if (curLvHintsShown == 1 && (curHintTimer >= 1f && forwardSpeed >= 2.75f))
                {
                    if (onGround == false)
                    {
                        if (Persistent.Instance.isAccelerometerControls == false)
                        {
                            TutorialManager.Instance.RemoveTutorial(1);
                        }
                        else
                        {
                            TutorialManager.Instance.RemoveTutorial(2);
                        }
                        curLvHintsShown++;
                        curHintTimer = 0f;
                    }
                }
                // Steps run one after another in the same call, so moving from 2 to 3 resets the
                // timer to 0. That satisfies step 3's three-second check at once while still
                // airborne, and reaches step 4 in a single frame.
                if (curLvHintsShown == 2 && (onGround == false) && altitude >2f)
                {
                    curLvHintsShown++;
                    curHintTimer = 0f;
                }
                if ( curLvHintsShown == 3 && curHintTimer <= 3f && onGround == false)
                {
                    curLvHintsShown++;
                }
                if (curLvHintsShown == 4 && onGround == true)
                {
                    // Step 4 completes on landing within 60 units of the LevelGoal.
                    if (Vector3.Distance(body.transform.position, LevelGoal.Instance.transform.position) <= 60f)
                    {
                        curHintTimer = 0f;
                        curLvHintsShown++;
                    }
                }
                // Step 5: three seconds airborne marks the skim and restarts the timer. After
                // landing, the success event is sent once, and tutorial 4 is removed after 5 more
                // seconds on the ground.
                if (curLvHintsShown == 5)
                {
                    if (onGround == true)
                    {
                        if (TriggeredLv1Skim && !TriggeredLv1SkimP2)
                        {
                            GoogleAnalytics.Instance.LogEvent("Island Skim Level 1", "Successful Players", "CLIENT_ID");
                            TriggeredLv1SkimP2 = true;
                        }
                        if (curHintTimer > 5f)
                        {
                            TutorialManager.Instance.RemoveTutorial(4);
                            curLvHintsShown++;
                        }
                    }
                    else if (TimeSinceLastOnGround >= 3f)
                    {
                        if (TriggeredLv1Skim == false)
                            GoogleAnalytics.Instance.LogEvent("Island Skim Level 1", "All Players", "CLIENT_ID");
                        TriggeredLv1Skim = true;
                        curHintTimer = 0f;
                    }
                }
                // Step 6 never advances, so RemoveTutorial(6) repeats every frame while on the
                // ground in reverse gear more than 5 seconds after step 5 ended.
                if (curLvHintsShown == 6)
                {
                    if (onGround == true)
                    {
                        if (ControlManager.Instance.IsGearForward == false && curHintTimer > 5f)
                        {
                            TutorialManager.Instance.RemoveTutorial(6);
                        }
                    }
                }
                break;
            case 3:
                if (curLvHintsShown == 0)
                {
                    if (TotalTimeInLevel >= 1f)
                    {
						// Level 3: curHintTimer is held at 0 while the throttle is under 0.6, so
						// tutorial 7 goes only after 5 unbroken seconds at 0.6 or more.
						if (_myThrotle < 0.6f)
							curHintTimer = 0f;
						else if (curHintTimer >= 5f)
                        {
                            TutorialManager.Instance.RemoveTutorial(7);
                            curLvHintsShown++;
                        }
                    }
                }
                break;
            case 4:
                if (curLvHintsShown == 0 )
                {
                    // Level 4 matches level 1 step 0, without the brake check. Level 17 below only
                    // advances the step counter.
                    if (onGround && TotalTimeInLevel >= 1f)
                    {
						if ( _myThrotle >= 0.6f)
                        {
                            TutorialManager.Instance.RemoveTutorial(8);
                            curLvHintsShown++;
                        }
                    }
                }
                break;
            case 17:
                if (curLvHintsShown == 0)
                {
                    if (onGround && TotalTimeInLevel >= 1f)
                    {
						if (_myThrotle >= 0.6f)
                        {
                            curLvHintsShown++;
                        }
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Picks the lerp rate by target band: 0.8 and up uses the base rate, 0.5..0.8 falls at the
    /// base rate and rises at half of it, 0.1..0.5 uses 4x, and 0..0.1 uses 10x with the brake and
    /// 1x without it. For example, a target of 0.9 with rate 0.2 and deltaTime 0.02 moves 0 to
    /// 0.0036.
    /// </summary>
    void SetEnginePercent()
    {
        if (engineTarg >= 0.8f)
        {
            enginePercent = Mathf.Lerp(enginePercent, engineTarg, accelerationSpeed*1 * Time.deltaTime);
        }
        else if (engineTarg < 0.8f && engineTarg > 0.5f)
        {
            if (engineTarg < enginePercent)
                enginePercent = Mathf.Lerp(enginePercent, engineTarg, accelerationSpeed*1 * Time.deltaTime);
            else
                enginePercent = Mathf.Lerp(enginePercent, engineTarg, (accelerationSpeed / 2)  * Time.deltaTime);
        }
        else if (engineTarg > 0.1f)
        {
            enginePercent = Mathf.Lerp(enginePercent, engineTarg, (accelerationSpeed*4) * Time.deltaTime);
        }
        else if (engineTarg >= 0f)
        {
            if (ControlManager.Instance.IsBrakeActive)
                enginePercent = Mathf.Lerp(enginePercent, engineTarg, (accelerationSpeed*10) * Time.deltaTime);
            else
                enginePercent = Mathf.Lerp(enginePercent, engineTarg, (accelerationSpeed*1) * Time.deltaTime);

        }
        else if (onGround)
        {
            // Negative targets come from reverse gear. They are only pursued on the ground, at 5x
            // the base rate.
            enginePercent = Mathf.Lerp(enginePercent, engineTarg, (accelerationSpeed * 5) * Time.deltaTime);
        }
    }

    /// <summary>
    /// Skipped only when on the ground and finished. On the ground the target is the throttle,
    /// scaled by -0.2 in reverse, so 0.5 becomes -0.1. In the air it stays between 0.65 and 1.0
    /// from the throttle, or 0.5 while braking.
    /// </summary>
    void SetEngineTarg()
	{		
		if (!onGround || !BodyTrigger.Instance.finished) 
		{
            if (onGround)
            {
                engineTarg = _myThrotle;
                if (!ControlManager.Instance.IsGearForward)
                    engineTarg = engineTarg * -0.2f;
            }
            else
            {
                // The conditional has the lowest precedence, so the 0.65 + 0.35 * throttle sum is
                // the non-brake branch. Throttle 0 gives 0.65 and throttle 1 gives 1.0.
                engineTarg = ControlManager.Instance.IsBrakeActive ? 0.5f : 0.65f + 0.35f * _myThrotle;
            }

            
            // Force along the nose, scaled by enginePercent. A negative enginePercent in reverse
            // pushes backward.
            body.AddForce(body.transform.forward * forwardForce * enginePercent);
		}
    }

    /// <summary>
    /// Forward speed is the local Z component of world velocity, capped above at maxSpeed (18
    /// becomes 15). Negative reversing speeds pass through unchanged.
    /// </summary>
    void CalculateSpeeds()
    {        
        Vector3 curVel = body.transform.InverseTransformDirection(body.velocity);

		forwardSpeed = curVel.z;
       
		if (forwardSpeed > maxSpeed)
			forwardSpeed = maxSpeed;

    }

    /// <summary>
    /// Recomputes altitude once a second while in control.
    /// </summary>
    IEnumerator CalcAltRoutine()
    {
        while (true)
        {
            if (isControllable && !BodyTrigger.Instance.finished && !crashed)
            {
                CalculateAltitude();
                Debug.Log("Calc ALT");
            }
            yield return new WaitForSeconds(1f);
        }
    }
    /// <summary>
    /// Casts down from the first wheel, reaching up to 300 units beyond half its height. Altitude
    /// is the hit distance minus 0.05, floored at 0 and forced to 0 on the ground. A missed cast
    /// leaves altitude 0 and overWater false.
    /// </summary>
    void CalculateAltitude()
    {
		fixedAltitude = body.transform.position.y;
		// Eases toward the previous altitude before altitude is reset. At 5 * deltaTime, a 0.02 s
		// step moves it a tenth of the gap.
		PrevAltitude = Mathf.Lerp(PrevAltitude, altitude, Time.deltaTime * 5f);
		altitude = 0;
        overWater = false;
        int cnt = 0;
		if (Physics.Raycast(wheels[0].transform.position, Vector3.up * -1, out hit, wheels[0].collider.bounds.extents.y + 300f, GroundLayerMask))
		{
			altitude += hit.distance;
			cnt++;
			if (hit.collider.tag == "Water" || hit.collider.tag == "FloorTrigger")
			{
				overWater = true;
			}
			// cnt is always 1 here, so this is distance minus 0.05. For example, a hit 3.05 below
			// gives altitude 3.0, shown on the gauge as 30.
			altitude = Mathf.Clamp((onGround) ? 0f : (altitude / cnt) - 0.05f, 0f, int.MaxValue);
		}
		if (UIAltitudeCtrl.Instance) UIAltitudeCtrl.Instance.SetAltitude(altitude*10);
    }
    
    /// <summary>
    /// Upward acceleration grows with the speed fraction and the engine, capped at gravity so it
    /// never lifts more than it falls. Example with g 9.81, engine 0.2 and half of maxSpeed: 0.5 *
    /// 9.81 * 0.2 * 7.5 ≈ 7.36.
    /// </summary>
    void SetAntiGravity()
    {
        if (!onGround || !BodyTrigger.Instance.finished)
        {
            float antiGrav = (forwardSpeed / maxSpeed) * Mathf.Abs(UnityEngine.Physics.gravity.y) * enginePercent * 7.5f;
            if (antiGrav > Mathf.Abs(UnityEngine.Physics.gravity.y)) antiGrav = Mathf.Abs(UnityEngine.Physics.gravity.y);
            body.AddForce(Vector3.up * antiGrav, ForceMode.Acceleration);
        }
    }
    
    /// <summary>
    /// Spins each propeller about local Z at enginePercent * 100 degrees per second, so full engine
    /// gives 100 degrees per second.
    /// </summary>
    void SpinPropellors()
    {
        if (propellors.Count > 0)
        {
            foreach (GameObject propellor in propellors)
            {
                propellor.transform.localEulerAngles += new Vector3(0f,0f,enginePercent * 100f * Time.deltaTime);
            }
        }
    }

    /// <summary>
    /// The left and right flap sets get mirrored Z angles from the same WheelFlapCurrent.
    /// </summary>
    void AnimateWheelFlaps()
    {
        if (LeftWheelFlaps.Count > 0)
        {
            foreach (GameObject lFlap in LeftWheelFlaps)
            {
                lFlap.transform.localEulerAngles = new Vector3(0f, 0f, -WheelFlapCurrent);
            }
        }
        if (RightWheelFlaps.Count > 0)
        {
            foreach (GameObject rFlap in RightWheelFlaps)
            {
                rFlap.transform.localEulerAngles = new Vector3(0f, 0f, WheelFlapCurrent);
            }
        }
    }

    float timeSinceLastFold = 0f;
    /// <summary>
    /// Moves FoldCurrent toward FoldTarget at 50 degrees per second while folding in and 150 while
    /// folding out, then sets angle and scale on the fold parts. The targets are re-evaluated only
    /// after more than one second since the last direction change.
    /// </summary>
    void AnimateFolds()
    {
        timeSinceLastFold += Time.deltaTime;

        // Uses the flags and target from before this frame's update, so a new target only takes
        // effect next frame.
        FoldCurrent = (foldingIn) ? ((FoldCurrent >= FoldTarget) ? FoldTarget : FoldCurrent + 50f * Time.deltaTime)
            : (foldingOut) ? ((FoldCurrent <= FoldTarget) ? FoldTarget : FoldCurrent - 150f * Time.deltaTime)
            : FoldTarget;

        // Above altitude 2 or over water the wheels fold in (FoldTarget 90, wheel flaps 0).
        // Otherwise they fold out (0 and 90). All four assignments share the same one-second hold.
        FoldTarget = (timeSinceLastFold <= 1f) ? FoldTarget : (altitude > 2f) ? 90f : (overWater) ? 90f : 0f;
        WheelFlapTarget = (timeSinceLastFold <= 1f) ? WheelFlapTarget : (altitude > 2f) ? 0f : (overWater) ? 0f : 90f;
        foldingIn = (timeSinceLastFold <= 1f) ? foldingIn : (altitude > 2f) ? true : (overWater) ? true : false;
		foldingOut = (timeSinceLastFold <= 1f) ? foldingOut : (altitude > 2f) ? false : (overWater) ? false : true;
        
        // Parts are only touched mid-motion with FoldCurrent above 0, so a fully folded-out gear
        // keeps its last transform.
        if(FoldCurrent != FoldTarget && FoldCurrent  > 0f)
        {
            Vector3 newScale;
            if (foldingIn == true)
            {
                // Folding in shrinks the parts as the angle grows. For example, 45 of a 90 target
                // gives scale 0.5, and the target itself gives 0.
                newScale = new Vector3((FoldCurrent <= 0) ? 0 : 1 - FoldCurrent / FoldTarget, (FoldCurrent <= 0) ? 0 : 1 - FoldCurrent / FoldTarget, (FoldCurrent <= 0) ? 0 : 1 - FoldCurrent / FoldTarget);
            }
            else
            {
                newScale = new Vector3((FoldCurrent <= 0) ? 0 : 1 - FoldCurrent / 90f, (FoldCurrent <= 0) ? 0 : 1 - FoldCurrent / 90f, (FoldCurrent <= 0) ? 0 : 1 - FoldCurrent / 90f);
            }
            if(LeftFolds.Count > 0)
            {
                foreach(GameObject lFold in LeftFolds)
                {
                    lFold.transform.localEulerAngles = new Vector3(0f, 0f, -FoldCurrent);
                    lFold.transform.localScale = newScale;
                }
            }
            if (MidFolds.Count > 0)
            {
                foreach (GameObject mFold in MidFolds)
                {
					mFold.transform.localEulerAngles = new Vector3(0f, 0f, FoldCurrent);
					mFold.transform.localScale = newScale;
                }
            }
            if (RightFolds.Count > 0)
            {
                foreach (GameObject rFold in RightFolds)
                {
					rFold.transform.localEulerAngles = new Vector3(0f, 0f, FoldCurrent);
					rFold.transform.localScale = newScale;
                }
            }
        }

        // A rising edge of either flag plays its gear clip and restarts the one-second hold on
        // re-evaluation.
        if(foldingIn && !lastFoldingIn)
        {
            SoundHandler.playClip(SoundHandler.self.clip_gear_up);
            timeSinceLastFold = 0f;
            isFirstFold = false;
        }

        if (foldingOut && !lastFoldingOut)
        {
            SoundHandler.playClip(SoundHandler.self.clip_gear_down);
            timeSinceLastFold = 0f;
            isFirstFold = false;
        }

        lastFoldingIn = foldingIn;
        lastFoldingOut = foldingOut;
    }

    float LastWingFlapCurrent;
    /// <summary>
    /// The flap target is WingFlapMax times the amount enginePercent exceeds the throttle, clamped
    /// to 0..1 and eased in by deltaTime. The brake forces full deflection. The flaps then move at
    /// 50 degrees per second toward it.
    /// </summary>
    void AnimateWingFlaps()
    {      
        // With both clamped to 0..1, this reduces to enginePercent minus throttle. For example,
        // engine 0.8 and throttle 0.3 give 0.5 * 50 = 25 degrees.
        WingFlapTarget = Mathf.Lerp(WingFlapTarget, WingFlapMax * Mathf.Clamp(((Mathf.Abs(1 - Mathf.Clamp(_myThrotle,0,1))) - (1 - Mathf.Clamp(enginePercent,0,1))), 0, 1), Time.deltaTime);
		if (ControlManager.Instance.IsBrakeActive) 
		{
			WingFlapTarget = WingFlapMax;
		}
        // Steps 50 * deltaTime toward the target and snaps to it when the next step would pass it.
        WingFlapCurrent = (WingFlapCurrent < WingFlapTarget) ? ((WingFlapCurrent + 50f * Time.deltaTime) >= WingFlapTarget) ? WingFlapTarget : WingFlapCurrent + 50f * Time.deltaTime
            : ((WingFlapCurrent - 50f * Time.deltaTime) < WingFlapTarget) ? WingFlapTarget : WingFlapCurrent - 50f * Time.deltaTime;

        // Flap transforms are only written when the angle changed since last frame. Only their X
        // angle is set.
        if(LastWingFlapCurrent != WingFlapCurrent)
        {
            if(LeftWingFlaps.Count > 0)
            {
                foreach(GameObject lFlap in LeftWingFlaps)
                {
                    lFlap.transform.localEulerAngles = new Vector3(WingFlapCurrent, lFlap.transform.localEulerAngles.y, lFlap.transform.localEulerAngles.z);
                }
            }
            if (RightWingFlaps.Count > 0)
            {
                foreach (GameObject rFlap in RightWingFlaps)
                {
                    rFlap.transform.localEulerAngles = new Vector3(WingFlapCurrent, rFlap.transform.localEulerAngles.y, rFlap.transform.localEulerAngles.z);
                }
            }
        }
        LastWingFlapCurrent = WingFlapCurrent;
    }

    /// <summary>
    /// Builds targets from the four direction inputs, then eases each surface by speed * deltaTime
    /// of the gap. For example, aileronSpeed 2 at 0.02 s closes 4% per frame.
    /// </summary>
    void AnimateAilerons()
    {
        aileronLtarg = aileronRtarg = rudderTarg = elevatorTarg = 0f;
        if (ControlManager.Instance.UpPressed == false && ControlManager.Instance.DownPressed == false)
        {
            if(ControlManager.Instance.LeftPressed == true)
            {
                aileronLtarg = AileronTargMax / 2f;
                aileronRtarg = -(AileronTargMax / 2f);
                rudderTarg = AileronTargMax / 2f;
            }
            // Checked after Left, so with both pressed the Right values win.
            if (ControlManager.Instance.RightPressed == true)
            {
                aileronLtarg = -(AileronTargMax / 2f);
                aileronRtarg = AileronTargMax / 2f;
                rudderTarg = -(AileronTargMax / 2f);
            }
        }
        else
        {
            if (ControlManager.Instance.UpPressed == true)
            {
                if(ControlManager.Instance.LeftPressed == true)
                {
                    aileronLtarg = AileronTargMax;
                    aileronRtarg = AileronTargMax / 2f;
                }
                else if (ControlManager.Instance.RightPressed == true)
                {
                    aileronLtarg = AileronTargMax / 2f;
                    aileronRtarg = AileronTargMax;
                }
                else
                {
                    aileronLtarg = AileronTargMax;
                    aileronRtarg = AileronTargMax;
                }
                elevatorTarg = AileronTargMax / 4f;
            }
            // Checked after Up, so with both pressed the Down values win.
            if (ControlManager.Instance.DownPressed == true)
            {
                if (ControlManager.Instance.LeftPressed == true)
                {
                    aileronLtarg = -AileronTargMax;
                    aileronRtarg = -(AileronTargMax / 2f);
                }
                else if (ControlManager.Instance.RightPressed == true)
                {
                    aileronLtarg = -(AileronTargMax / 2f);
                    aileronRtarg = -AileronTargMax;
                }
                else
                {
                    aileronLtarg = -AileronTargMax;
                    aileronRtarg = -AileronTargMax;
                }
                elevatorTarg = -(AileronTargMax / 4f);
            }
        }
        aileronLactual += (aileronLtarg - aileronLactual) * (aileronSpeed * Time.deltaTime);
        aileronRactual += (aileronRtarg - aileronRactual) * (aileronSpeed * Time.deltaTime);
        rudderActual += (rudderTarg - rudderActual) * (rudderSpeed * Time.deltaTime);
        elevatorActual += (elevatorTarg - elevatorActual) * (elevatorSpeed * Time.deltaTime);

        if (aileronL)
        {
            aileronL.transform.localEulerAngles = new Vector3(aileronLactual, 0, 0);
        }
        if (aileronR)
        {
            aileronR.transform.localEulerAngles = new Vector3(aileronRactual, 0, 0);
        }
        if (rudder)
        {
            // The rudder and elevators keep their other two angles and only get the eased value on
            // one axis.
            rudder.transform.localEulerAngles = new Vector3(rudder.transform.localEulerAngles.x, rudderActual, rudder.transform.localEulerAngles.z);
        }
        if (elevators)
        {
            elevators.transform.localEulerAngles = new Vector3(elevatorActual, elevators.transform.localEulerAngles.y, elevators.transform.localEulerAngles.z);
        }
        if (elevators2)
        {
            elevators2.transform.localEulerAngles = new Vector3(elevatorActual, elevators2.transform.localEulerAngles.y, elevators2.transform.localEulerAngles.z);
        }
    }

    bool lowAltitudeActive;
    /// <summary>
    /// Plays the stall clip once when at or below 1.5 over water. It re-arms only above 2 or away
    /// from water, so flying between 1.5 and 2 neither retriggers nor resets it.
    /// </summary>
    void AltitudeAlertCheck()
    {
        if(altitude <= 1.5f  && overWater)
        {
            if(!lowAltitudeActive)
            {
                SoundHandler.playClip(SoundHandler.self.clip_stall);
                lowAltitudeActive = true;
            }
        }
        else if(altitude > 2f || !overWater)
        {
            lowAltitudeActive = false;
        }
    }

    /// <summary>
    /// Multiplies angular and linear velocity every physics step. Rates: after finish or crash,
    /// 0.84/0.96 in the air and 0.9/0.96 on the ground; otherwise 0.8/0.94 on the ground and
    /// 0.8/0.95 in the air.
    /// </summary>
    void dampenPlane()
    {
		if (BodyTrigger.Instance.finished || crashed) 
		{
            if (!onGround)
			{
                body.angularVelocity = body.angularVelocity * 0.84f;
                body.velocity *= 0.96f;
            }
            else
			{
                 body.angularVelocity = body.angularVelocity * 0.9f;
                body.velocity *= 0.96f;
            }
            return;
		} 
		else if (onGround == true) 
		{
            body.angularVelocity = body.angularVelocity * 0.8f;
			body.velocity *= 0.94f;
			return;
		}

       
       
        // For example, 0.95 per step at 50 steps per second leaves about 0.95^50 ≈ 0.077 of the
        // speed after one second without new force.
        body.angularVelocity = body.angularVelocity * 0.8f;
        body.velocity *= 0.95f;
        return;
    }

    /// <summary>
    /// Damps first, then adds angular velocity from input and, with no input, self-levels. Steering
    /// strength rises with the fourth power of enginePercent, so a slow engine steers weakly.
    /// </summary>
    void doRotations(bool goodToGo = true)
    {
        dampenPlane();

        // For example, engine 0.8 gives 0.4096 and engine 0.9 gives 0.6561, which clamps to 0.45.
        float effectAmount = Mathf.Clamp(enginePercent * enginePercent * enginePercent * enginePercent, 0f, 0.45f);

        // Only the pitch damper differs by scheme: 0.15 for tilt and 0.1 for buttons.
        float yawDamper = (Persistent.Instance.isAccelerometerControls) ? 0.1f : 0.1f;
        float rollDamper = (Persistent.Instance.isAccelerometerControls) ? 0.15f : 0.15f;
        float pitchDamper = (Persistent.Instance.isAccelerometerControls) ? 0.15f : 0.1f;

        float yawStrength = yawDamper * effectAmount;
        float rollStrength = rollDamper * effectAmount;
        float pitchStrength = pitchDamper * effectAmount;


        if (!onGround || !BodyTrigger.Instance.finished)
		{
			if (ControlManager.Instance.LeftPressed || ControlManager.Instance.RightPressed || ControlManager.Instance.UpPressed || ControlManager.Instance.DownPressed)
            hasTurnedAtAll = true;
			if (ControlManager.Instance.LeftPressed) 
			{
                if(!onGround)
                {
                    // In the air, a turn combines roll (limited by validRoll), a small pitch term
                    // at a tenth of pitch strength, and yaw about world up.
                    if (validRoll(false))
						body.angularVelocity += (Quaternion.identity * (body.transform.forward * rollStrength * ControlManager.Instance.HorzAmount));

                    body.angularVelocity += (Quaternion.identity * (body.transform.right * -pitchStrength * 0.1f * ControlManager.Instance.HorzAmount));

                    if (validYaw())
						body.angularVelocity += (Quaternion.identity * (Vector3.up * -yawStrength * ControlManager.Instance.HorzAmount));
                }
                else
                {
                    // On the ground, steering is pure yaw about world up, flipped when
                    // enginePercent is negative so reversing steers the other way. Its scale peaks
                    // at 0.2 * 0.6 once |enginePercent| reaches 0.3.
                    body.angularVelocity += (Quaternion.identity * ((enginePercent < 0 ? -1 : 1) * Vector3.up * -(ControlManager.Instance.HorzAmount) * 0.2f * Mathf.Clamp(Mathf.Abs(enginePercent)*2,0,0.6f)));
                }
			}

			if (ControlManager.Instance.RightPressed) 
			{
                if (!onGround)
                {
                    if (validRoll( true ))
						body.angularVelocity += (Quaternion.identity * (body.transform.forward * -rollStrength * ControlManager.Instance.HorzAmount));

                    body.angularVelocity += (Quaternion.identity * (body.transform.right * -pitchStrength * 0.1f * ControlManager.Instance.HorzAmount));

                    if (validYaw())
						body.angularVelocity += (Quaternion.identity * (Vector3.up * yawStrength *ControlManager.Instance.HorzAmount));
                }
                else
                {
                    body.angularVelocity += (Quaternion.identity * ((enginePercent < 0 ? -1 : 1) * Vector3.up * (ControlManager.Instance.HorzAmount) * 0.2f * Mathf.Clamp(Mathf.Abs(enginePercent) * 2, 0, 0.6f)));
                }
			}

			// Nose input is blocked past 35 degrees wrapped X.
			if (ControlManager.Instance.UpPressed && getPitchDegrees() < 35) 
			{
				body.angularVelocity += (Quaternion.identity * (body.transform.right * pitchStrength  * ControlManager.Instance.VertAmount));
			}
			// This limit scales with speed. At full speed it is -35, at half speed -17.5, and at
			// standstill this input needs a positive wrapped pitch.
			if (ControlManager.Instance.DownPressed && getPitchDegrees() > -35 * (forwardSpeed / maxSpeed)) 
			{
				body.angularVelocity += (Quaternion.identity * (body.transform.right * -pitchStrength * ControlManager.Instance.VertAmount));
			}

            // Self-levelling with no input: any roll or pitch beyond ±2 degrees adds a correcting
            // spin, and pitch gets a tenth of the roll gain.
            if (!ControlManager.Instance.LeftPressed && !ControlManager.Instance.RightPressed && !ControlManager.Instance.UpPressed && !ControlManager.Instance.DownPressed)
            {
                if(getRollDegrees() < -2 || getRollDegrees() > 2)
                {
                    float roll = (getRollDegrees() / 180);
                    // Fractions under 0.2 (36 degrees) get a magnitude of 0.1. For example, roll
                    // 10 gives 0.056, raised to 0.1, while roll 90 keeps 0.5.
                    roll = (roll > 0 && roll < 0.2f) ? 0.1f : ((roll < 0 && roll > -0.2) ? -0.1f : roll);
                    body.angularVelocity += (Quaternion.identity * (body.transform.forward * 1 * (-roll)));
                }
                if (getPitchDegrees() < -2 || getPitchDegrees() > 2)
                {
                    float pitch = (getPitchDegrees() / 180);
                    pitch = (pitch > 0 && pitch < 0.2f) ? 0.1f : ((pitch < 0 && pitch > -0.2) ? -0.1f : pitch);
                    body.angularVelocity += (Quaternion.identity * (body.transform.right * 0.1f * (-pitch)));
                }
                        
            }
        }
    }

    /// <summary>
    /// With parent true, the parent transform is moved instead, carrying everything under it.
    /// </summary>
    public void setPlanePosition(Vector3 position, Quaternion rotation, bool parent = false)
    {
        if(parent)
        {
            this.transform.parent.position = position;
            this.transform.parent.rotation = rotation;
        }
        else
        {
            this.transform.position = position;
            this.transform.rotation = rotation;
        }
    }
    
    /// <summary>
    /// Wraps an angle into -180..180. For example, 350 gives -10, -30 stays -30 and 360 gives 0.
    /// </summary>
    float fixDegrees(float iVal)
    {
        float newVal = iVal;
        for (; newVal < 0; newVal += 360) { }
        for (; newVal > 360; newVal -= 360) { }
        if (newVal > 180)
            newVal = newVal - 360;
        return newVal;
    }
    public bool validPitch()
    {
        return true;
    }
    /// <summary>
    /// With the wrapped yaw in -180..180, this is false only at exactly 180 or -180.
    /// </summary>
    public bool validYaw()
    {
        float yaw = fixDegrees(body.transform.localEulerAngles.y);
        return (Mathf.Abs(yaw) < 180);
    }
    /// <summary>
    /// Roll is limited to 25 degrees each way: one direction is allowed only below 25 and the other
    /// only above -25.
    /// </summary>
    public bool validRoll(bool isPositive)
    {
        float roll = fixDegrees(body.transform.localEulerAngles.z);
        if (isPositive == false )
        {
            return (roll < 25f);
        }
        else
        {
            return (roll > -25f);
        }
    }
    public float getRollDegrees()
    {
        float roll = fixDegrees(body.transform.localEulerAngles.z);
        return roll;
    }
    public float getPitchDegrees()
    {
        float pitch = fixDegrees(body.transform.localEulerAngles.x);
        return pitch;
    }
    /// <summary>
    /// Stores the throttle that SetEngineTarg, AnimateWingFlaps and doHints read.
    /// </summary>
    public void SetThrotle(float val)
    {
        _myThrotle = val;
    }

    public Vector3 GetPlayerPos()
    {
	    return body.transform.position;
    }

    /// <summary>
    /// Stops the repeating ground-crash check and any other coroutines before destroying this
    /// GameObject.
    /// </summary>
    public void DestroyPlayer()
    {
	    StopAllCoroutines();
	    Destroy(transform.gameObject);
    }
}
