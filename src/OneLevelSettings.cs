using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One level under SceneLevelsSwitcher: where the player and the star start, and whether the level
/// forces a plane or a start in flight, and which TutorialManager hints (by id) it shows at its start.
/// </summary>
public class OneLevelSettings : MonoBehaviour 
{
	public bool ISNeedSpecificPlane;
	public OnePlaneSelect SpecificPlane;

	public bool IsNeedStartInFly;

	public Transform PlayerStart;
	public Transform StarPlace;

	public List<int> TutorialIDs = new List<int>();
}
