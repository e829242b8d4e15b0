using UnityEngine;

/// <summary>
/// The lever rests at either end of its travel. PercentMovement.x is 0 at one end and 1 at full
/// MoveDistance.
/// </summary>
public class GearStick_DrivingGear3D : MonoBehaviour {
	
	public static GearStick_DrivingGear3D Instance;
	public Camera UI3DCamera;
    public GameObject LeverObject;

    private bool IsControlLocked;
    public float MoveDistance = 0.15f;
    private Vector2 CurPos = Vector2.zero;
    public Vector2 PercentMovement = Vector2.zero;    
    private Vector2 DefaultPercent = Vector2.zero;


    void Awake()
    {
		// A duplicate is destroyed at the end of the frame, so the rest of Awake still runs on it.
		if(!Instance)
		{
			Instance = this;
		}
		else
		{
			Debug.LogWarning("GearStick_DrivingGear3D has been used multiple times within the scene!", this.gameObject);
			Destroy(this.gameObject);
		}
        
        // record where we started
        DefaultPercent = PercentMovement;
        this.ResetPosition();
    }
	    
	// 1 = DRIVE, 0 = REVERSE
	void NotifyGearChange()
	{
		// Full travel (x >= 1) sends false; any other position sends true.
		Cockpit_PlaneScript.Instance.ChangeDrivingGearState(PercentMovement.x >= 1 ? false : true);
	}

    void OnPress(bool state)
    {
     	// Returns either way, so presses have no effect.
     	if(Cockpit_PlaneScript.Instance.onGround)
			return;
    }

    void OnClick()
    {   
   		// in air, lock
   		if(Cockpit_PlaneScript.Instance.onGround == false)
			return;
   		
        // switch target state
        SetPosition(new Vector2(PercentMovement.x == 1 ? 0 : 1, 0), true);
		    		
		// tell plane to push change 
		NotifyGearChange();
    }

    void OnDrag(Vector2 Movement)
    {   
   		// in air, lock
   		if(Cockpit_PlaneScript.Instance.onGround == false)
			return;
   		
        // Transform a relative point on the handle to meters in the world
        Vector3 HandleMax = UI3DCamera.WorldToScreenPoint(new Vector3(collider.bounds.max.x, 0, 0));
        Vector3 HandleMin = UI3DCamera.WorldToScreenPoint(new Vector3(collider.bounds.min.x, 0, 0));

        // The screen-pixel drag is scaled by the handle's on-screen width. E.g. with MoveDistance
        // 0.15 and a 100 px handle, a 50 px drag moves 0.075.
        CurPos += new Vector2((Movement.x * (MoveDistance / (HandleMax.x - HandleMin.x))), 0);

        // set new position backing up the joustick around itself :)
        SetPosition(CurPos);
    }	

    void OnDragEnd()
    {
      	// in air, lock
   		if(Cockpit_PlaneScript.Instance.onGround == false)
			return;
   		
        // 2 directions : left - right
        if(CurPos.x >= MoveDistance / 2)
        {
            CurPos = new Vector2(MoveDistance, 0);
            SetPosition(CurPos);
        }
        else
        {
            CurPos = Vector2.zero;
            SetPosition(CurPos);                
        }
 
		// tell plane to push change 
		NotifyGearChange();
    }

    public void ResetPosition()
    {        
        CurPos = DefaultPercent * MoveDistance;
        // instantly snap back to the resting position
        SetPosition(CurPos);
    }

    public void SetPosition(Vector2 Position, bool IsPercentage = false)
    {
        // convert the value to units
        if(IsPercentage == true)
        {
            // E.g. 0.5 becomes 0.075 with the default distance.
            Position = new Vector2(Position.x * MoveDistance, 0);
        }

        // check movement against the joystick offset clamp
        Position = new Vector2(Mathf.Clamp(Position.x, 0, MoveDistance), 0);
        CurPos = Position;

        // store information about how far the joystick has moved
        this.PercentMovement = new Vector2(Position.x / MoveDistance, 0);

        // move the joystick pressure point around
        LeverObject.transform.localPosition = new Vector3(-Position.x, 0, 0);
    }
}
