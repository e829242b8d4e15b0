/*
 * A course ring whose visuals (Green, Red, FinishOn) and radar blip follow
 * Persistent.CurrentLoopID. On its first Update after MeshRadar exists, it registers a blip and
 * reports its loop count to Persistent. After that it watches each frame for the moment it becomes
 * or stops being the current ring. planeContact is called on contact: it advances the loop id, or
 * completes the level for the last ring or for a landing ring reached at near-zero speed. Reset
 * re-arms the ring.
 */
using UnityEngine;

public class LoopScript : MonoBehaviour {
	public GameObject Green;
	public GameObject Red;
	public GameObject FinishOn;

	public bool isIgnoreMeOnRadar;

    /// <summary>
    /// Compared with isPrevCurrent, the previous frame's value, so visuals and blips change only on
    /// the frame the state flips.
    /// </summary>
    public bool isCurrent { get; private set; }
    public bool isPrevCurrent { get; private set; }

	public int id;

    public bool isLast;
	public bool isLanding;
	public bool isBeacon;
	public bool isFinishOnAir;

	float TotalTime = 0f;
	
	float ScaleVal = 1f;
	
	bool isSetuped;
	
	public void Reset()
	{
		// Clearing these makes the next Update register the radar blip again and mark the current ring.
		isSetuped = false;
		isPrevCurrent = false;

        if (isFinishOnAir)
            SetFinishOnAir();
        else
            SetActived();

        // Rings ignored on the radar skip the goal position and landing tag.
        if (isIgnoreMeOnRadar) return;

        if (isLast)
			Persistent.Instance.SetGoalPosition(transform.position);
		
		if(isLanding)
		{
			tag = "LandingTrigger";
		}
	}

	public void SetGreen()
	{
		if(Green) Green.SetActive(true);
		if(Red) Red.SetActive(false);
		if(FinishOn) FinishOn.SetActive(false);
	}
	
	public void SetRed()
	{
		if(Green) Green.SetActive(false);
		if(Red) Red.SetActive(true);
		if(FinishOn) FinishOn.SetActive(false);
	}
	
	public void SetNone()
	{
		if(Green) Green.SetActive(false);
		if(Red) Red.SetActive(false);
		if(FinishOn) FinishOn.SetActive(false);
	}
	
	void Update () {
		
		if(!isSetuped && MeshRadar.Instance != null)
		{
			if(isLast)
				MeshRadar.Instance.SetBlip (id, transform.position, 2);
			else
			{
				MeshRadar.Instance.SetBlip (id, transform.position, 0);
				
				if(id == 0)
					SetActived();
				else
					DeactivateSelf();
				
				// Each non-last ring reports id+1; for example, ring 4 reports 5.
				Persistent.Instance.SetMaxLoopID(id+1);
			}
			
			isSetuped = true;
		}
		
		if(!isSetuped)
			return;
		
		// Beacons never track the current id, so their visuals change only through Reset and the
		// calls above.
		if(!isBeacon)
		{
			isCurrent = Persistent.Instance.CurrentLoopID == id;
			if(isCurrent == true && isPrevCurrent == false)
			{
				SetActived();
				// Colour 1 (green on the radar) marks the current ring; the blip is removed once
				// the ring stops being current.
				MeshRadar.Instance.SetBlip(id, transform.position, 1);
			}
			else if (isPrevCurrent == true && isCurrent == false)
			{
				DeactivateSelf();
				MeshRadar.Instance.RemoveBlip(id);
			}
		} 
		
		isPrevCurrent = isCurrent;
		
	}
	
	private void SetActived()
	{
        if (isFinishOnAir)
            SetFinishOnAir();
        else
            SetRed();
	}
	
	private void DeactivateSelf()
	{
		SetNone();
	}

    private void SetFinishOnAir()
    {
        if(Green) Green.SetActive(false);
        if(Red) Red.SetActive(false);
        if(FinishOn) FinishOn.SetActive(true);
    }
	
	public void planeContact()
	{
        Debug.Log("LoopScript : planeContact");

		if (isBeacon)
			return;
		if(Motorcycle_Controller.Instance!=null)
			Motorcycle_Controller.Instance.LevelTimeCountdown(true);
		Debug.Log("isLanding = " + isLanding);
		if(isLanding)
		{
			bool IsStopped = false;
			float ForwardSpeed = 0f;
			if(Motorcycle_Controller.Instance!=null)
			ForwardSpeed = Motorcycle_Controller.Instance.forwardSpeed;
			else
			ForwardSpeed = Cockpit_PlaneScript.Instance.forwardSpeed;
			// Counts as stopped below 0.1 in either direction: a speed of 0.05 completes the
			// level, while 0.2 does nothing.
			if(Mathf.Abs(ForwardSpeed)<0.1f)
			    IsStopped = true;
			else 
				IsStopped = false;
			if(IsStopped==true)
			{
				GamemodeManager.Instance.LevelComplete(false);
			}
		}
		else if(isCurrent)
		{
            // Cleared at once so another contact before the next Update cannot count the ring
            // twice; the next Update then sees the id change and removes the blip.
            isCurrent = false;
			SoundHandler.playClip(SoundHandler.self.clip_pop);
			DeactivateSelf();
            if (isLast)
            {
                GamemodeManager.Instance.LevelComplete(false);
            }
            else
            {
                Persistent.Instance.IncLoopID();
            }
		}
	}
}
