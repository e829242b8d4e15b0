using UnityEngine;

/// <summary>
/// Cockpit throttle lever. It moves up to MoveDistance on y; PercentMovement.y runs from 0 (idle)
/// to 1 (full) and is handed to ControlManager as the throttle. Each showing of the cockpit starts
/// it locked at idle, and Cockpit_PlaneScript.ChangeDoorState frees it once the door is locked.
/// </summary>
public class Lever_3DNGUI : MonoBehaviour {

	public static Lever_3DNGUI Instance;
	public Camera UI3DCamera;
	public GameObject LeverObject;

	private bool IsControlLocked = true;
	public float MoveDistance = 0.15f;
	private Vector2 CurPos = Vector2.zero;
	public Vector2 PercentMovement = Vector2.zero;

	void Awake()
	{
		Instance = this;
	}

	void OnEnable()
	{
		IsControlLocked = true;
		SetPosition(Vector2.zero);
	}

	public void SetControlLock(bool state)
	{
		IsControlLocked = state;
	}

	void OnDrag(Vector2 Movement)
	{
		if(IsControlLocked)
			return;

		// Transform a relative point on the handle to meters in the world
		Vector3 HandleMax = UI3DCamera.WorldToScreenPoint(new Vector3(0, collider.bounds.max.y, 0));
		Vector3 HandleMin = UI3DCamera.WorldToScreenPoint(new Vector3(0, collider.bounds.min.y, 0));

		// The screen-pixel drag is scaled by the handle's on-screen height, as on the gear stick.
		CurPos += new Vector2(0, Movement.y * (MoveDistance / (HandleMax.y - HandleMin.y)));

		SetPosition(CurPos);

		if(ControlManager.Instance)
			ControlManager.Instance.SetThortle(PercentMovement.y);
		else
			Debug.LogError("ControlManager.Instance == null");
	}

	void SetPosition(Vector2 Position)
	{
		Position = new Vector2(0, Mathf.Clamp(Position.y, 0, MoveDistance));
		CurPos = Position;

		// store information about how far the lever has moved
		this.PercentMovement = new Vector2(0, Position.y / MoveDistance);

		// move the lever handle
		LeverObject.transform.localPosition = new Vector3(0, Position.y, 0);
	}
}
