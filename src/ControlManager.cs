using UnityEngine;

/// <summary>
/// Flight input, read each Update from the arrow keys, else from tilt (when
/// Persistent.isAccelerometerControls), else from the on-screen joystick. Up pushes the nose down
/// and Down pulls back (nose up); the amounts run from 0 to 1. Also keeps the throttle, brake and
/// driving gear.
/// </summary>
public class ControlManager : MonoBehaviour 
{
	public static ControlManager Instance;

	// tilt or stick below this counts as centred
	const float DeadZone = 0.1f;

	public bool LeftPressed
	{get; private set;}
	public bool RightPressed
	{get; private set;}
	public bool UpPressed
	{get; private set;}
	public bool DownPressed
	{get; private set;}

	public float HorzAmount
	{get; private set;}
	public float VertAmount
	{get; private set;}

	public float ThrottleAmount
	{get; private set;}

	public bool IsBrakeActive;

	/// <summary>
	/// 1 = DRIVE, 0 = REVERSE
	/// </summary>
	public bool IsGearForward
	{get; private set;}

	void Awake()
	{
		Instance = this;
		IsGearForward = true;
	}

	void Update()
	{
		Vector2 Axis = Vector2.zero;

		bool left = Input.GetKey(KeyCode.LeftArrow);
		bool right = Input.GetKey(KeyCode.RightArrow);
		bool up = Input.GetKey(KeyCode.UpArrow);
		bool down = Input.GetKey(KeyCode.DownArrow);

		if(left || right || up || down)
		{
			Axis = new Vector2((right ? 1 : 0) - (left ? 1 : 0), (up ? 1 : 0) - (down ? 1 : 0));
		}
		else if(Persistent.Instance.isAccelerometerControls)
		{
			// x rolls, y pitches: tilting the device back (negative y) pulls the nose up
			Axis = new Vector2(Input.acceleration.x, Input.acceleration.y);
		}
		else if(Joystick_NGUI.Instance)
		{
			Axis = Joystick_NGUI.Instance.PercentMovement;
		}

		LeftPressed = Axis.x <= -DeadZone;
		RightPressed = Axis.x >= DeadZone;
		UpPressed = Axis.y >= DeadZone;
		DownPressed = Axis.y <= -DeadZone;

		HorzAmount = (LeftPressed || RightPressed) ? Mathf.Clamp01(Mathf.Abs(Axis.x)) : 0;
		VertAmount = (UpPressed || DownPressed) ? Mathf.Clamp01(Mathf.Abs(Axis.y)) : 0;
	}

	/// <summary>
	/// Also hands the value to the flying plane; the cockpit plane reads its lever instead.
	/// </summary>
	public void SetThortle(float val)
	{
		ThrottleAmount = val;

		if(Motorcycle_Controller.Instance)
			Motorcycle_Controller.Instance.SetThrotle(val);
	}

	public void SetGear(bool IsForward)
	{
		IsGearForward = IsForward;
	}

	/// <summary>
	/// Refused while the plane is off the ground.
	/// </summary>
	public void ToggleGear()
	{
		if(Motorcycle_Controller.Instance && !Motorcycle_Controller.Instance.onGround)
			return;

		if(Cockpit_PlaneScript.Instance && !Cockpit_PlaneScript.Instance.onGround)
			return;

		SetGear(!IsGearForward);
	}
}
