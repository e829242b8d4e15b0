/*
 * Moves a camera rigidbody once per physics step toward a position and rotation picked by three
 * settings: menu mode, third or first person, and a cycling mode index. FixedUpdate reads the
 * current mode from GamemodeManager to know whether the player's vehicle is the
 * Motorcycle_Controller or the Cockpit_PlaneScript singleton. It then aims at that vehicle's
 * marker transforms or copies its body rotation. Other scripts change the view through
 * SetThirdPersonView, SetFirstPersonView, SetMenuMode and NextCameraMode. Awake registers the
 * static Instance and records the starting position as the menu position.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {

	/// <summary>
	/// Set in Awake so other scripts can reach the camera; a later instance's Awake replaces it.
	/// </summary>
	public static CameraFollow Instance;
    private Vector3 _CameraMenuPosition;

    /// <summary>
    /// Filled from the starting transform position in Awake; while menu mode is on, FixedUpdate
    /// moves the camera back here.
    /// </summary>
    public Vector3 CameraMenuPosition
    {
        get { return _CameraMenuPosition; }
        set { _CameraMenuPosition = value; }
    }
	public Transform CameraPlaneForwardPosition;
	public Transform CameraPlaneReversePosition;
	public Transform CameraPlaneFirstPersonPosition;
	public Transform CameraLookAt;

	private bool isThirdPerson;

	/// <summary>
	/// Third-person view index: 0 chase, 1 first-person point, 2 reverse point; any other value
	/// falls to the default (chase) branch of the switch.
	/// </summary>
	public int CurCameraMode;
	
	private Camera MainCamera;

	public Rigidbody SelfRigidbody;
	
	public bool PositionLerp = true;
	public float PositionLerpSpeed = 5f;
	
	public bool AngleLerp = true;
	public float LerpSpeedX = 5f;
	public float LerpSpeedY = 3f;
	public float LerpSpeedZ = 5f;

	/// <summary>
	/// Starts true, so the camera holds the menu position until SetMenuMode(false) is called.
	/// </summary>
	private bool isMenuMode = true;

	void Awake()
	{
		Instance = this;
		MainCamera = GetComponent<Camera>();
	    CameraMenuPosition = transform.position;
	}
	
	public void NextCameraMode()
	{
		// Pre-increment then wrap: 0 → 1 → 2 → 0, because 3 > 2 resets to 0.
		if(++CurCameraMode > 2)
		{
			CurCameraMode = 0;
		}
	}
	
	void FixedUpdate () {
		// With no GamemodeManager the whole step returns, so the camera neither moves nor turns.
		if (GamemodeManager.Instance)
		{
			const int plane_ground = 1, plane_cockpit = 2;
			if (GamemodeManager.Instance.CurrentGamemode >= 0)
			{
				// After a crash in third person the step exits early, freezing the camera where it
				// was instead of following the wrecked vehicle.
				if (GamemodeManager.Instance.ModeInfo[GamemodeManager.Instance.CurrentGamemode].PlaneType == plane_ground)
				{					
					if (isMenuMode == false && isThirdPerson == true && Motorcycle_Controller.Instance.crashed == true)
						return;
				}
				else if (GamemodeManager.Instance.ModeInfo[GamemodeManager.Instance.CurrentGamemode].PlaneType == plane_cockpit)
				{
					if (isMenuMode == false && isThirdPerson == true && Cockpit_PlaneScript.Instance.crashed == true)
						return;
				}
			}
		}
		else
			return;

		// Stays at the world origin if neither vehicle singleton exists; in that case third person
		// moves the camera toward (0,0,0).
		Vector3 neededCamPos = Vector3.zero;
		if(isThirdPerson && isMenuMode == false)
		{
            if (Motorcycle_Controller.Instance != null || Cockpit_PlaneScript.Instance != null)
            {
                switch (CurCameraMode)
                {
                    case 0:
                    default:
                        neededCamPos = CameraPlaneForwardPosition.position;
                        // Only the chase view is smoothed, while the first-person and reverse
                        // points snap. This overwrites the public PositionLerp flag on every
                        // third-person step.
                        PositionLerp = true;
                        break;
                    case 1:
                        neededCamPos = CameraPlaneFirstPersonPosition.position;
                        PositionLerp = false;
                        break;
                    case 2:
                        neededCamPos = CameraPlaneReversePosition.position;
                        PositionLerp = false;
                        break;
                }
            }
		}

		// Target priority: menu position, then the chosen third-person point, else the
		// first-person point.
		Vector3 endPos = isMenuMode ? CameraMenuPosition : (isThirdPerson ? neededCamPos : CameraPlaneFirstPersonPosition.position);
		// Lerp covers a fixed fraction of the remaining distance each step: with speed 5 and a
		// 0.02 s step it moves 10%, so the camera eases in rather than arriving.
		SelfRigidbody.MovePosition(PositionLerp ? Vector3.Lerp (transform.position, endPos, PositionLerpSpeed * Time.fixedDeltaTime) : endPos);
		
		if(isThirdPerson && CameraLookAt != null)
		{
			Vector3 camLook = CameraLookAt.position - transform.position;
			Vector3 neededLook = Vector3.zero;
            if (Motorcycle_Controller.Instance != null)
            {
                // Mode 0 faces the CameraLookAt target, and modes 1 and 2 copy the vehicle body's
                // rotation. If both vehicle singletons exist, the plane check below runs last and
                // wins.
                neededLook = (CurCameraMode > 0) ? Motorcycle_Controller.Instance.body.transform.rotation.eulerAngles : Quaternion.LookRotation(camLook).eulerAngles;
            }
            if (Cockpit_PlaneScript.Instance != null)
            {
                neededLook = (CurCameraMode > 0) ? Cockpit_PlaneScript.Instance.body.transform.rotation.eulerAngles : Quaternion.LookRotation(camLook).eulerAngles;
            }
			// Only pitch is smoothed, and LerpAngle handles the 0/360 wrap; yaw and roll are
			// applied directly.
			SelfRigidbody.MoveRotation (Quaternion.Euler(
				Mathf.LerpAngle(transform.rotation.eulerAngles.x, neededLook.x, LerpSpeedX * Time.fixedDeltaTime),
				neededLook.y,
				neededLook.z));
		}
		else if (!isMenuMode && GamemodeManager.Instance.CurrentGamemode >= 0)
		{
			const int plane_ground = 1, plane_cockpit = 2;
			if (GamemodeManager.Instance.ModeInfo[GamemodeManager.Instance.CurrentGamemode].PlaneType == plane_ground && Motorcycle_Controller.Instance != null)
			{
				SelfRigidbody.MoveRotation(Motorcycle_Controller.Instance.body.rotation);
			}
			if (GamemodeManager.Instance.ModeInfo[GamemodeManager.Instance.CurrentGamemode].PlaneType == plane_cockpit && Cockpit_PlaneScript.Instance != null)
			{
				SelfRigidbody.MoveRotation(Cockpit_PlaneScript.Instance.body.rotation);
			}
		}
	}
	
	public void SetThirdPersonView(Transform CamLookView)
	{
		CameraLookAt = CamLookView;
		isThirdPerson = true;
	}
	
	public void SetFirstPersonView()
	{
		CameraLookAt = null;
		isThirdPerson = false;
	}

	/// <summary>
	/// Entering menu mode also drops third person. Leaving it does not restore third person, so
	/// callers must call SetThirdPersonView again.
	/// </summary>
	public void SetMenuMode(bool state)
	{
		if(state)
			SetFirstPersonView ();
		isMenuMode = state;
	}

	public void SetOnPlayerInstansedPos(Transform pos)
	{
		// Writes the transform directly instead of using MovePosition, so the jump happens at
		// once.
		transform.position = pos.position;
	}
}
