using UnityEngine;

/// <summary>
/// One CPU waypoint; CpuLevelSettings reads its speed.
/// </summary>
public class OneCpuPointSetup : MonoBehaviour
{
	public float speed = 1.0f;
}
