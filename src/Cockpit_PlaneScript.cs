/*
 * Flies a player-controlled plane built on a Rigidbody and WheelColliders, with one shared copy
 * reachable through Instance. Update does the per-frame work: it hands control back after Start
 * freezes the body, counts down the level and no-fly timers, eases enginePercent toward its target
 * and advances tutorial hints. FixedUpdate does the physics in a fixed order: debounce the
 * grounded state, check landing force, rotate and damp, apply thrust, then derive speed and
 * altitude, add lift and raise altitude alerts. Once crashed, finished or uncontrolled,
 * FixedUpdate only damps motion.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class Cockpit_PlaneScript : MonoBehaviour {
	#region Singleton
	/// <summary>
	/// Set by the first Awake; Start clears it again when it destroys the plane.
	/// </summary>
	public static Cockpit_PlaneScript Instance;

	#endregion
	[HideInInspector()]
	public Rigidbody body;
	/// <summary>
	/// Camera anchor points that Start hands to CameraFollow for the forward, reverse and
	/// first-person views.
	/// </summary>
	public Transform camTargPosForward, camTargPosReverse, camTargPosFirstPerson;
	/// <summary>
	/// Seconds allowed for each level, indexed by GamemodeManager.CurrentLevel.
	/// </summary>
	public List<float> timeArray=new List < float > ();

	public float timeAllowed {
		get ;
		private set;
	}
	public float timeLeft {
		get ;
		private set;
	}

	/// <summary>
	/// Start sets this false and freezes the body, but the first Update call after that restores
	/// control unless crashed is already true.
	/// </summary>
	public bool isControllable = true;

	public float vehiclePos {
		get ;
		private set;
	}
	
	public bool crashed {get; private set;}
	/// <summary>
	/// Wheels used for grounding, landing force, friction and altitude rays. doRotations indexes
	/// wheels[2], so a non-empty list must hold at least three wheels.
	/// </summary>
	public List<WheelCollider> wheels = new List< WheelCollider >();

	private RaycastHit hit;
	public float forwardSpeed { get; private set;}
	public bool isPlayerInNoFlyZone{
		get ;
		set ;
	}
	public bool overWater { get; private set;}
	/// <summary>
	/// Seconds the plane may stay in a no-fly zone before NoFlyZoneCountdown forces a crash; it is
	/// refilled to 10 on leaving.
	/// </summary>
	private float noFlyTimer=10;

	public AudioSource windSource, engineSource;
	private float windPitch,enginePitch;
	
	private float engineTarg,pitchTarg,pitchPercent;

	/// <summary>
	/// Shared multiplier on the Lerp factor in CalcEnginePercent; larger values make enginePercent
	/// follow engineTarg faster.
	/// </summary>
	public float accelerationSpeed=0.05f;
	public float _maxSpeed=30000, _forwardForce=700f;

	public float enginePercent {get; set;}

	/// <summary>
	/// Wheel ground-hit force limit checked by MonitorWheelForce; with the landing gear up only
	/// half of it is allowed.
	/// </summary>
	private float _maxFallingSpeed=350;

	/// <summary>
	/// Holds the largest wheel ground-hit force from the last MonitorWheelForce call, not a
	/// vertical speed.
	/// </summary>
	public float fallingSpeed { get; private set;}

	public float maxFallingSpeed {
		get {
			return _maxFallingSpeed;
		}
		private set {
			_maxFallingSpeed=value;
		}
	}

	public float maxSpeed {
		get {
			return _maxSpeed;
		}
		set {
			_maxSpeed=value;
		}
	}

	public float forwardForce {
		get {
			return _forwardForce;
		}
		set {
			_forwardForce=value;
		}
	}

	/// <summary>
	/// Scaled height above ground from CalculateAltitude: 8 times the downward ray distance, or 8
	/// times world Y when the ray finds no ground.
	/// </summary>
	public float altitude { get; private set;}
	private float timeOffGround=0;

	/// <summary>
	/// World Y from the previous and the current FixedUpdate; AltitudeAlertCheck compares them to
	/// detect a fast drop.
	/// </summary>
	public float prevFixedAltitude {get; private set;}
	public float fixedAltitude { get; private set;}
	private float TimeSinceLastTopUpdate=0;
	private float TotalTimeInLevel=0;
	
	public LayerMask GroundLayerMask;

	public Camera PlaneCamera;

	private bool TriggeredLv1Skim=false;
	private bool TriggeredLv1SkimP2=false;
	
	private bool hasTurnedAtAll=false;
	
	public bool onGround { get; private set;}

	public bool EngineStarted { get; private set;}	
	public bool hasLeftGround {get; private set;}

	public bool lowAltitudeActive {get; private set;}

	public bool terrainHitActive { get; private set;}

	public bool isLandingGearDown {
		get;
		set;
	}

	public bool isDoorLocked {
		get;
		set;
	}

	public bool isComsOn {
		get;
		set;
	}

	public bool isSeatbeltOn {
		get;
		set;
	}


	/// <summary>
	/// Keeps the first instance as the singleton and destroys the GameObject of any later one, then
	/// caches the Rigidbody.
	/// </summary>
	void Awake () {
		if (!Instance) {
			Instance=this;
		} else {
			Debug.LogError("The Cockpit_PlaneScript script was created multiple times!");
			Destroy(gameObject);
		}

		body=GetComponent<Rigidbody>();
		vehiclePos=0;
	}

	/// <summary>
	/// Resets the cockpit switches each time the component is enabled, so the gear starts down and
	/// the door, comms and seatbelt start off.
	/// </summary>
	void OnEnable() {
		isLandingGearDown=true;
		isDoorLocked=false;
		isComsOn=false;
		isSeatbeltOn=false;
	}
	
	void Start () {
		// Wires this plane into the cockpit UI and camera before deciding whether it may stay.
		CockpitManager.Instance.ShowCockpit(true);

		CameraFollow.Instance.CameraPlaneForwardPosition=camTargPosForward;
		CameraFollow.Instance.CameraPlaneReversePosition=camTargPosReverse;
		CameraFollow.Instance.CameraPlaneFirstPersonPosition=camTargPosFirstPerson;
		CameraFollow.Instance.CurCameraMode=1;

		// A plane that starts while a game is already running and not loading destroys its parent
		// object and clears Instance; only planes created during loading, or outside play, stay
		// and are frozen.
		if (GamemodeManager.Instance.IsPlaying && !GamemodeManager.Instance.IsLoading) {
			Instance=null;
			Destroy(gameObject.transform.parent.gameObject);
		} else {
			body.constraints=RigidbodyConstraints.FreezeAll;

			crashed=false;
			isControllable=false;
			CameraFollow.Instance.SetMenuMode(false);
			CameraFollow.Instance.SetFirstPersonView();
			
			// CurrentLevel is 0-based, so timeArray needs more than CurrentLevel entries. Level 0
			// reads timeArray[0].
			timeLeft=timeAllowed=timeArray[GamemodeManager.Instance.CurrentLevel];
		}
	}

	/// <summary>
	/// Runs only on the first crash while controllable. Setting crashed keeps Update from handing
	/// control back and sends FixedUpdate to dampenPlane.
	/// </summary>
	public void OnCrash(GameObject crashedInto=null) {
		if (!crashed && isControllable) {
			CameraFollow.Instance.CameraLookAt=null;

			isControllable=false;
			
			crashed=true;
		}
	}

	/// <summary>
	/// Passes the opposite of the door state to the lever's control lock, so locking the door calls
	/// SetControlLock(false).
	/// </summary>
	public void ChangeDoorState(bool state, bool manual) {
		isDoorLocked=state;
		Lever_3DNGUI.Instance.SetControlLock(!state);
	}
	public void ChangeComsState(bool state) {
		isComsOn=state;
	}

	public void ChangeSeatbeltState(bool state, bool manual) {
		isSeatbeltOn=state;
	}

	public void ChangeDrivingGearState(bool state) {
		ControlManager.Instance.SetGear(state);
	}

	/// <summary>
	/// Plays the gear sound, starts the suspension animation, and sets wheel friction stiffness to
	/// 1 with the gear down or 0 with it up, which lets the wheels slide freely on their belly.
	/// </summary>
	public void ChangeLandingGearState(bool state) {
		isLandingGearDown=state;

		if (state) {
			SoundHandler.playClip(SoundHandler.self.clip_gear_down,true,false);
		} else {
			SoundHandler.playClip(SoundHandler.self.clip_gear_up,true,false);
		}

		if (wheels.Count > 0) {
			StartCoroutine(LandingGearFolding(state));
			// Update Wheels to have more friction (1) or less friction (0)
			foreach(WheelCollider Wheel in wheels) {
				// WheelFrictionCurve is a struct, so the curve is copied, changed and assigned
				// back; forward friction also receives the sideways curve.
				WheelFrictionCurve FrictionCurve = Wheel.sidewaysFriction;
				FrictionCurve.stiffness = state ? 1f : 0f;
				Wheel.sidewaysFriction = FrictionCurve;
				Wheel.forwardFriction = FrictionCurve;
			}
		}
	}

	/// <summary>
	/// Moves every wheel's suspensionDistance over one second, from 0 to 0.025 when lowering and
	/// from 0.025 to 0 when raising.
	/// </summary>
	IEnumerator LandingGearFolding(bool state) {
		float TargDistMax = 0.0250f;
		float TargDistMin = 0.0f;

		float Timer = 0;
		while (Timer < 1f) {
			// Timer is capped at 1, so the last pass lands exactly on the target distance and then
			// ends the loop.
			Timer = Timer + Time.deltaTime < 1 ? Timer + Time.deltaTime : 1;

			// Update Wheels, visually fold it
			foreach(WheelCollider Wheel in wheels) {
				Wheel.suspensionDistance = Mathf.Lerp(state ? TargDistMin : TargDistMax, state ? TargDistMax : TargDistMin, Timer);
			}

			yield return null;
		}
	}

	/// <summary>
	/// Runs in FixedUpdate after the ground state is updated. It keeps the strongest ground-hit
	/// force among wheels that touch a collider and crashes the plane through BodyTrigger with
	/// reason 1 when it reaches the limit.
	/// </summary>
	void MonitorWheelForce() {
 		// Check if plane has landed hard
		fallingSpeed=0;
		foreach(WheelCollider Wheel in wheels) {
			WheelHit hit;
			Wheel.GetGroundHit(out hit);
			if (hit.force > fallingSpeed) {
				if (hit.collider) {
					fallingSpeed=hit.force;
				}
			}
		}
		
		// Example with the default limit of 350: gear down crashes at a force of 350 or more, gear
		// up at 175 or more.
		if (fallingSpeed >= maxFallingSpeed*(isLandingGearDown ? 1f : 0.5f) && BodyTrigger.Instance != null) {
			// Hit ground too hard
			BodyTrigger.Instance.doCrash(1, null);
		}
	}
	
	/// <summary>
	/// Called by FixedUpdate on the frame the debounced onGround turns true. The shared 0.5 s
	/// GroundSFXCooldown keeps touchdown and liftoff sounds from repeating on bounces.
	/// </summary>
	private void OnGroundTouchdown() {
		// Reset things
		ControlManager.Instance.SetGear(true);

		if (GroundSFXCooldown <= 0) {
			GroundSFXCooldown=0.5f;
			if (isLandingGearDown) {
				SoundHandler.playClip(SoundHandler.self.clip_touch,true,false);
			} else {
				SoundHandler.playClip(SoundHandler.self.clip_touchmetal,true,false);
				// With the gear up, the scrape sound starts at a level of forwardSpeed / maxSpeed,
				// and FixedUpdate keeps updating it from enginePercent.
				SoundHandler.playClip(SoundHandler.self.clip_scrapeground,true,true,forwardSpeed / maxSpeed);
			}
		}
	}
	
	private void OnGroundLiftoff() {
		if (GroundSFXCooldown <= 0) {
			GroundSFXCooldown=0.5f;
			SoundHandler.playClip(SoundHandler.self.clip_scrapeground,false,false);
		}
	}

	/// <summary>
	/// Called every Update while flying. timeLeft drops by deltaTime and stops at 0. Example: 0.01
	/// with a 0.016 frame gives -0.006 once, and the next frame sets it to 0.
	/// </summary>
	public void LevelTimerCountdown(bool forceUpdate = false) {
		float TickValue = Time.deltaTime;
		TotalTimeInLevel += TickValue;
		TimeSinceLastTopUpdate += TickValue;
		timeLeft = (timeLeft <= 0 ? 0 : (timeLeft - TickValue));
		// The status text is rebuilt only every 0.1 s, or at once when forceUpdate is true.
		if (TimeSinceLastTopUpdate >= 0.1f || forceUpdate) {
			TimeSinceLastTopUpdate = 0;
			// Update Text
			string FinalString = string.Empty;
			// Gamemodes 0, 2 and 4 show a countdown; any other gamemode shows the endless label.
			if (GamemodeManager.Instance.CurrentGamemode == 0 || GamemodeManager.Instance.CurrentGamemode == 2 || GamemodeManager.Instance.CurrentGamemode == 4) {
				if (timeAllowed > 0 && timeLeft > 0) {
					FinalString += " Time: " + Mathf.RoundToInt(timeLeft).ToString()+"s";
				} else {
					FinalString += " Overtime!";
				}
			} else {
				FinalString += " Endless mode!";
			}
		}
	}

	/// <summary>
	/// Counts down only while isPlayerInNoFlyZone is set; at zero it crashes through BodyTrigger
	/// with reason 2.
	/// </summary>
	void NoFlyZoneCountdown() {
		if (isPlayerInNoFlyZone) {
			noFlyTimer -= Time.deltaTime;
			if (noFlyTimer <= 0) {
				BodyTrigger.Instance.doCrash(2, null);
			}
		} else {
			if (noFlyTimer < 10) {
				noFlyTimer=10;
			}
		}
	}

	/// <summary>
	/// True when any wheel touches ground. An empty wheels list logs an error on every call and
	/// counts as airborne.
	/// </summary>
	private bool CheckPlaneGrounded() {
		if (wheels.Count > 0) {
			foreach (WheelCollider wheel in wheels) {
				if(wheel.isGrounded) {
					return true;
				}
			}
		} else {
			Debug.LogError("No wheels have been defined for Cockpit_PlaneScript!",gameObject);
		}
		return false;
	}

	/// <summary>
	/// Unfreezes the body and starts the wind sound, plus the engine sound if the engine is already
	/// running.
	/// </summary>
	private void GivePlayerControl() {
		isControllable=true;
		body.constraints=RigidbodyConstraints.None;

		if (EngineStarted) {
			engineSource.Play();
		}
		windSource.Play();
	}
	
	/// <summary>
	/// Set by ToggleEngine when it force-stops the engine. While it is true, the engine can only
	/// change state if fuel is above zero.
	/// </summary>
	public bool EngineLockedOff {
		get ;
		set ;
	}

	/// <summary>
	/// Toggles only when the requested state differs from EngineStarted, so calling it twice with
	/// the same value does nothing the second time.
	/// </summary>
	public void SetEngine(bool State) {
		if (EngineStarted && State == false) {
			ToggleEngine();
		} else if (EngineStarted == false && State == true) {
			ToggleEngine();
		}
	}
	/// <summary>
	/// Acts when there is fuel, or when the engine is running and not locked off, so a running
	/// engine can still be switched off with an empty tank. Example: engine off and fuel 0 leaves
	/// everything unchanged. ForceStop always sets the engine off and locks it off, without
	/// touching the engine sound.
	/// </summary>
	public void ToggleEngine(bool ForceStop = false) {
		if (CockpitManager.Instance.FuelLevel > 0 || (EngineStarted && EngineLockedOff == false)) {
			EngineStarted=ForceStop ? false : !EngineStarted;
			EngineLockedOff=ForceStop;
			if (!ForceStop) {
				if (!engineSource.isPlaying) {
					engineSource.Play();
				} else {
					engineSource.Stop();
				}
			}
		}
	}
	
	/// <summary>
	/// Despite the name, this sets only the wind volume. Example: forwardSpeed 42 gives 42*11/925 ≈
	/// 0.50; 84.1 or more gives 1; standing still gives the 0.2 floor. The wind is silent after a
	/// crash or outside active play.
	/// </summary>
	private void UpdateAudioPitch() {
		if (crashed || !GamemodeManager.Instance.IsPlaying || GamemodeManager.Instance.IsLoading) {
			windSource.volume=0;
		} else {
			windSource.volume=Mathf.Clamp((forwardSpeed * 11)/ 925, 0.2f, 1);
		}
	}

	/// <summary>
	/// GroundSFXCooldown limits touchdown and liftoff sounds; GroundStateCooldown is the 0.5 s of
	/// fixed time that a raw grounded reading must keep disagreeing before onGround flips.
	/// </summary>
	float GroundSFXCooldown = 0.5f, GroundStateCooldown = 0.5f;

	void Update() {
		// Counts down every frame, even when crashed, so ground sounds are ready again after 0.5
		// s.
		if (GroundSFXCooldown > 0) { GroundSFXCooldown -= Time.deltaTime; }

		UpdateAudioPitch();

		// No Controls, give back right now!
		if (!isControllable && !crashed) {
			GivePlayerControl();
		}

		if (isControllable && !BodyTrigger.Instance.finished && !crashed) {
			LevelTimerCountdown();
			NoFlyZoneCountdown();

			// enginePercent is eased here at frame rate, while engineTarg and the thrust that uses
			// enginePercent are set in FixedUpdate.
			SetEnginePercent();

			// Additional Calculations + Code
			doHints();

			// Grows while onGround is true and returns to 0 in the air.
			timeOffGround = (onGround ? timeOffGround + Time.deltaTime : 0);

		}
	}

	/// <summary>
	/// Hint progress shared by every level branch of doHints: the step index, the seconds spent on
	/// the current step, and whether the level 3 hint was shown.
	/// </summary>
	public int curLvHintsShown { get; set; }
	public float curHintTimer { get; set; }
	public bool hasShownLv3SpecialHint { get; set; }

	/// <summary>
	/// Runs only in gamemodes with more than one level. Each step waits for its curHintTimer delay
	/// and for a player action, then removes the matching tutorial and moves to the next step with
	/// the timer reset. The last step of each tutorial branch never advances, so its removal call
	/// repeats every frame.
	/// </summary>
	void doHints() {
		if (GamemodeManager.Instance.ModeInfo[GamemodeManager.Instance.CurrentGamemode].TotalLevels == 1) {
			return;
		}
		
		curHintTimer += Time.deltaTime;
		switch(GamemodeManager.Instance.CurrentLevel) {
			case 1: // Single Target Tutorial
				// Hint Level for Take Off
				if (TotalTimeInLevel < 1 || ControlManager.Instance.ThrottleAmount > 0.05f || forwardSpeed / maxSpeed > 0.25f || DistanceFromDest.Instance.PlaneDistanceNoY < 30f || onGround) {
					switch(curLvHintsShown) {
						case 0: // First Hint (Telling player to start engine, if engine is off)
							if (curHintTimer >= 1f) {
								if (EngineStarted) {
									TutorialManager.Instance.RemoveTutorial(0,2);
									curLvHintsShown++;
									curHintTimer=0;
								}
							}
							break;
						case 1: // Second Hint (Telling player to lock the door, if the door is unlocked)
							if (curHintTimer >= 0.3f) {
								if (isDoorLocked) {
									TutorialManager.Instance.RemoveTutorial(1,2);
									curLvHintsShown++;
									curHintTimer=0;
								}
							}
							break;
						case 2: // Third Hint (Telling Player to press Up Arrow, if below 60% engine)
							if (curHintTimer >= 0.3f) {
								if (ControlManager.Instance.ThrottleAmount > 0.6f) {
									TutorialManager.Instance.RemoveTutorial(2,2);
									curLvHintsShown++;
									curHintTimer=0;
								}
							}
							break;
						case 3: // Fourth Hint (Telling Player to use controls)
							if (curHintTimer >= 0.3f) {
								curLvHintsShown++;
								curHintTimer=0;
							}
							break;
						case 4: // Fifth Hint (Telling Player to bring up throttle to take-off)
							if (curHintTimer >= 2.3f) {
								curLvHintsShown++;
								curHintTimer=0;
							}
							break;
						case 5: // Sixth Hint (Telling Player to control pitching for take off)
							if (curHintTimer >= 2.3f) {
								if (!onGround) {
									if (!Persistent.Instance.isAccelerometerControls) {
										TutorialManager.Instance.RemoveTutorial(5,2);
									} else {
										TutorialManager.Instance.RemoveTutorial(6,2);
									}
									curLvHintsShown++;
									curHintTimer=0;
								}
							}
							break;
						case 6: // Seventh Hint (Telling Player to pull back anymore to fly off the ground)
							if (curHintTimer >= 1) {
								curLvHintsShown++;
								curHintTimer=0;
							}
							break;
						case 7: // Eighth Hint (Telling Player to press G for landing gear, if player hasn't pressed it yet)
							if (curHintTimer >= 2.3f) {
								if (!isLandingGearDown) {
									TutorialManager.Instance.RemoveTutorial(8,2);
									curLvHintsShown++;
									curHintTimer=0;
								}
							}
							break;
						case 8: // Ninhth Hint (Telling Player to press B for driving gear)
							if (curHintTimer >= 0.3f) {
								curLvHintsShown++;
								curHintTimer=0;
							}
							break;
						case 9: // Ninth Hint (Telling Player to go up to a specific altitude, as they are flying)
							// No wait time here: this step completes once the plane is within 250
							// units of the destination horizontally and the throttle is below 0.2.
							if (DistanceFromDest.Instance.PlaneDistanceNoY <= 250f) {
								if (ControlManager.Instance.ThrottleAmount < 0.2f) {
									TutorialManager.Instance.RemoveTutorial(10,2);
									curLvHintsShown++;
									curHintTimer=0;
								}
							}
							break;
						case 10: // Tenth Hint (Telling Player to turn off the gear flap)
							if (curHintTimer >= 0.3f) {
								if (isLandingGearDown) {
									TutorialManager.Instance.RemoveTutorial(11,2);
									curLvHintsShown++;
									curHintTimer=0;
								}
							}
							break;
						case 11: // Eleventh Hint (Telling Player to lower altitude to below 2, for a safe landing)
							if (curHintTimer >= 0.3f) {
								if (altitude < 100) {
									TutorialManager.Instance.RemoveTutorial(12,2);
									curLvHintsShown++;
									curHintTimer=0;
								}
							}
							break;
						case 12: // Twelvth Hint (Telling Player to stop pressing the Down Arrow)
							if (curHintTimer >= 0.3f) {
								if (!onGround) {
									TutorialManager.Instance.RemoveTutorial(13,2);
								}
							}
							break;
					}
				}
				break;
			case 2: // Three-Locations Tutorial
				// Hint Level for Take Off
				switch(curLvHintsShown) {
					case 0: // First Hint (Telling player to start engine, if engine is off)
						if (curHintTimer >= 1f) {
							if (EngineStarted) {
								TutorialManager.Instance.RemoveTutorial(0,2);
								curLvHintsShown++;
								curHintTimer=0;
							}
						}
						break;
					case 1: // Second Hint (Telling player to lock the door, if the door is unlocked)
						if (curHintTimer >= 0.3f) {
							if (isDoorLocked) {
								TutorialManager.Instance.RemoveTutorial(1,2);
								curLvHintsShown++;
								curHintTimer=0;
							}
						}
						break;
					
					case 2: // Third Hint (Telling Player to use controls)
						if (curHintTimer >= 0.3f) {
							curLvHintsShown++;
							curHintTimer=0;
						}
						break;
					case 3: // Fourth Hint (Telling Player to accelerate)
						if (curHintTimer >= 8.3f) {
							curLvHintsShown++;
							curHintTimer=0;
						}
						break;
					case 4: // Fifth Hint (Telling player to take off, alternative for stubborn players)
						// Taking off at this step jumps straight to step 7 and skips the two
						// throttle and pitch hints.
						if (!onGround) {
							curLvHintsShown = 7;
							curHintTimer=0;
						} else if (curHintTimer >= 20) {
							curLvHintsShown++;
							curHintTimer=0;
						}
						break;
					case 5: // Sixth Hint (Telling Player to bring up throttle to take-off)
						if (curHintTimer >= 3.3f) {
							if (ControlManager.Instance.ThrottleAmount > 0.6f) {
								TutorialManager.Instance.RemoveTutorial(2,2);
								curLvHintsShown++;
								curHintTimer=0;
							}
						}
						break;
					case 6: // Seventh Hint (Telling Player to control pitching for take off)
						if (curHintTimer >= 1.3f) {
							if (!onGround) {
								if (!Persistent.Instance.isAccelerometerControls) {
									TutorialManager.Instance.RemoveTutorial(5,2);
								} else {
									TutorialManager.Instance.RemoveTutorial(6,2);
								}
								curLvHintsShown++;
								curHintTimer=0;
							}
						}
						break;
					case 7: // Ninth Hint (Telling Player to go up to a specific altitude, as they are flying)
						if (DistanceFromDest.Instance.PlaneDistanceNoY <= 250f) {
							if (ControlManager.Instance.ThrottleAmount < 0.2f) {
								TutorialManager.Instance.RemoveTutorial(10,2);
								curLvHintsShown++;
								curHintTimer=0;
							}
						}
						break;
					case 8: // Tenth Hint (Telling Player to turn off the gear flap)
						if (curHintTimer >= 0.3f) {
							if (isLandingGearDown) {
								TutorialManager.Instance.RemoveTutorial(11,2);
								curLvHintsShown++;
								curHintTimer=0;
							}
						}
						break;
					case 9: // Eleventh Hint (Telling Player to lower altitude to below 2, for a safe landing)
						if (curHintTimer >= 0.3f) {
							if (altitude < 100) {
								TutorialManager.Instance.RemoveTutorial(12,2);
								curLvHintsShown++;
								curHintTimer=0;
							}
						}
						break;
					case 10: // Twelvth Hint (Telling Player to stop pressing the Down Arrow)
						if (curHintTimer >= 0.3f) {
							if (!onGround) {
								TutorialManager.Instance.RemoveTutorial(13,2);
							}
						}
						break;
				}
				break;
			default: // Further than Three-Locations Tutorial
				if (GamemodeManager.Instance.CurrentLevel == 3) {
					if (!hasShownLv3SpecialHint) {
						if (curHintTimer >= 1f) {
							hasShownLv3SpecialHint=true;
						}
					}
				}

				// From 15 s into level 3 or later, hints run only while the plane has never left
				// the ground and the throttle is at or below 0; otherwise every tutorial is
				// cleared on each frame.
				if (TotalTimeInLevel >= 15) {
					if (!hasLeftGround && ControlManager.Instance.ThrottleAmount <= 0 && GamemodeManager.Instance.CurrentLevel >= 3) {
						switch(curLvHintsShown) {
							case 0: // First Hint (Telling Player to use controls)
								if (curHintTimer >= 1f) {
									if (!EngineStarted || !isDoorLocked || ControlManager.Instance.ThrottleAmount <= 0.6f) {
										if (!hasLeftGround) {
											curLvHintsShown++;
											curHintTimer=0;
										}
									}
								}
								break;
							case 1: // Second Hint (Telling player to take off, alternative for stubborn players)
								if (curHintTimer >= 3.5f) {
									if (EngineStarted) {
										TutorialManager.Instance.RemoveTutorial(0,2);
										curLvHintsShown++;
										curHintTimer=0;
									}
								}
								break;
							case 2: // Third Hint (Telling player to lock the door, if the door is unlocked)
								if (curHintTimer >= 0.3f) {
									if (isDoorLocked) {
										TutorialManager.Instance.RemoveTutorial(1,2);
										curLvHintsShown++;
										curHintTimer=0;
									}
								}
								break;
							
							case 3: // Fourth Hint (Telling Player to bring up throttle to take-off)
								if (curHintTimer >= 0.3f) {
									if (ControlManager.Instance.ThrottleAmount > 0.6f) {
										TutorialManager.Instance.RemoveTutorial(2,2);
										curLvHintsShown++;
										curHintTimer=0;
									}
								}
								break;
							
						}
					} else {
						TutorialManager.Instance.ClearTutorials(-1);
					}
				}
				break;
		}
	}

	/// <summary>
	/// Everything here uses fixed steps; Time.deltaTime read by the methods called here returns the
	/// fixed step in Unity.
	/// </summary>
	void FixedUpdate () {
		
		if (isControllable && !BodyTrigger.Instance.finished && !crashed) {
			// The old value is saved before the debounce so touchdown and liftoff can be detected
			// as edges.
			bool hasBeenOnGround=onGround;
			// Example: wheels lose the ground for 0.3 s during a bounce; the cooldown never
			// reaches zero, is refilled to 0.5, and onGround stays true.
			if (CheckPlaneGrounded() != onGround) {
				GroundStateCooldown -= Time.fixedDeltaTime;
				if (GroundStateCooldown <= 0) {
					onGround=CheckPlaneGrounded();
					GroundStateCooldown=0.5f;
				}
			} else {
				GroundStateCooldown=0.5f;
			}
			if (onGround && !hasBeenOnGround) {
				OnGroundTouchdown();
			} else if (hasBeenOnGround && !onGround) {
				OnGroundLiftoff();
			}

			MonitorWheelForce();

			SoundHandler.updateClip(SoundHandler.self.clip_scrapeground, Mathf.Clamp(enginePercent*2, 0, 1));

			// doRotations also calls dampenPlane, so a controlled plane is damped on every fixed
			// step as well.
			doRotations ( true);
			// Uses the altitude from the previous step, since CalculateAltitude runs after it;
			// SetAntiGravity uses the forwardSpeed just computed.
			SetEngineTarg();
			CalculateSpeeds ();
			CalculateAltitude ();
			SetAntiGravity ();
			AltitudeAlertCheck ();
		} else {
			dampenPlane();
		}
	}

	/// <summary>
	/// Lerp rates for each engineTarg band: Grounded values apply on wheels, the others in the air.
	/// Slowing down on the ground is much faster (2.5 to 4.5) than in the air (0.5 to 1.5).
	/// </summary>
	float AccelSpeedUpMaxGrounded = 1.0f, AccelSpeedUpMax = 0.5f;
	float AccelSlowDownMaxGrounded = 2.5f, AccelSlowDownMax = 0.5f;

	float AccelSpeedUpMidHighGrounded = 0.8f, AccelSpeedUpMidHigh = 0.5f;
	float AccelSlowDownMidHighGrounded = 3f, AccelSlowDownMidHigh = 0.8f;

	float AccelSpeedUpMidLowGrounded = 0.6f, AccelSpeedUpMidLow = 0.5f;
	float AccelSlowDownMidLowGrounded = 3.8f, AccelSlowDownMidLow = 1.2f;

	float AccelSpeedUpMinGrounded = 0.4f, AccelSpeedUpMin = 0.5f;
	float AccelSlowDownMinGrounded = 4.5f, AccelSlowDownMin = 1.5f;

	float AccelSpeedUpReverseGrounded = 4f;
	float AccelSlowDownReverseGrounded = 50f;

	/// <summary>
	/// Returns enginePercent moved toward engineTarg by a Lerp factor. Example: accelerationSpeed
	/// 0.05, rate 1 and a 0.02 s frame give 0.001, about 0.1% of the gap per call. The IsSlower
	/// factor also scales by enginePercent*(1-engineTarg) and divides by 8; Mathf.Lerp clamps the
	/// factor to 0..1.
	/// </summary>
	float CalcEnginePercent(float ThrottleAccel, bool IsSlower = false) {
		if (IsSlower) {
			// Example: enginePercent 0.8, engineTarg 0.2, rate 0.5 and a 0.02 s frame give
			// 0.05*0.5*0.64*0.02/8 = 0.00004.
			return Mathf.Lerp(enginePercent, engineTarg, accelerationSpeed * (ThrottleAccel * (enginePercent - (enginePercent * engineTarg))) * Time.deltaTime / 8); // Makes slowing down less intuitive
		} 
		return Mathf.Lerp(enginePercent, engineTarg, accelerationSpeed*ThrottleAccel*Time.deltaTime);
	}

	/// <summary>
	/// Chooses the rate from gear direction, engineTarg band and onGround. Slowing in the air uses
	/// the slower IsSlower formula.
	/// </summary>
	void SetEnginePercent () {
		if (!ControlManager.Instance.IsGearForward) {
			// In reverse, engineTarg is at or below enginePercent when moving into reverse thrust,
			// and that uses rate 4; returning toward zero uses rate 50.
			if (engineTarg <= enginePercent ) {
				enginePercent=CalcEnginePercent(AccelSpeedUpReverseGrounded);
			} else {
				enginePercent=CalcEnginePercent(AccelSlowDownReverseGrounded, onGround ? false : true);
			}
		} else if (engineTarg >= 0.8f) {
			if (engineTarg >= enginePercent) {
				enginePercent=CalcEnginePercent(onGround ? AccelSpeedUpMaxGrounded : AccelSpeedUpMax);
			} else {
				enginePercent=CalcEnginePercent(onGround ? AccelSlowDownMaxGrounded : AccelSlowDownMax, onGround ? false : true);
			}
		} else if (engineTarg >= 0.5f) {
			if (engineTarg >= enginePercent) {
				enginePercent=CalcEnginePercent(onGround ? AccelSpeedUpMidHighGrounded : AccelSpeedUpMidHigh);
			} else {
				enginePercent=CalcEnginePercent(onGround ? AccelSlowDownMidHighGrounded : AccelSlowDownMidHigh, onGround ? false : true);
			}
		} else if (engineTarg >= 0.1f) {
			if (engineTarg >= enginePercent) {
				enginePercent=CalcEnginePercent(onGround ? AccelSpeedUpMidLowGrounded : AccelSpeedUpMidLow);
			} else {
				enginePercent=CalcEnginePercent(onGround ? AccelSlowDownMidLowGrounded : AccelSlowDownMidLow, onGround ? false : true);
			}
		} else if (engineTarg < 0.1f) {
			if (engineTarg >= enginePercent) {
				enginePercent=CalcEnginePercent(onGround ? AccelSpeedUpMinGrounded : AccelSpeedUpMin);
			} else {
				enginePercent=CalcEnginePercent(onGround ? AccelSlowDownMinGrounded : AccelSlowDownMin, onGround ? false : true);
			}
		} else {
			enginePercent = CalcEnginePercent(1f);
		}
	}

	/// <summary>
	/// Sets the engine target and applies thrust along the nose. Forward gear uses the lever's Y
	/// clamped to 0..1; reverse gear uses -0.1 times it, so full lever gives -0.1. With the engine
	/// off the target is 0 on the ground and in the air.
	/// </summary>
	void SetEngineTarg() {
		if (!onGround || !BodyTrigger.Instance.finished) {
			if (EngineStarted) {
				engineTarg=ControlManager.Instance.IsGearForward ? Mathf.Clamp(Lever_3DNGUI.Instance.PercentMovement.y, 0f, 1) : -(Lever_3DNGUI.Instance.PercentMovement.y*0.1f);
			} else if (onGround) {
				engineTarg=0;
			} else {
				engineTarg=0;
			}
			// Additional Calculations
			if (altitude >= 100 && !onGround) {
				engineTarg += (getPitchDegrees()/35) / 20;
				engineTarg = Mathf.Clamp(engineTarg, -0.1f, 1.5f);
			}

			body.AddForce(body.transform.forward * forwardForce * enginePercent);

			// Extra drag applies only while sliding on the belly with the gear up.
			if (onGround && !isLandingGearDown) {
				body.drag=2f;
			} else {
				body.drag=0f;
			}
		}
	}

	/// <summary>
	/// Forward speed is the local Z velocity, capped at maxSpeed above but not limited below, so it
	/// is negative when rolling backwards.
	/// </summary>
	void CalculateSpeeds () {
		Vector3 speed=body.transform.InverseTransformDirection(body.velocity);
		forwardSpeed = speed.z;
		
		if (forwardSpeed>maxSpeed) {
			forwardSpeed=maxSpeed;
		}
	}
	
	float PrevAltitude=0;
	/// <summary>
	/// Casts from the first wheel only, since the loop breaks after one pass, so AltitudeChecks is
	/// 0 or 1. Hits tagged Water set overWater and are not counted.
	/// </summary>
	void CalculateAltitude () {
		prevFixedAltitude = fixedAltitude;
		fixedAltitude = body.transform.position.y;
		
		PrevAltitude = Mathf.Lerp(PrevAltitude, altitude, 5 * Time.deltaTime);
		altitude = 0;
		overWater = false;
		int AltitudeChecks=0;
		
		if (wheels.Count > 0) {
			foreach(WheelCollider wheel in wheels) {
				if (Physics.Raycast(wheel.transform.position, -Vector3.up, out hit, wheel.collider.bounds.extents.y + 5000, GroundLayerMask)) {
					if (hit.collider.tag == "Water") {
						overWater=true;
					} else {
						altitude+=hit.distance;
						AltitudeChecks++;
					}
				}
				break;
			}
			if (AltitudeChecks > 0) {
				// On the ground altitude is 0. Otherwise it is distance*8-0.05, never below 0.
				// Example: a 12.5 unit hit gives 99.95, just under the 100 threshold used by hints
				// and alerts.
				altitude = Mathf.Clamp((onGround ? 0 : altitude / AltitudeChecks * 8 - 0.05f), 0, int.MaxValue);
			} else {
				// With no counted hit, altitude falls back to 8 times world Y.
				altitude = fixedAltitude * 8;
			}
		}
		// Set once when altitude first reaches 60 in the air (about a 7.5 unit ray distance) and
		// never cleared here.
		if (hasLeftGround == false && altitude >= 60 && !onGround) {
			hasLeftGround = true;
		}
	}

	void SetAntiGravity() {
		// Lessen Effects of Gravity by providing anti-gravity/Lessen Gravity when flying faster
		if (!onGround || !BodyTrigger.Instance.finished) {
			// Lift grows with speed fraction and engine power and is capped at gravity. Example
			// with g = 9.81: 0.2 * 9.81 * 0.7 * 6 ≈ 8.24; at a speed fraction of 0.25 it would be
			// 10.3, capped to 9.81, which fully cancels gravity. No lift is added in reverse gear.
			float upwardsForce=(forwardSpeed/maxSpeed)*Mathf.Abs(Physics.gravity.y) * enginePercent * (isLandingGearDown ? 6f : 6f);
			if (upwardsForce>Mathf.Abs(Physics.gravity.y)) {
				upwardsForce=Mathf.Abs(Physics.gravity.y);
			}
			if (ControlManager.Instance.IsGearForward) {
				body.AddForce(new Vector3(0, (upwardsForce), 0), ForceMode.Acceleration);
			}
		}
	}
	
	bool highAltitudeActive=false;
	bool LossAltWarnPlaying=false;
	float NextAnnounceCD=0;
	float hasBeenLossAltitudeWarn=0;
	/// <summary>
	/// Runs after CalculateAltitude each fixed step. Low-altitude, high-altitude and terrain
	/// warnings share NextAnnounceCD, so a new announcement waits at least 5 s after the last one.
	/// </summary>
	void AltitudeAlertCheck () {
		NextAnnounceCD = NextAnnounceCD > 0 ? NextAnnounceCD - Time.deltaTime : 0;

		// Low-altitude warnings apply only with the gear up or over water, and start after 3 s of
		// continuous low flight.
		if (altitude <= 100 && (!isLandingGearDown || overWater)) {
			hasBeenTerrainWarn=0;

			hasBeenLowAltTime += Time.deltaTime;

			if (hasBeenLowAltTime >= 3f) {
				if (!lowAltitudeActive && NextAnnounceCD <= 0) {
					NextAnnounceCD=5;
					CockpitLightManager.Instance.SetLightFlash("lowalt",0.2f);
					terrainHitActive=false;
					
					SoundHandler.playClip(SoundHandler.self.clip_terrain,false,false);
					SoundHandler.playClip(SoundHandler.self.clip_pullup,true,true);
					
					lowAltitudeActive=true;
				}
			}
		} else {
			hasBeenLowAltTime=0;
			
			if (lowAltitudeActive) {
				CockpitLightManager.Instance.SetLight("lowalt",false);
				TutorialManager.Instance.RemoveSuperBottomMessage(2);
				SoundHandler.playClip(SoundHandler.self.clip_pullup,false,false);
				lowAltitudeActive=false;
			}

			if (altitude >= 1500) {
				if (highAltitudeActive == false && NextAnnounceCD <= 0) {
					NextAnnounceCD=5;
					CockpitLightManager.Instance.SetLightFlash("highalt",0.2f);
					terrainHitActive=false;
					
					SoundHandler.playClip(SoundHandler.self.clip_terrain,false,false);
					highAltitudeActive=true;
				}
			} else {
				if (highAltitudeActive) {
					highAltitudeActive=false;
					CockpitLightManager.Instance.SetLight("highalt",false);
				}

				// Looks up to 1500 units ahead along the nose's horizontal direction, from a point
				// 27 units ahead and 3 up, and warns after 1 s of continuous hits. It is skipped
				// in landing areas, on the ground and while the low-altitude warning is active.
				if (!BodyTrigger.Instance.inLandingArea && !onGround && !lowAltitudeActive && Physics.Raycast(body.transform.position+body.transform.forward*27+body.transform.up*3, new Vector3(body.transform.forward.x, Vector3.forward.y, body.transform.forward.z),1500,GroundLayerMask)) {
					hasBeenTerrainWarn += Time.deltaTime;

					if (!terrainHitActive && hasBeenTerrainWarn >= 1) {
						if (NextAnnounceCD <= 0) {
							NextAnnounceCD=5;

							terrainHitActive=true;
							
							SoundHandler.playClip(SoundHandler.self.clip_terrain,true,true);
						}
					}
				} else {
					hasBeenTerrainWarn=0;
					if (terrainHitActive) {
						terrainHitActive=false;
						
						SoundHandler.playClip(SoundHandler.self.clip_terrain,false,false);
					}
				}
			}
		}

		// Triggers on a drop of at least one world unit between consecutive fixed steps; the alarm
		// needs 1 s of such drops at altitude 500 or below.
		if (prevFixedAltitude-fixedAltitude >= 1) {
			if (altitude <= 500) {
				hasBeenLossAltitudeWarn += Time.deltaTime;

				if (hasBeenLossAltitudeWarn >= 1) {
					if (LossAltWarnPlaying==false) {
						LossAltWarnPlaying=true;
						SoundHandler.playClip(SoundHandler.self.clip_alarm,true,false);
					}
				}
			}
		} else {
			if (LossAltWarnPlaying==true) {
				
				LossAltWarnPlaying=false;
				SoundHandler.playClip(SoundHandler.self.clip_alarm,false,false);
			}
		}
	}

	float hasBeenLowAltTime=0;
	float hasBeenTerrainWarn=0;

	/// <summary>
	/// Multiplies velocity and angular velocity by a factor below 1 on each fixed step. Example:
	/// 0.96 per step leaves about 0.96^50 ≈ 0.13 of the velocity after 50 steps. Crashed or
	/// finished planes damp rotation less in the air (0.84) than on the ground (0.9).
	/// </summary>
	private void dampenPlane() {
		if (BodyTrigger.Instance.finished || crashed) {
			if (!onGround) {
				body.angularVelocity *= 0.84f; // Damp Angular Velocity
				body.velocity *= 0.96f; // Also Damp Velocity
			} else {
				body.angularVelocity *= 0.9f; // Damp Angular Velocity
				body.velocity *= 0.96f; // Also Damp Velocity
			}
		} else if (onGround) {
			body.angularVelocity *= 0.8f; // Damp Angular Velocity
			body.velocity *= 0.94f; // Also Damp Velocity
		} else {
			body.angularVelocity *= 0.8f; // Damp Angular Velocity
			body.velocity *= 0.95f; // Also Damp Velocity
		}

	}

	void doRotations (bool goodToGo = true) {
		// Do Player Rotations
		// Pitch = X, (Down = 1, Up = -1) & Yaw = Y, Roll = Z, 
		
		dampenPlane();

		// Control strength grows with the fourth power of enginePercent and is clamped. Example:
		// 0.8 gives 0.41, 0.5 gives 0.0625 raised to 0.2, and 0.9 gives 0.66 capped at 0.45.
		float effectAmount = Mathf.Clamp(Mathf.Pow(enginePercent, 4f), 0.2f, 0.45f);
		float yaw=(Persistent.Instance.isAccelerometerControls ? 0.1f : 0.1f) * effectAmount,
		roll=(Persistent.Instance.isAccelerometerControls ? 0.15f : 0.15f) * effectAmount,
		pitch=(Persistent.Instance.isAccelerometerControls ? 0.15f : 0.1f) * effectAmount;
		bool pitchingUp=false, pitchingDown=false, left=false, right=false;

		if (wheels.Count > 0) {
			// Nose-wheel steering is kept at zero; ground turning is done by spinning the body
			// instead.
			wheels[2].steerAngle=0;
		}
		
		if (!onGround || !BodyTrigger.Instance.finished) {
			if (ControlManager.Instance.LeftPressed || ControlManager.Instance.RightPressed || ControlManager.Instance.UpPressed || ControlManager.Instance.DownPressed) {
				hasTurnedAtAll=true;
			}

			//turns left
			if (ControlManager.Instance.LeftPressed) {
				left=true;
				
				if (!onGround) {					
					Vector3 rot = body.angularVelocity + Quaternion.identity * (body.transform.forward * roll * ControlManager.Instance.HorzAmount);
					// Roll input is added only while the signed roll stays under 25 degrees in
					// that direction; the small pitch term below and the yaw are still added.
					body.angularVelocity = validRoll(body.transform.localRotation.eulerAngles,1) ? rot : body.angularVelocity;

					body.angularVelocity += Quaternion.identity * (body.transform.right * - pitch * 0.1f * ControlManager.Instance.HorzAmount);

					if (validYaw()) {
						body.angularVelocity += Quaternion.identity * (Vector3.up * - yaw * ControlManager.Instance.HorzAmount);
					}
				} else if (isLandingGearDown) {
					// Ground turning needs the gear down. The yaw rate is HorzAmount times
					// |enginePercent|*2, capped at 0.1, and flips sign in reverse. Example: 0.03
					// gives 0.06; 0.05 or more gives 0.1.
					body.angularVelocity += Quaternion.identity * ((enginePercent < 0 ? -1 : 1) * Vector3.up * -ControlManager.Instance.HorzAmount * Mathf.Clamp(Mathf.Abs(enginePercent)*2f, 0f, 0.1f));
				}
			}
			if (ControlManager.Instance.RightPressed) {
				// When both keys are held, only left counts as turning for the auto-level check,
				// but both inputs still add their rotation.
				if (!left) {
					right = true;
				}
				
				if (!onGround) {
					Vector3 rot = body.angularVelocity + Quaternion.identity * (body.transform.forward * - roll * ControlManager.Instance.HorzAmount);
					body.angularVelocity = validRoll(body.transform.localRotation.eulerAngles,2) ? rot : body.angularVelocity;
					
					body.angularVelocity += Quaternion.identity * (body.transform.right * - pitch * 0.1f * ControlManager.Instance.HorzAmount);

					if (validYaw()) {
						body.angularVelocity += Quaternion.identity * (Vector3.up * yaw * ControlManager.Instance.HorzAmount);
					}
				} else if (isLandingGearDown) {
					body.angularVelocity += Quaternion.identity * ((enginePercent < 0 ? -1 : 1) * Vector3.up * ControlManager.Instance.HorzAmount * Mathf.Clamp(Mathf.Abs(enginePercent)*2f, 0f, 0.1f));
				}
			}
			
			//pitches down
			if (ControlManager.Instance.UpPressed && !onGround && ControlManager.Instance.IsGearForward) {
				// Positive pitch degrees are nose down, so this stops nose-down input at 35
				// degrees.
				if (getPitchDegrees()<35) {
					pitchingDown = true;
					body.angularVelocity += Quaternion.identity * (body.transform.right * pitch * ControlManager.Instance.VertAmount);
				}
			}
			
			//pitches up
			if (ControlManager.Instance.DownPressed && ControlManager.Instance.IsGearForward) {
				if (!onGround) {
					float altitudeScale = altitude >= 2000 ? Mathf.Clamp(2000 / altitude, 0.2f, 1f) : 1f;
					// The limit is (17.5 - 70*r)*altitudeScale with r = forwardSpeed/maxSpeed.
					// Example: r = 0.5 lets the nose rise to 17.5 degrees up; r = 0 allows input
					// only while the nose is more than 17.5 degrees down. Above altitude 2000 the
					// scale is 2000/altitude, at least 0.2, which shrinks both limit and rate.
					if (getPitchDegrees() > (-35 * (forwardSpeed/maxSpeed) + (0.5f - (forwardSpeed/maxSpeed))*35) * altitudeScale) {
						pitchingUp = true;
						body.angularVelocity += Quaternion.identity * (body.transform.right * - pitch * ControlManager.Instance.VertAmount * (forwardSpeed/maxSpeed)/2 * altitudeScale);
					}
				} else {
					// On the ground the nose may rise to 35*r degrees. Example: r = 0.2 allows 7
					// degrees.
					if (getPitchDegrees() > (-35 * (forwardSpeed/maxSpeed))) {
						pitchingUp = true;
						body.angularVelocity += Quaternion.identity * (body.transform.right * - pitch/2 * ControlManager.Instance.VertAmount);
					}
				}
			}

			// With no roll input, any roll beyond 2 degrees gets a fixed push back toward level:
			// full strength on the ground, scaled by speed fraction in the air. Only the sign of
			// percent is used.
			if (!left && !right) {
				float rollDeg = getRollDegrees();
				float forwardPercentage = forwardSpeed/maxSpeed;
				if (rollDeg < -2 || rollDeg > 2) {
					float percent = rollDeg/25;
					float val = percent > 0 ? -0.1f : 0.1f;
					Vector3 rot2 = body.angularVelocity + body.transform.forward * (0.5f * (onGround ? 1 : forwardPercentage))*val;
					body.angularVelocity=rot2;
				}
			}

			if (!pitchingUp && !pitchingDown) {
				float pitchDeg = getPitchDegrees();
				float pitchAmount = forwardSpeed/maxSpeed*2;
				// Without pitch input, the nose is pushed toward level beyond 2 degrees. When
				// airborne with 2*r at or below 0.5, a nose-down push of 0.5-2r is used instead.
				// Example: r = 0.1 gives val 0.3, adding 0.03 about the right axis.
				if (pitchDeg < -2 || pitchDeg > 2 || (pitchAmount <= 0.5f && !onGround)) {
					float percent = pitchDeg/35;
					float val = (pitchAmount <= 0.5f && !onGround) ? 0.5f - pitchAmount : (percent > 0 ? -0.1f : 0.1f);
					body.angularVelocity += Quaternion.identity * (body.transform.right * 0.1f * val);
				}
			}
		}
	}

	/// <summary>
	/// Sets the world position and rotation of either this object or its parent.
	/// </summary>
	public void setPlanePosition(Vector3 position, Quaternion rotation, bool parent = false) {
		if (parent) {
			transform.parent.position = position;
			transform.parent.rotation = rotation;
		} else {
			transform.position = position;
			transform.rotation = rotation;
		}
	}

	/// <summary>
	/// Formats with one decimal. Example: 0.05 gives "0.0", 0.5 gives "0.5", 3 gives "3.0" and 2.34
	/// gives "2.3".
	/// </summary>
	private string formatTime(float inVal) {
		string newString=inVal.ToString ("#.#");
		
		newString = (inVal < 0.1f ? "0.0" : (inVal < 1 ? "0" + newString : (newString.IndexOf (".") == -1 ? newString + ".0" :  newString)));
		
		return newString;
	}

	/// <summary>
	/// Maps any angle into the range above -180 and up to 180. Example: 350 gives -10, -30 stays
	/// -30, and 540 gives 180.
	/// </summary>
	public float fixDegrees (float iVal) {
		float newVal = iVal;
		while (newVal < 0f) { newVal += 360f; }
		while (newVal > 360f) { newVal -= 360f; }
		
		if (newVal > 180f) {
			newVal=newVal-360;
		}
		
		return newVal;
	}

	public bool validPitch () {
		return true;
	}

	/// <summary>
	/// Since fixDegrees never returns below -180, this is false only when the yaw is exactly 180.
	/// </summary>
	public bool validYaw () {
		float newYaw=fixDegrees(body.transform.localEulerAngles.y);

		return Mathf.Abs(newYaw) < 180f;
	}
	
	/// <summary>
	/// Left blocks further roll once the signed roll reaches +25 degrees; right blocks it at -25.
	/// </summary>
	public bool validRoll (Vector3 reqRotation, int direction) {
		// 1 = left, 2 = Right
		float newRoll=fixDegrees(reqRotation.z);

		if (direction == 1) {
			return newRoll < 25f;
		} else {
			return newRoll > -25f;
		}
	}

	public float getRollDegrees() {
		return fixDegrees(body.transform.localEulerAngles.z);
	}

	public float getPitchDegrees() {
		return fixDegrees(body.transform.localEulerAngles.x);
	}
}
