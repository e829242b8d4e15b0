using UnityEngine;

/// <summary>
/// State that lives across runs: the controls flag (loaded from "controls_2" at start, 2 is tilt),
/// the crash counter, the ring sequence of the current level and its goal position.
/// </summary>
public class Persistent : MonoBehaviour 
{
	public static Persistent Instance;

	public bool ShowTime;
	public bool isAccelerometerControls;
	public int TotalCrashesWithoutVictory;

	/// <summary>
	/// The ring the player has to fly through next. Rings report their id + 1 as the max, so once
	/// every ring before the last is passed the current ID reaches the max.
	/// </summary>
	public int CurrentLoopID
	{get; private set;}

	int MaxLoopID;

	/// <summary>
	/// Position of the level's last ring, read by DistanceFromDest.
	/// </summary>
	public Vector3 GoalPosition
	{get; private set;}

	void Awake()
	{
		Instance = this;

		isAccelerometerControls = PlayerPrefs.GetInt("controls_2", 0) == 2;
	}

	public void SetMaxLoopID(int LoopID)
	{
		if(LoopID > MaxLoopID)
			MaxLoopID = LoopID;
	}

	public void IncLoopID()
	{
		CurrentLoopID++;
	}

	public void ResetLoops()
	{
		CurrentLoopID = 0;
		MaxLoopID = 0;
	}

	public bool HasGotAllLoops()
	{
		return CurrentLoopID >= MaxLoopID;
	}

	public void SetGoalPosition(Vector3 Position)
	{
		GoalPosition = Position;
	}

	/// <summary>
	/// Tilt needs a fixed screen, so the landscape it is held in is kept.
	/// </summary>
	public void LockOrientation()
	{
		Screen.orientation = ScreenOrientation.LandscapeLeft;
	}

	public void UnLockOrientation()
	{
		Screen.orientation = ScreenOrientation.AutoRotation;
	}
}
