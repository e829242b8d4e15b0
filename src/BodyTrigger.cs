using UnityEngine;

/// <summary>
/// Sits on the player's body, so every new plane brings a fresh one: Instance is the body of the
/// plane in play. It passes ring contacts to LoopScript, tracks the landing area and ends the run
/// on a crash.
/// </summary>
public class BodyTrigger : MonoBehaviour 
{
	public static BodyTrigger Instance;

	/// <summary>
	/// Set by GamemodeManager when the level is passed.
	/// </summary>
	public bool finished;
	public bool inLandingArea;

	bool crashed;

	void Awake()
	{
		Instance = this;
	}

	void OnTriggerEnter(Collider other)
	{
		LoopScript Loop = other.GetComponent<LoopScript>();
		if(Loop)
			Loop.planeContact();

		// landing rings get this tag in LoopScript.Reset
		if(other.tag == "LandingTrigger")
			inLandingArea = true;
	}

	/// <summary>
	/// A landing only counts once the plane has stopped, so it is checked while staying in it.
	/// </summary>
	void OnTriggerStay(Collider other)
	{
		LoopScript Loop = other.GetComponent<LoopScript>();
		if(Loop && Loop.isLanding)
			Loop.planeContact();
	}

	void OnTriggerExit(Collider other)
	{
		if(other.tag == "LandingTrigger")
			inLandingArea = false;
	}

	/// <summary>
	/// Acts once a run, and not after the level is passed: the plane crashes, then the level
	/// fails with the reason (0 crash ground, 1 landed too hard, 2 no-fly zone).
	/// </summary>
	public void doCrash(int reason, GameObject crashedInto = null)
	{
		if(crashed || finished)
			return;

		crashed = true;

		if(Motorcycle_Controller.Instance)
			Motorcycle_Controller.Instance.OnCrash(crashedInto);
		else if(Cockpit_PlaneScript.Instance)
			Cockpit_PlaneScript.Instance.OnCrash(crashedInto);
		else
			Debug.LogError("BodyTrigger : doCrash : no plane");

		GamemodeManager.Instance.LevelFailed(reason);
	}
}
