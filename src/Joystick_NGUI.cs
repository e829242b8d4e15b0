using UnityEngine;

/// <summary>
/// On-screen flight stick. The thumb moves up to MoveDistance on both axes; PercentMovement runs
/// from -1 to 1 on each axis (y up is push, y down is pull back) and goes back to 0 on release.
/// </summary>
public class Joystick_NGUI : MonoBehaviour {

	public static Joystick_NGUI Instance;
	public Camera UICam;
	public GameObject ThumbObject;

	public float MoveDistance = 0.15f;
	private Vector2 CurPos = Vector2.zero;
	public Vector2 PercentMovement = Vector2.zero;

	void Awake()
	{
		Instance = this;

		SetPosition(Vector2.zero);
	}

	void OnPress(bool state)
	{
		// released: spring back to the centre
		if(!state)
			SetPosition(Vector2.zero);
	}

	void OnDrag(Vector2 Movement)
	{
		// Transform a relative point on the pad to meters in the world
		Vector3 PadMax = UICam.WorldToScreenPoint(collider.bounds.max);
		Vector3 PadMin = UICam.WorldToScreenPoint(collider.bounds.min);

		// The screen-pixel drag is scaled by the pad's on-screen size. E.g. with MoveDistance
		// 0.15 and a 100 px pad, a 50 px drag moves 0.075.
		CurPos += new Vector2(Movement.x * (MoveDistance / (PadMax.x - PadMin.x)), Movement.y * (MoveDistance / (PadMax.y - PadMin.y)));

		SetPosition(CurPos);
	}

	public void SetPosition(Vector2 Position, bool IsPercentage = false)
	{
		// convert the value to units
		if(IsPercentage == true)
		{
			Position = Position * MoveDistance;
		}

		// keep the thumb inside its square
		Position = new Vector2(Mathf.Clamp(Position.x, -MoveDistance, MoveDistance), Mathf.Clamp(Position.y, -MoveDistance, MoveDistance));
		CurPos = Position;

		// store information about how far the joystick has moved
		this.PercentMovement = Position / MoveDistance;

		// move the thumb
		ThumbObject.transform.localPosition = new Vector3(Position.x, Position.y, 0);
	}
}
